/*
 * Animates face blend shapes. ExpressionCall ramps one shape up to its target weight, and move,
 * touch and some listening events from PlayerAniController ramp it back to zero. Update advances
 * an opening ramp and a closing ramp, so a new expression can fade in while the previous one fades
 * out. Shape indices also index expressTime and expressPersent.
 */
using UnityEngine;

public class PlayerExpression : MonoBehaviour {
	public PlayerAniController playerControl;
	public Animator PlayerAni;
	public SkinnedMeshRenderer MeshRender;

	[Header("IsExpressionState")]
    public bool IsExpressionState = false;
	public bool IsClose;

	private float currentTime;
    /// <summary>
    /// For each shape: the seconds a ramp takes, and the full weight the shape opens to.
    /// </summary>
    public float[] expressTime;
    public float[] expressPersent;
	
    private float addTime;
	private float exprePercent;
	public int CurrentRender = 0;


	private float exprefullClose;
	private float currentTimeClose;
	private float addTimeClose;
	private float exprePercentClose;
	public int RenderClose = 0;


	void Start()
	{
		playerControl.MoveComplete += Handle;
		playerControl.TouchCall += Handle;
		playerControl.ListenCall += HandleSound;
		playerControl.MoveCall += Handle;
	}

	void OnEnable()
	{
		IsExpressionState = false;
		MeshRender.SetBlendShapeWeight (CurrentRender, 0);
	}

	void Update()
	{
		if (IsExpressionState) {
			addTime += 1*Time.deltaTime;
			// Weight grows linearly: a target of 100 over 2 seconds reads 25 after half a second.
			// It is clamped to the target on the frame it reaches it.
			exprePercent = expressPersent [CurrentRender] * addTime / currentTime;
			MeshRender.SetBlendShapeWeight (CurrentRender, exprePercent);
			if (exprePercent >= expressPersent [CurrentRender]) {
				MeshRender.SetBlendShapeWeight (CurrentRender, expressPersent[CurrentRender]);
				IsExpressionState = false;
			}
		}
		if (IsClose) {
			addTimeClose += 1*Time.deltaTime;
			// Closes from the weight held at the start: 80 over 2 seconds reads 40 after one
			// second, then 0.
			exprePercentClose = exprefullClose - exprefullClose * addTimeClose /currentTimeClose;
			MeshRender.SetBlendShapeWeight (RenderClose, exprePercentClose);
			if (exprePercentClose <= 0) {
				MeshRender.SetBlendShapeWeight (RenderClose, 0);
				IsClose = false;
			}
		}
	}
	void Handle(object sender,int e)
	{
        if (IsClose)
        {
            return;
        }
		IsExpressionState = false;
		RenderClose = CurrentRender;
		exprefullClose = MeshRender.GetBlendShapeWeight (RenderClose);
		addTimeClose = 0;
		currentTimeClose = expressTime[RenderClose];
		IsClose = true;
	}
	void HandleSound(object sender,int e)
	{
		if (IsClose) {
			return;
		}
		// Listening events 1 and 3 do not close the expression.
		if (e == 1 || e == 3) {
			return;
		}
		IsExpressionState = false;
		RenderClose = CurrentRender;
		exprefullClose = MeshRender.GetBlendShapeWeight (RenderClose);
		addTimeClose = 0;
		currentTimeClose = expressTime [RenderClose];
		IsClose = true;
	}
	public void ExpressionCall(int index)
	{
		// Skips a repeat request for the shape already opening, or already fully open at weight
		// 100.
		if (IsExpressionState && index == CurrentRender) {
			return;
		}
		if (index == CurrentRender && MeshRender.GetBlendShapeWeight(CurrentRender) == 100) {
			return;
		}
		// A shape still opening fades out through the closing ramp. Otherwise the old shape is
		// zeroed at once and any closing fade stops.
		if (IsExpressionState) {
			RenderClose = CurrentRender;
			exprefullClose = MeshRender.GetBlendShapeWeight (RenderClose);
			addTimeClose = 0;
			currentTimeClose = expressTime [RenderClose];
			IsClose = true;
		} else {
			IsClose = false;
			MeshRender.SetBlendShapeWeight (CurrentRender, 0);
		}
		CurrentRender = index;
		addTime = 0;
        currentTime = expressTime[index];
        IsExpressionState = true;
	}

	public void EndCall(int index)
	{
		if (index == -1) {
			currentTimeClose = expressTime [CurrentRender];
		} else {
			currentTimeClose = expressTime[index];
		}
		// Only one shape can close at a time, so a shape already closing is zeroed before the
		// current shape takes the closing ramp. Index -1 uses the current shape's duration.
		if (IsClose && index != RenderClose) {
			MeshRender.SetBlendShapeWeight (RenderClose, 0);
		}
		IsClose = true;
		RenderClose = CurrentRender;
		exprefullClose = MeshRender.GetBlendShapeWeight (RenderClose);
		addTimeClose = 0;

	}
	void OnDestroy()
	{
		if (playerControl != null) {
			playerControl.MoveComplete -= Handle;
			playerControl.TouchCall -= Handle;
			playerControl.ListenCall -= HandleSound;
			playerControl.MoveCall -= Handle;
		}
	}
}

/*
 * Moves the player across the ground while this component is enabled and the left mouse button is
 * held. Enabling it records the pointer-to-player offset at the player's screen depth, starts the
 * drag animation and particle, and calls SetDragState(true), which stops the controller's own
 * touch handling. Disabling undoes all three.
 */
using UnityEngine;


public class DragPlayerAni : MonoBehaviour {
    public Transform Player;
    public Animator PlayerAni;

    public PlayerAniController PlayerControl;

    public GameObject SelectParticle;

    private Vector3 screenSpace;
    private Vector3 offset;

    private float startZ;
    private float startY;

    private float addY;

    public float MinX;
    public float MaxX;
    public float MinY;
    public float MaxY;
    public float MinZ;
    public float MaxZ;

    void OnEnable()
    {
        // Later pointer positions are unprojected at this depth, so they land on the plane the
        // player started on.
        screenSpace = Camera.main.WorldToScreenPoint(Player.position);
        offset = Player.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));

        startZ = Player.position.z;
        startY = Player.position.y;

        PlayerAni.SetBool("Drag", true);
        SelectParticle.SetActive(true);

        PlayerControl.SetDragState(true);

    }

    void OnDisable()
    {
        PlayerAni.SetBool("Drag", false);
        SelectParticle.SetActive(false);

        PlayerControl.SetDragState(false);
    }
    
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
            Vector3 curPosition = Camera.main.ScreenToWorldPoint(pos) + offset;

            addY = curPosition.y - startY;

            curPosition.y = Player.position.y;

            // Height stays fixed and vertical pointer motion becomes depth. For example, if the
            // pointer rises 0.5 world units, z becomes startZ - 2.
            curPosition.z = startZ - addY*4;

            curPosition = GetLimitPos(curPosition);

            // Only a deltaTime*3 fraction of the remaining gap is covered each frame, so the
            // player trails the pointer.
            Player.position = Vector3.Lerp(Player.position, curPosition, Time.deltaTime*3);


        }
	}

    /// <summary>
    /// Only x and z are clamped. MinY and MaxY are not read.
    /// </summary>
    Vector3 GetLimitPos(Vector3 pos)
    {
        pos.z = pos.z < MinZ ? MinZ : pos.z;
        pos.z = pos.z > MaxZ ? MaxZ : pos.z;
        pos.x = pos.x < MinX ? MinX : pos.x;
        pos.x = pos.x > MaxX ? MaxX : pos.x;
        return pos;
    }
}

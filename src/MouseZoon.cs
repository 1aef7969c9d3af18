using UnityEngine;
using RootMotion.FinalIK;

/// <summary>
/// The kitchen pet's mouth zone. Start is public: the HUD and the food shop call it again after a
/// sleep boost or when the shop closes, so that CanEatFood follows the saved hunger. PlayerChangeSet
/// hands it the new pet's animator, renderer and aim IK when the model changes.
/// </summary>
public class MouseZoon : MonoBehaviour
{
	public static MouseZoon instance;

	public Animator PlayerAnimator;
	public SkinnedMeshRenderer playerRender;
	public AimIK AimIKSet;

	[HideInInspector]
	public bool CanEatFood = true;

	void Awake()
	{
		instance = this;
	}

	public void Start()
	{
		// A full pet (hunger 100) refuses food.
		CanEatFood = PlayerPrefsKey.GetStateHungerData() < 100f;
	}
}

using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// The pet's mouth zone in the kitchen: food dragged or clicked to it is eaten when the pet can
/// eat.
/// </summary>
public class MouseZoon : MonoBehaviour
{
    public static MouseZoon instance;
    public Transform FoodMovePos;
    public Animator PlayerAnimator { get; set; }
    public SkinnedMeshRenderer playerRender { get; set; }
    public AimIK AimIKSet { get; set; }

    void Awake()
    {
        instance = this;
    }

    public void Start()
    {
    }

    public bool CanEatFood
    {
        get { return PlayerPrefsKey.GetStateHungerData() < 100; }
    }

    public void MoveBegin(Transform food)
    {
    }

    public void MoveEnd()
    {
    }

    public void MoveEndFull()
    {
    }

    public void OnPickUp(GameObject food)
    {
    }
}

using RootMotion.FinalIK;
using UnityEngine;

/// <summary>
/// The pet's mouth zone in the kitchen. A food dragged into the zone, or flown to FoodMovePos,
/// is eaten: its EatFoodValue goes into the stats, one is taken from its stock and the food
/// goes. While a food is dragged the pet's head aims at it.
/// </summary>
public class MouseZoon : MonoBehaviour
{
    public static MouseZoon instance;
    //点击的食物飞到的位置
    public Transform FoodMovePos;
    //厨房宠物,换造型时由PlayerChangeSet重设
    public Animator PlayerAnimator;
    public SkinnedMeshRenderer playerRender;
    public AimIK AimIKSet;

    public AudioSource AudioSet;
    public AudioClip EatClip;

    Collider ZoneCollider;
    //拖动中的食物
    Transform MoveFood;

    void Awake()
    {
        instance = this;
        ZoneCollider = GetComponent<Collider>();
    }

    /// <summary>
    /// Also called again from outside after the stats changed elsewhere (a syrup, the shop
    /// closing): the mouth drops whatever it was following and the head stops aiming.
    /// </summary>
    public void Start()
    {
        MoveFood = null;
        SetAim(false);
    }

    /// <summary>
    /// True while the dragged food is inside the mouth zone.
    /// </summary>
    public bool CanEatFood
    {
        get
        {
            return MoveFood != null && ZoneCollider != null && ZoneCollider.bounds.Contains(MoveFood.position);
        }
    }

    void Update()
    {
        if (MoveFood != null && AimIKSet != null)
        {
            AimIKSet.solver.IKPosition = MoveFood.position;
        }
    }

    public void MoveBegin(Transform food)
    {
        MoveFood = food;
        SetAim(true);
    }

    public void MoveEnd()
    {
        MoveFood = null;
        SetAim(false);
    }

    /// <summary>
    /// The pet is full: it turns the food down.
    /// </summary>
    public void MoveEndFull()
    {
        MoveFood = null;
        SetAim(false);
        if (PlayerAnimator)
        {
            PlayerAnimator.SetTrigger("Full");
        }
    }

    public void OnPickUp(GameObject food)
    {
        DelayRemoveFood _remove = food.GetComponent<DelayRemoveFood>();
        // A food is eaten once.
        if (_remove != null && _remove.IsRemove)
        {
            return;
        }
        MoveFood = null;
        SetAim(false);

        ClickFoodTrigger _trigger = food.GetComponent<ClickFoodTrigger>();
        EatFood(food.name, _trigger != null ? _trigger.EatFoodValue : 0f);

        if (PlayerAnimator)
        {
            PlayerAnimator.SetTrigger("Eat");
        }
        if (AudioSet && EatClip)
        {
            AudioSet.PlayOneShot(EatClip);
        }
        if (_remove != null)
        {
            _remove.Remove();
        }
        else
        {
            Destroy(food);
        }
    }

    /// <summary>
    /// The hungry syrup makes the pet hungry again, the recover-all syrup raises the four needs
    /// the feeding checks, any other food raises hunger (100 = full).
    /// </summary>
    void EatFood(string foodName, float value)
    {
        PlayerStateManager _state = PlayerStateManager.instance;
        if (_state)
        {
            if (foodName.Contains("SyrupHungry"))
            {
                _state.ChangeValueHunger(-value);
            }
            else if (foodName.Contains("SyrupRecoverAll"))
            {
                _state.ChangeValueHunger(value);
                _state.ChangeValueHappy(value);
                _state.ChangeValueIntelligence(value);
                _state.ChangeValueSleep(value);
            }
            else
            {
                _state.ChangeValueHunger(value);
            }
        }
        PlayerPrefsKey.AddCurrentFood(foodName, -1, 5.0f);
    }

    void SetAim(bool _is_aim)
    {
        if (AimIKSet)
        {
            AimIKSet.enabled = _is_aim;
        }
    }
}

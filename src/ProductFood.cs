/*
 * Spawns food items at a fixed local slot and wires each new item into the click, FinalIK and
 * mouth systems. Awake uses the saved player type to decide whether food moves to the mouth or is
 * reached by hand, and seeds three starting foods on first install. ProductFoodNow loads the
 * prefab by name, gives hand-reached types an interaction pivot and a fresh end interaction object
 * on the chosen side, then hands the item its move target and reaction collection.
 * StartWaitEatFood blocks eating for two seconds through Is_Can_Eat_Food, which ClickFoodTrigger
 * checks.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;
using DG.Tweening;

public class ProductFood : MonoBehaviour
{
    private Food food;

    public PLayerReactionCollection clickreactioncollection;
    public Transform move_target;

    /// <summary>
    /// True for types whose food moves to the mouth. False for the rest, which get FinalIK pivots
    /// and a hand reach instead.
    /// </summary>
    private bool IsCanMove;
    public InteractionSystem interactionSystem;
    public LeftOrRight currentleftorright;
    [HideInInspector]
    public bool Is_Can_Eat_Food = true;

    /// <summary>
    /// Only the latest end interaction object per side is kept; the older one is destroyed before a
    /// new one replaces it.
    /// </summary>
    private GameObject _interactionobjleftend;
    private GameObject _interactionobjrightend;
    /// <summary>
    /// The local spawn slot, 0.11 along z under this transform. Slide-in tweens bring x back to
    /// ItemPos.x, which is 0.
    /// </summary>
    private Vector3 ItemPos = new Vector3(0, 0, 0.11f);

    public enum LeftOrRight
    {
        left,
        right
    }

    void Awake()
    {
        switch (PlayerPrefsKey.GetPlayerType())
        {
            case (PlayerAniController.PlayerType.Tiger):
            case (PlayerAniController.PlayerType.Cat):
            case (PlayerAniController.PlayerType.PuppyAndChick):
            case (PlayerAniController.PlayerType.HuskyDog):
            case (PlayerAniController.PlayerType.Dinosaur):
            case (PlayerAniController.PlayerType.Bird):
            case (PlayerAniController.PlayerType.Parrot):
            case (PlayerAniController.PlayerType.Dog):
            case (PlayerAniController.PlayerType.Basset):
            case (PlayerAniController.PlayerType.Unicorn):
            case (PlayerAniController.PlayerType.Snake):
            case (PlayerAniController.PlayerType.Pig):
            case (PlayerAniController.PlayerType.Puppy):
                IsCanMove = true;
                break;
            default:
                IsCanMove = false;
                break;
        }
        if (PlayerPrefsKey.IsFirstInstall)
        {
            // The flag is cleared before the foods are added, so later Awake calls see it false
            // and skip the seed.
            PlayerPrefsKey.IsFirstInstall = false;
            PlayerPrefsKey.AddCurrentFood("Cake", 1, 5.0f);
            PlayerPrefsKey.AddCurrentFood("Chocolatecake", 1, 5.0f);
            PlayerPrefsKey.AddCurrentFood("Burrito", 1, 5.0f);
        } 
    }

    public void Start()
    {
        Is_Can_Eat_Food = true;
    }
    public void ProductFoodNow(string _food_name, float _eatfoodvalue, int _move_tag)
    {
        // Resources.Load returns null for an unknown name, and Instantiate then throws. So
        // _food_name must match a GameObject under a Resources folder.
        GameObject foodTemplate = Instantiate(Resources.Load(_food_name, typeof(GameObject))) as GameObject;
        if (!IsCanMove)
        {
            GameObject Interactionobj = null;
            if (currentleftorright == LeftOrRight.left)
            {
                // Hand-reached types get a copy of the side's target pivot placed under the food,
                // giving the IK hand a target on the item itself.
                Interactionobj = Instantiate(interactionSystem.transform.Find("Target PivotLeft").gameObject);
            }
            else
            {
                Interactionobj = Instantiate(interactionSystem.transform.Find("Target PivotRight").gameObject);
            }

            Interactionobj.transform.parent = foodTemplate.transform;
            // This sets a local position, applied after the pivot is parented.
            Interactionobj.transform.localPosition = Vector3.zero;
        }
        // The spawned item is a clone of the prepared template, which is destroyed right after.
        // The pivot added above is carried into the clone.
        GameObject foodObj = Instantiate(foodTemplate);
        foodObj.name = _food_name;
        foodObj.transform.parent = transform;
        foodObj.transform.localPosition = ItemPos;
        DestroyImmediate(foodTemplate);
        // _move_tag 1 starts the item at local x +2 and 2 starts it at x -2; either way it slides
        // back to x 0 over 0.3 seconds. Any other value leaves it at the slot.
        if (_move_tag == 1)
        {
            foodObj.transform.localPosition = ItemPos + new Vector3(2, 0, 0);
            foodObj.transform.DOLocalMoveX(ItemPos.x, 0.3f);
        }
        else if (_move_tag == 2)
        {
            foodObj.transform.localPosition = ItemPos - new Vector3(2, 0, 0);
            foodObj.transform.DOLocalMoveX(ItemPos.x, 0.3f);
        }
        // The prefab must carry ClickFoodTrigger, DelayRemoveFood and InteractionObject
        // components. The values set here decide how its clicks behave.
        ClickFoodTrigger clickfoodtrigger = foodObj.GetComponent<ClickFoodTrigger>();
        clickfoodtrigger.EatFoodValue = _eatfoodvalue;
        clickfoodtrigger.playreactioncollection = clickreactioncollection;
        clickfoodtrigger.move_target = move_target;
        // Decides whether ClickTrigger sends clicks to the move path or to the reaction path.
        clickfoodtrigger.ClickIsMove = IsCanMove;

        DelayRemoveFood delayremovefood = foodObj.GetComponent<DelayRemoveFood>();
        delayremovefood.move_target = move_target;

        // The collection's first two reactions must be PLayerFinalIkEnterReaction assets. The
        // first reaches for the new food, and the second gets the end object set below.
        PLayerFinalIkEnterReaction foodReaction = clickreactioncollection.reactions[0] as PLayerFinalIkEnterReaction;
        foodReaction.interactionObj = foodObj.GetComponent<InteractionObject>();
        foodReaction.interactionSystem = interactionSystem;

        PLayerFinalIkEnterReaction endReaction = clickreactioncollection.reactions[1] as PLayerFinalIkEnterReaction;
        endReaction.interactionSystem = interactionSystem;

        // For move types, the end reaction keeps its existing interaction object. Only
        // hand-reached types replace it with a new copy on the current side.
        if (!IsCanMove)
        {
            if (currentleftorright == LeftOrRight.left)
            {
                if (_interactionobjleftend)
                {
                    DestroyImmediate(_interactionobjleftend);
                }
                _interactionobjleftend = Instantiate(interactionSystem.transform.Find("LeftInteraction").gameObject);
                // The copy has no parent and is pinned to the original's world position.
                _interactionobjleftend.transform.position = interactionSystem.transform.Find("LeftInteraction").transform.position;
                endReaction.interactionObj = _interactionobjleftend.GetComponent<InteractionObject>();
            }
            else
            {
                if (_interactionobjrightend)
                {
                    DestroyImmediate(_interactionobjrightend);
                }
                _interactionobjrightend = Instantiate(interactionSystem.transform.Find("RightInteraction").gameObject);
                _interactionobjrightend.transform.position = interactionSystem.transform.Find("RightInteraction").transform.position;
                endReaction.interactionObj = _interactionobjrightend.GetComponent<InteractionObject>();
            }
        }
    }

   public void StartWaitEatFood()
   {
       StartCoroutine(WaitEatFood());
   }

   IEnumerator WaitEatFood()
   {
       // Calling again during the wait starts a second coroutine. Whichever one finishes first
       // sets the flag back to true.
       Is_Can_Eat_Food = false;
       yield return new WaitForSeconds(2.0f);
       Is_Can_Eat_Food = true;
   }
    

}

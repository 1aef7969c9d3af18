/*
 * Decides whether a click on a food item goes ahead, based on the saved hunger, happy,
 * intelligence and sleep values, and then either plays the click reactions or moves the food
 * toward the mouth zone. Names containing SyrupHungry need hunger above 0. Names containing
 * SyrupRecoverAll need at least one of the four stats below 100. Any other food needs hunger below
 * 100, or the mouth zone's full response plays. ClickMethod locks every sibling ProductFood for
 * its wait period, and ClickMoveMethed hands the item to the mouth zone once its move tween ends.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using RootMotion.FinalIK;

public class ClickFoodTrigger : ClickTrigger
{
   
    /// <summary>
    /// Set by ProductFood when the item is spawned. It is the tween goal for HuskyDog and
    /// PuppyAndChick, and the fallback holder of the MouseZoon component.
    /// </summary>
    public Transform move_target;
    /// <summary>
    /// Assigned by ProductFood.ProductFoodNow from its _eatfoodvalue argument.
    /// </summary>
    public float EatFoodValue;

    public override void ClickMethod()
    {
        if (!name.Contains("SyrupHungry"))
        {
            if (name.Contains("SyrupRecoverAll"))
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100f && PlayerPrefsKey.GetStateHappyData() >= 100f
                    && PlayerPrefsKey.GetStateIntelligenceData() >= 100f && PlayerPrefsKey.GetStateSleepData() >= 100f)
                {
                    return;
                }
            }
            else
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100f)
                {
                    MouthZone().MoveEndFull();
                    return;
                }
            }
        }
        else
        {
            if (PlayerPrefsKey.GetStateHungerData() <= 0)
            {
                return;
            }
        }
        // Searches two levels up so that every ProductFood under the shared grandparent is found,
        // not only the spawner of this item. If any one of them is still in its eating wait, the
        // click is dropped.
        ProductFood[] _productfoods = transform.parent.parent.GetComponentsInChildren<ProductFood>();
        bool IsProductFoodCanProduct = true;
        for (int i = 0; i < _productfoods.Length; i++)
        {
            if (!_productfoods[i].Is_Can_Eat_Food)
            {
                IsProductFoodCanProduct = false;
            }
        }
        if (IsProductFoodCanProduct)
        {
            // The collection must hold this item's InteractionObject before base.ClickMethod calls
            // React, because React copies it into any transfer reaction at that moment.
            playreactioncollection.interactionObj = gameObject.GetComponent<InteractionObject>();
            base.ClickMethod();
            // Every found ProductFood starts its 2 second lock, so a second click within that time
            // fails the check above.
            foreach (ProductFood _temp in _productfoods)
            {
                _temp.StartWaitEatFood();
            }
        }
    }

    public override void ClickMoveMethed()
    {
        if (!name.Contains("SyrupHungry"))
        {
            if (name.Contains("SyrupRecoverAll"))
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100f && PlayerPrefsKey.GetStateHappyData() >= 100f
                    && PlayerPrefsKey.GetStateIntelligenceData() >= 100f && PlayerPrefsKey.GetStateSleepData() >= 100f)
                {
                    return;
                }
            }
            else
            {
                if (PlayerPrefsKey.GetStateHungerData() >= 100f)
                {
                    MouthZone().MoveEndFull();
                    return;
                }
            }
        }
        else
        {
            if (PlayerPrefsKey.GetStateHungerData() <= 0)
            {
                return;
            }
        }
        base.ClickMoveMethed();
        if (PlayerPrefsKey.GetPlayerType() == PlayerAniController.PlayerType.HuskyDog
            || PlayerPrefsKey.GetPlayerType() == PlayerAniController.PlayerType.PuppyAndChick)
        {
            // Random.Range with int bounds excludes the upper bound, so value is 0 or 1. The food
            // lands 0.4 units left or right of move_target on x.
            int value = Random.Range(0, 2);
            if (value == 0)
            {
                transform.DOMove(new Vector3(move_target.position.x - 0.4f, move_target.position.y, move_target.position.z), 0.5f);
            }
            else
            {
                transform.DOMove(new Vector3(move_target.position.x + 0.4f, move_target.position.y, move_target.position.z), 0.5f);
            }
        }
        else
        {
            // Other types tween to the mouth zone's food position. The collider is switched off so
            // the item stops receiving raycast pointer events while it travels.
            transform.DOMove(MouthZone().FoodMovePos.position, 0.5f);
            transform.GetComponent<Collider>().enabled = false;
        }
        

        StartCoroutine(WaitToEndMove());

    }

    IEnumerator WaitToEndMove()
    {
        // 0.6 seconds is just past the 0.5 second tween, so OnPickUp runs with the item at its end
        // position.
        yield return new WaitForSeconds(0.6f);
        MouthZone().OnPickUp(gameObject);
    }

    /// <summary>
    /// Prefers the static MouseZoon.instance and falls back to the component on move_target when no
    /// instance is set.
    /// </summary>
    MouseZoon MouthZone()
    {
        if(MouseZoon.instance != null)
        {
            return MouseZoon.instance;
        }
        else
        {
            return move_target.GetComponent<MouseZoon>();
        }
    }
}

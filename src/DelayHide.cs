/*
 * Deactivates its GameObject DelayTime seconds after enabling, without adding a second timer while
 * one is pending.
 */
using UnityEngine;

public class DelayHide : MonoBehaviour
{
    public float DelayTime = 3;

    private void OnEnable()
    {
        if(IsInvoking("HideObj"))
        {
            return;
        }
        Invoke("HideObj", DelayTime);
    }


    void HideObj()
    {
        gameObject.SetActive(false);
    }
}

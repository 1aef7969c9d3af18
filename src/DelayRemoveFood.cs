using UnityEngine;
using DG.Tweening;

/// <summary>
/// On a food: once the food is eaten it goes into move_target (the mouth) and is removed after
/// RemoveTime seconds.
/// </summary>
public class DelayRemoveFood : MonoBehaviour
{
    public Transform move_target;
    public float RemoveTime = 0.5f;

    [HideInInspector]
    public bool IsRemove;

    public void Remove()
    {
        if (IsRemove)
        {
            return;
        }
        IsRemove = true;
        // Not tappable or draggable any more while it goes.
        Collider _collider = GetComponent<Collider>();
        if (_collider)
        {
            _collider.enabled = false;
        }
        if (move_target)
        {
            transform.DOMove(move_target.position, RemoveTime);
        }
        transform.DOScale(0f, RemoveTime);
        Destroy(gameObject, RemoveTime);
    }
}

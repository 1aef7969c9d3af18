/*
 * Keeps this object under Player: Player's local x and y become this object's local x and z, at a
 * fixed local height of 0.1.
 */
using UnityEngine;

public class DragParticleFollow : MonoBehaviour
{
    public Transform Player;
    Vector3 SetVec;

    private void OnEnable()
    {
        SetVec.Set(Player.localPosition.x, 0.1f, Player.localPosition.y);
        transform.localPosition = SetVec;
    }
    // Update is called once per frame
    void Update()
    {
        if(SetVec != Player.localPosition)
        {
            SetVec.Set(Player.localPosition.x, 0.1f, Player.localPosition.y);
            transform.localPosition = SetVec;
        }
    }
}

// Stand-in for NGUI's UIButton: runs its onClick list when clicked, swaps the sprite name by state.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
    string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; UpdateSprite(); }
    }

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col == null || col.enabled;
        }
        set
        {
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            else enabled = value;
            UpdateSprite();
        }
    }

    void UpdateSprite()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite == null) return;
        // hoverSprite and pressedSprite are never shown here, unlike NGUI, which swaps them in.
        string name = isEnabled ? mNormalSprite : disabledSprite;
        if (!string.IsNullOrEmpty(name)) sprite.spriteName = name;
    }

    void OnClick()
    {
        if (!isEnabled) return;
        UIButton previous = current;
        current = this;
        EventDelegate.Execute(onClick);
        current = previous;
    }
}

// Stand-in for NGUI's UIInput: typed text goes into its label; Enter while selected runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [System.NonSerialized] public bool isSelected;

    // Host/test entry: the keyboard typing text into the field (which selects it).
    public void Type(string text)
    {
        isSelected = true;
        label.text = text;
    }

    void Update()
    {
        if (isSelected && Input.GetKeyDown(KeyCode.Return))
        {
            isSelected = false;
            EventDelegate.Execute(onSubmit);
        }
    }
}

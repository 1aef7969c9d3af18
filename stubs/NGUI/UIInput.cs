// Stand-in for NGUI's UIInput: typed text goes into its label; Enter while selected runs onSubmit.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    [System.NonSerialized] public bool isSelected;

    public string value
    {
        get { return label != null ? label.text : ""; }
        set { if (label != null) label.text = value; }
    }

    void OnClick() { isSelected = true; }

    // Host/test entry: the keyboard typing text into the selected field.
    public void Type(string text)
    {
        isSelected = true;
        value = text;
    }

    public void Submit()
    {
        UIInput previous = current;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = previous;
    }

    void Update()
    {
        if (isSelected && Input.GetKeyDown(KeyCode.Return))
        {
            isSelected = false;
            Submit();
        }
    }
}

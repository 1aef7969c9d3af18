// The scene builders' shared helpers: children, NGUI labels and buttons wired to a handler, sounds, prefabs.
using System.Collections.Generic;
using UnityEngine;

static class Kit
{
    // A child on its parent's layer, inactive when asked.
    public static GameObject Child(Transform parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.layer = parent.gameObject.layer;
        go.SetActive(active);
        return go;
    }

    public static GameObject Child(GameObject parent, string name, bool active = true) => Child(parent.transform, name, active);

    public static UILabel Label(Transform parent, string name, string text = "")
    {
        var label = Child(parent, name).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    public static UILabel Label(GameObject parent, string name, string text = "") => Label(parent.transform, name, text);

    // A button with a sprite named after it, whose onClick calls target.method with these arguments.
    public static GameObject Button(Transform parent, string name, MonoBehaviour target, string method, params object[] args)
    {
        var go = Child(parent, name);
        go.AddComponent<UISprite>().spriteName = name;
        Wire(go.AddComponent<UIButton>().onClick, target, method, args);
        return go;
    }

    // A button without a sprite, whose onClick calls target.method with these arguments, as the inspector wires it.
    public static GameObject PlainButton(GameObject parent, string name, MonoBehaviour target, string method, params object[] args)
    {
        var go = Child(parent, name);
        Wire(go.AddComponent<UIButton>().onClick, target, method, args);
        return go;
    }

    public static void Wire(List<EventDelegate> list, MonoBehaviour target, string method, params object[] args)
    {
        var call = new EventDelegate(target, method);
        for (int i = 0; i < args.Length; i++) call.parameters[i].value = args[i];
        list.Add(call);
    }

    public static AudioSource Source(GameObject go)
    {
        var source = go.AddComponent<AudioSource>();
        source.playOnAwake = false;
        return source;
    }

    public static AudioClip Clip(string name) => Resources.Load<AudioClip>("Sounds/" + name);

    // A prefab (an asset: never awake, not in the scene), filled when asked.
    public static GameObject Prefab(string name, System.Action<GameObject> fill = null)
    {
        using (Engine.AssetScope())
        {
            var go = new GameObject(name);
            fill?.Invoke(go);
            return go;
        }
    }
}

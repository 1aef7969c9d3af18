// The piano scene: one PianoTouchScript_v01 with its three instrument clips, its key and button textures and the slider thumb style.
using UnityEngine;

static class PianoScene
{
    [Scene("Piano")]
    static void Build()
    {
        var piano = new GameObject("Piano").AddComponent<PianoTouchScript_v01>();
        piano.Instrument1 = Resources.Load<AudioClip>("Piano/Instrument1");
        piano.Instrument2 = Resources.Load<AudioClip>("Piano/Instrument2");
        piano.Instrument3 = Resources.Load<AudioClip>("Piano/Instrument3");
        foreach (var field in typeof(PianoTouchScript_v01).GetFields())
            if (field.FieldType == typeof(Texture2D)) field.SetValue(piano, Resources.Load<Texture2D>("Piano/" + field.Name));
        piano.style = new GUIStyle();
    }
}

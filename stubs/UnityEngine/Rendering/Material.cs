// Stand-in for Unity's Material and Shader assets: named colour properties, main texture and render queue.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Shader has no members, not even Shader.Find as in Unity; Material keeps any colour name it
    /// is given, with "_Color" preset to white.
    /// </summary>
    public class Shader : Object
    {
        Shader() { }
    }

    public class Material : Object
    {
        List<string> colorNames = new List<string> { "_Color" };
        List<Color> colorValues = new List<Color> { Color.white };
        public Shader shader;
        public Texture mainTexture;
        public int renderQueue = 2000;
        [System.NonSerialized] internal Renderer owner;

        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            shader = source.shader;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
            colorNames = new List<string>(source.colorNames);
            colorValues = new List<Color>(source.colorValues);
        }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public Color GetColor(string name)
        {
            int i = colorNames.IndexOf(name);
            return i < 0 ? Color.clear : colorValues[i];
        }

        public void SetColor(string name, Color value)
        {
            int i = colorNames.IndexOf(name);
            if (i < 0) { colorNames.Add(name); colorValues.Add(value); }
            else colorValues[i] = value;
        }
    }
}

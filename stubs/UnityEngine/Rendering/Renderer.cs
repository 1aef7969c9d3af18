// Stand-in for Unity's renderers (no drawing): materials, sorting, bounds and the visibility messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn: bounds is a box at the transform's position sized by its lossy scale, not
    /// the mesh or sprite extent as in Unity, and the main camera alone decides visibility, where
    /// Unity counts every camera, the scene view included.
    /// </summary>
    public class Renderer : Component
    {
        Material[] materialSlots = { new Material((Shader)null) };
        bool isEnabled = true;
        public int sortingOrder;
        [NonSerialized] bool visible;

        public bool enabled { get => isEnabled; set => isEnabled = value; }
        public bool isVisible => visible;

        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);

        public Material sharedMaterial
        {
            get => materialSlots.Length > 0 ? materialSlots[0] : null;
            set
            {
                var slots = materialSlots.Length > 0 ? (Material[])materialSlots.Clone() : new Material[1];
                slots[0] = value;
                materialSlots = slots;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])materialSlots.Clone();
            set => materialSlots = value == null ? new Material[0] : (Material[])value.Clone();
        }

        // Like Unity, reading material(s) gives this renderer its own copies of the shared materials.
        public Material material
        {
            get => materials.Length > 0 ? materialSlots[0] : null;
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                var own = (Material[])materialSlots.Clone();
                for (int i = 0; i < own.Length; i++)
                    if (own[i] != null && own[i].owner != this)
                        own[i] = new Material(own[i]) { owner = this };
                materialSlots = own;
                return (Material[])own.Clone();
            }
            set => sharedMaterials = value;
        }

        static Camera frameCamera;
        static int cameraFrame = -1;

        // Visible while enabled and the bounds' centre is inside the main camera's view; changes are sent as messages,
        // and OnWillRenderObject each frame it is drawn.
        void LateUpdate()
        {
            if (cameraFrame != Time.frameCount || frameCamera == null) { frameCamera = Camera.main; cameraFrame = Time.frameCount; }
            bool now = false;
            if (isEnabled && frameCamera != null)
            {
                var p = frameCamera.WorldToViewportPoint(bounds.center);
                now = p.z > 0 && p.x >= 0 && p.x <= 1 && p.y >= 0 && p.y <= 1;
            }
            // Sent once per frame here, where Unity sends it once for each camera that draws the
            // object.
            if (now) SendMessage("OnWillRenderObject", SendMessageOptions.DontRequireReceiver);
            if (now == visible) return;
            visible = now;
            SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", SendMessageOptions.DontRequireReceiver);
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        List<float> blendShapeWeights = new List<float>();

        public void SetBlendShapeWeight(int index, float value)
        {
            while (blendShapeWeights.Count <= index) blendShapeWeights.Add(0f);
            blendShapeWeights[index] = value;
        }

        public float GetBlendShapeWeight(int index) => index < blendShapeWeights.Count ? blendShapeWeights[index] : 0f;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}

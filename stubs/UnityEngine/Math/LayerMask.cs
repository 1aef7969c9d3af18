// Stand-in for UnityEngine.LayerMask (bit mask of layers, with a fixed layer name table).
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        // Unity's built-in layers, then the game's named layers from 8 up.
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Player", "PlayerAni", "Puppet", "MoveLand", "Wash"
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int mask) { LayerMask m; m.m_Mask = mask; return m; }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < names.Length ? names[layer] : "";
        }
    }
}

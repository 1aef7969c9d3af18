// Stand-in for SALSA's RandomEyes3D: keeps the blink and custom-shape settings (no blend shapes).
using UnityEngine;

namespace CrazyMinnow.SALSA
{
    public class RandomEyes3D : MonoBehaviour
    {
        public bool blink = true;
        public bool randomCustomShapes;
        public string customShape;

        public void SetBlink(bool status) => blink = status;
        public void SetCustomShapeRandom(bool status) => randomCustomShapes = status;
        public void SetCustomShape(string shapeName) => customShape = shapeName;
    }
}

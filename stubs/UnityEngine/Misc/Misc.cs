// Stand-in for small Unity components that only hold data here: WindZone and CanvasGroup.
namespace UnityEngine
{
    public class WindZone : Component { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

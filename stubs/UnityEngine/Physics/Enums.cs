// Stand-in for Unity's physics enums.
namespace UnityEngine
{
    /// <summary>
    /// Force and 2D detection modes, numbered as Unity numbers them.
    /// </summary>
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }

    public enum CollisionDetectionMode2D
    {
        Discrete = 0,
        Continuous = 1
    }
}

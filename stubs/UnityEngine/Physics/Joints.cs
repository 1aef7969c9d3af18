// Stand-in for Unity's joints: plain data (a 2D joint holds its bodies in place, see Rigidbody2D).
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
    }

    public class ConfigurableJoint : Joint
    {
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class HingeJoint2D : Joint2D
    {
    }
}

// Stand-in for Unity's joints: plain data (a 2D joint holds its bodies in place, see Rigidbody2D; a ConfigurableJoint, locked, carries its connected body).
namespace UnityEngine
{
    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
    }

    // With its motion locked (as a drag joint is), the connected body's centre is held at the joint's anchor.
    public class ConfigurableJoint : Joint
    {
        private void FixedUpdate()
        {
            if (connectedBody != null) connectedBody.position = transform.TransformPoint(anchor);
        }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class HingeJoint2D : Joint2D
    {
    }
}

// Stand-in for Unity's HingeJoint2D and its limit and motor structs: the settings are kept; nothing is simulated.
namespace UnityEngine
{
    public struct JointAngleLimits2D
    {
        public float min;
        public float max;
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
        public float maxMotorTorque;
    }

    public class HingeJoint2D : Behaviour
    {
        public JointAngleLimits2D limits;
        public JointMotor2D motor;
    }
}

// Stand-in for the Unity engine: resets the physics state between runs.
namespace UnityEngine
{
    public static partial class StandIn
    {
        static partial void ResetPhysics()
        {
            Physics2D.StandInReset();
            Physics.queriesHitTriggers = true;
        }
    }
}

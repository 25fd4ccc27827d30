// Stand-in for the Unity engine: clears the Math/ part's static state on StandIn.Reset(); the animator clips the host registers.
namespace UnityEngine
{
    public static partial class StandIn
    {
        static partial void ResetMath()
        {
            Random.ResetState();
            Camera.ResetMain();
            RenderSettings.skybox = null;
            Animator.playing.Clear();
        }

        /// <summary>
        /// Gives the animator's controller a state playing a clip of the given length, with its animation events
        /// (in time order: time in seconds, function sent to the animator's GameObject), as the controller and clip assets hold them.
        /// </summary>
        public static void AddClip(Animator animator, string state, float length, params (float time, string function)[] events)
        {
            animator.AddClip(state, length, events);
        }
    }
}

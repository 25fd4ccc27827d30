// Stand-in for the Unity engine: clears the Math/ part's static state on StandIn.Reset().
namespace UnityEngine
{
    public static partial class StandIn
    {
        static partial void ResetMath()
        {
            Random.ResetState();
            Camera.ResetMain();
            RenderSettings.skybox = null;
        }
    }
}

// Stand-in for UnityEngine.PlayMode (how Animation.Play stops other clips).
namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0 }
}

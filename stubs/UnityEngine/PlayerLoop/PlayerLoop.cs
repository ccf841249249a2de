// Stand-in for Unity's UnityEngine.PlayerLoop namespace: src only imports it, so one empty placeholder type keeps the using valid.
namespace UnityEngine.PlayerLoop
{
    public struct Initialization { }
}

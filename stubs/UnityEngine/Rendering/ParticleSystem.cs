// Stand-in for Unity's ParticleSystem: Play marks it playing; no particles are made.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }
}

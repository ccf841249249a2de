// Stand-in for Unity's AudioClip: a silent clip with a name and a length in seconds.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public float length { get; private set; }

        // Stand-in only: the host makes a clip asset lasting lengthSeconds.
        public static AudioClip Create(string name, float lengthSeconds) { return new AudioClip { name = name, length = lengthSeconds }; }
    }
}

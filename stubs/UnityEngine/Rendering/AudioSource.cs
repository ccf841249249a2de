// Stand-in for Unity's AudioSource: playing state, clip, volume and the one-shots are kept; nothing is heard.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        // When the clip and the one-shots stop, on unscaled time (audio ignores Time.timeScale).
        bool playing;
        float playStart, oneShotsEnd = float.NegativeInfinity;

        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1f;

        // Stand-in only: the last clip given to PlayOneShot and how many times it was called.
        public AudioClip lastOneShot { get; private set; }
        public int oneShotCount { get; private set; }

        // True while the clip plays (a looping one, or one without a clip, until Stop) or a one-shot lasts.
        public bool isPlaying
        {
            get
            {
                float now = Time.unscaledTime;
                bool main = playing && (loop || clip == null || now < playStart + clip.length);
                return main || now < oneShotsEnd;
            }
        }

        // Restarts the clip from the beginning; a disabled source does not play, as in Unity.
        public void Play()
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return; }
            playing = true;
            playStart = Time.unscaledTime;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            lastOneShot = clip;
            oneShotCount++;
            if (clip == null || !isActiveAndEnabled) return;
            oneShotsEnd = Mathf.Max(oneShotsEnd, Time.unscaledTime + clip.length);
        }

        // Stops the clip and every one-shot.
        public void Stop()
        {
            playing = false;
            oneShotsEnd = float.NegativeInfinity;
        }

        internal override void OnEnabled()
        {
            if (playOnAwake && clip != null) Play();
        }

        internal override void OnDisabled() { Stop(); }
    }
}

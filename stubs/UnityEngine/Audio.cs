// Stand-in for UnityEngine's AudioClip and AudioSource: no sound is made; a started clip is printed
// and plays for its length, or until stopped when it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool playOnAwake = true;
        bool playing;
        double startedAt;

        public bool isPlaying => playing && clip != null && (loop || Engine.now - startedAt < clip.length - 1e-6);

        public void Play()
        {
            if (clip == null)
                return;
            playing = true;
            startedAt = Engine.now;
            Engine.Print($"sound {clip.name}{(loop ? " (loop)" : "")} at {Engine.now:0.##}s");
        }

        public void Stop() => playing = false;

        internal override string Describe() => isPlaying ? "playing " + clip.name : null;
    }
}

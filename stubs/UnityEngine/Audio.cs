// Stand-in for UnityEngine.AudioClip and AudioSource (Unity engine): no sound; an AudioSource logs what it
// is asked to do, and a clip that does not loop stops after its length.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        internal static AudioClip FromWav(byte[] wav)
        {
            int byteRate = BitConverter.ToInt32(wav, 28);
            int i = 12;
            while (i + 8 <= wav.Length && System.Text.Encoding.ASCII.GetString(wav, i, 4) != "data") i += 8 + BitConverter.ToInt32(wav, i + 4);
            return new AudioClip { length = i + 8 <= wav.Length ? (float)BitConverter.ToInt32(wav, i + 4) / byteRate : 0 };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float started;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying => playing && (loop || clip == null || Time.time - started < clip.length);

        public void Play()
        {
            playing = true;
            started = Time.time;
            Debug.Log($"AudioSource play {clip?.name} volume {volume}");
        }

        public void Pause()
        {
            playing = false;
            Debug.Log($"AudioSource pause {clip?.name}");
        }
    }
}

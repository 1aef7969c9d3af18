// Stand-in for Unity's AudioClip and AudioSource (no sound): real sample buffers and playback that lasts the clip's length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data = new float[44100];
        int clipChannels = 1, clipFrequency = 44100;

        AudioClip() { }

        public int samples => data.Length / clipChannels;
        public int channels => clipChannels;
        public int frequency => clipFrequency;
        public float length => samples / (float)clipFrequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, data = new float[lengthSamples * channels], clipChannels = channels, clipFrequency = frequency };

        // Reads from offsetSamples on, wrapping round to the start of the clip, as Unity does.
        public bool GetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) return false;
            for (int i = 0; i < data.Length; i++) data[i] = this.data[(offsetSamples * clipChannels + i) % this.data.Length];
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (this.data.Length == 0) return false;
            for (int i = 0; i < data.Length; i++) this.data[(offsetSamples * clipChannels + i) % this.data.Length] = data[i];
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        [NonSerialized] bool playing, paused;
        [NonSerialized] float position;
        [NonSerialized] List<float> oneShots = new List<float>();

        // Sound runs in real time, so a paused game (timeScale 0) does not stop it.
        public bool isPlaying => playing || oneShots.Count > 0;
        public float time { get => position; set => position = value; }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            position = 0f;
        }

        public void Pause() { paused |= playing; playing = false; }
        public void UnPause() { playing |= paused; paused = false; }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // volumeScale and the clip's samples are ignored: a one-shot only counts down its
            // length to keep isPlaying true, and GetOutputData never hears it, whereas in Unity it
            // sounds through this source.
            if (clip != null) oneShots.Add(clip.length);
        }

        public void Stop()
        {
            playing = paused = false;
            position = 0f;
            oneShots.Clear();
        }

        // The samples now being played, scaled by volume (silence when muted or stopped).
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!playing || mute || clip == null) return;
            var data = new float[samples.Length * clip.channels];
            clip.GetData(data, (int)(position * clip.frequency));
            for (int i = 0; i < samples.Length; i++) samples[i] = data[i * clip.channels + Math.Min(channel, clip.channels - 1)] * volume;
        }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() => Stop();

        void Update()
        {
            float step = Time.unscaledDeltaTime * Math.Abs(pitch);
            for (int i = oneShots.Count - 1; i >= 0; i--)
                if ((oneShots[i] -= step) <= 0f) oneShots.RemoveAt(i);
            if (!playing) return;
            if (clip == null) { Stop(); return; }
            position += step;
            if (position < clip.length) return;
            if (loop && clip.length > 0f) position %= clip.length;
            else Stop();
        }
    }

    // No device here: the one stand-in device records the samples a test or the host supplies (silence by default).
    public static class Microphone
    {
        public static float[] SuppliedSamples;
        static AudioClip recording;
        static bool looping;
        static float startTime;

        public static string[] devices => new[] { "Microphone stand-in" };

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
            if (SuppliedSamples != null && SuppliedSamples.Length > 0)
            {
                var data = new float[recording.samples];
                for (int i = 0; i < data.Length; i++) data[i] = SuppliedSamples[i % SuppliedSamples.Length];
                recording.SetData(data, 0);
            }
            looping = loop;
            startTime = Time.realtimeSinceStartup;
            return recording;
        }

        public static bool IsRecording(string deviceName)
        {
            if (recording != null && !looping && Elapsed() >= recording.samples) recording = null;
            return recording != null;
        }

        // The sample the device is writing: samples since Start, wrapping round a looping clip.
        public static int GetPosition(string deviceName)
        {
            if (!IsRecording(deviceName)) return 0;
            long pos = Elapsed();
            return (int)(looping ? pos % recording.samples : pos);
        }

        public static void End(string deviceName) => recording = null;

        static long Elapsed() => (long)((Time.realtimeSinceStartup - startTime) * recording.frequency);
    }
}

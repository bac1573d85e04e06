// Stand-in for Unity's devices (namespace UnityEngine): the microphone, audio clips and the
// speaker, and the Android host reached through AndroidJavaClass. There is no microphone, speaker
// or Android here: the microphone records silence, and a clip played is logged with its length.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal readonly float[] data;

        public int channels { get; }

        public int frequency { get; }

        public int samples => data.Length / channels;

        public float length => (float)samples / frequency;

        internal AudioClip(string name, float[] data, int channels, int frequency)
        {
            this.name = name;
            this.data = data;
            this.channels = channels;
            this.frequency = frequency;
        }
    }

    public static class Microphone
    {
        /// <summary>
        /// A mono clip of lengthSec x frequency samples; with no microphone here they stay silent.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            Debug.Log("Microphone: recording " + lengthSec + " s at " + frequency + " Hz");
            return new AudioClip("Microphone", new float[lengthSec * frequency], 1, frequency);
        }

        public static void End(string deviceName)
        {
            Debug.Log("Microphone: stopped");
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log(clip == null ? "AudioSource: no clip to play" : $"AudioSource plays {clip.name}: {clip.length:0.00} s");
        }
    }

    /// <summary>
    /// The Android host: UnityPlayer.currentActivity answers HasRecordPermission with 1 while
    /// recordPermission is granted, else 0. Any other class, field or method throws, as JNI would.
    /// </summary>
    public class AndroidJavaObject
    {
        public static bool recordPermission = true;

        readonly string className;

        internal AndroidJavaObject(string className, bool known)
        {
            if (!known)
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
                return (T)(object)new AndroidJavaObject("android.app.Activity", true);
            throw new Exception("java.lang.NoSuchFieldError: " + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (className == "android.app.Activity" && methodName == "HasRecordPermission")
                return (T)(object)(recordPermission ? 1 : 0);
            throw new Exception("java.lang.NoSuchMethodError: " + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, className == "com.unity3d.player.UnityPlayer")
        {
        }
    }
}

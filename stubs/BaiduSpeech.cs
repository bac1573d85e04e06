// Stand-in for the Baidu speech client (namespace Wit.BaiduAip.Speech); Baidu's speech service
// can't be reached here. The sign-in hands out a local token; Recognize asks on the console what
// was said and reads one line of standard input; Synthesis hands the text on to espeak-ng's
// Mandarin voice (Debian's espeak-ng) and reads the WAV it writes into an AudioClip.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Wit.BaiduAip.Speech
{
    public class AsrResponse
    {
        public string[] result;
    }

    public class TtsResponse
    {
        public bool Success;

        public AudioClip clip;
    }

    public abstract class Base
    {
        protected Base(string apiKey, string secretKey)
        {
        }

        public IEnumerator GetAccessToken()
        {
            yield return null;
            Debug.Log(GetType().Name + ": signed in with token " + Guid.NewGuid().ToString("N"));
        }
    }

    public class Asr : Base
    {
        public Asr(string apiKey, string secretKey) : base(apiKey, secretKey)
        {
        }

        /// <summary>
        /// The clip's samples as 16-bit little-endian PCM.
        /// </summary>
        public static byte[] ConvertAudioClipToPCM16(AudioClip clip)
        {
            byte[] pcm = new byte[clip.data.Length * 2];
            for (int i = 0; i < clip.data.Length; i++)
                BinaryPrimitives.WriteInt16LittleEndian(pcm.AsSpan(i * 2), (short)(Math.Clamp(clip.data[i], -1f, 1f) * short.MaxValue));
            return pcm;
        }

        /// <summary>
        /// No recogniser for Chinese speech is here: the line typed is what was said, and an empty
        /// line, or the end of input, answers no result.
        /// </summary>
        public IEnumerator Recognize(byte[] data, Action<AsrResponse> callback)
        {
            yield return null;
            Console.WriteLine($"Asr: {data.Length / 2} samples sent; what was said?");
            string line = Console.ReadLine();
            callback(new AsrResponse { result = string.IsNullOrEmpty(line) ? null : new[] { line } });
        }
    }

    public class Tts : Base
    {
        public enum Pronouncer { Female }

        public Tts(string apiKey, string secretKey) : base(apiKey, secretKey)
        {
        }

        /// <summary>
        /// Speed, pitch and volume run from 0 to 15 with 5 the middle, as espeak-ng's 175 words a
        /// minute, pitch 50 and amplitude 100; Female is espeak-ng's female variant.
        /// </summary>
        public IEnumerator Synthesis(string text, Action<TtsResponse> callback, int speed, int pit, int vol, Pronouncer per)
        {
            yield return null;
            TtsResponse response = new TtsResponse();
            string wav = Path.GetTempFileName();
            try
            {
                ProcessStartInfo start = new ProcessStartInfo("espeak-ng") { ArgumentList = { "-v", "cmn+f3", "-s", (speed * 35).ToString(), "-p", (pit * 10).ToString(), "-a", (vol * 20).ToString(), "-w", wav, text } };
                using (Process espeak = Process.Start(start))
                {
                    espeak.WaitForExit();
                    if (espeak.ExitCode == 0)
                    {
                        response.clip = ReadWav(File.ReadAllBytes(wav));
                        response.Success = true;
                    }
                }
            }
            catch (Win32Exception)
            {
                // espeak-ng is not installed.
            }
            finally
            {
                File.Delete(wav);
            }
            callback(response);
        }

        static AudioClip ReadWav(byte[] wav)
        {
            int channels = BinaryPrimitives.ReadInt16LittleEndian(wav.AsSpan(22));
            int frequency = BinaryPrimitives.ReadInt32LittleEndian(wav.AsSpan(24));
            int pos = 12;
            while (System.Text.Encoding.ASCII.GetString(wav, pos, 4) != "data")
                pos += 8 + BinaryPrimitives.ReadInt32LittleEndian(wav.AsSpan(pos + 4));
            float[] data = new float[Math.Min(BinaryPrimitives.ReadInt32LittleEndian(wav.AsSpan(pos + 4)), wav.Length - pos - 8) / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = BinaryPrimitives.ReadInt16LittleEndian(wav.AsSpan(pos + 8 + i * 2)) / 32768f;
            return new AudioClip("Tts", data, channels, frequency);
        }
    }
}

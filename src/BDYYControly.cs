/*
 * Records microphone audio, sends it to a speech-recognition client and passes the first
 * recognised string to the text display. It also turns text into speech and plays it. Start builds
 * both clients and two AudioSources, then Login begins fetching their access tokens as coroutines.
 * StarYY must run before StopYY or PlaySelfYY so that _clipRecord holds a recording.
 */
using Wit.BaiduAip.Speech;
using UnityEngine;
using UnityEngine.UI;

public class BDYYControly : MonoBehaviour
{
    public static BDYYControly nInstace;

    private AudioClip _clipRecord;

    private AudioSource _audioSource;

    private AudioSource _audioSourceTxt;

    private Wit.BaiduAip.Speech.Asr _asr;

    private Wit.BaiduAip.Speech.Tts _tts;

    /// <summary>
    /// https://console.bce.baidu.com/
    /// </summary>
    private string APIKey = "YOUR_API_KEY";

    /// <summary>
    /// https://console.bce.baidu.com/
    /// </summary>
    private string SecretKey = "YOUR_SECRET_KEY";

    void Awake()
    {
        nInstace = this;
    }

    void Start()
    {
        _asr = new Wit.BaiduAip.Speech.Asr(APIKey, SecretKey);
        _tts = new Wit.BaiduAip.Speech.Tts(APIKey, SecretKey);
        // Two separate sources let the recorded clip and the synthesised clip be held and played
        // without replacing each other.
        _audioSource = this.gameObject.AddComponent<AudioSource>();
        _audioSourceTxt = this.gameObject.AddComponent<AudioSource>();
        Login();
    }

    public void Login()
    {
        StartCoroutine(_asr.GetAccessToken());
        StartCoroutine(_tts.GetAccessToken());
    }

    public void StarYY()
    {
        // Uses the default device with no looping, giving a clip of at most 30 seconds sampled at
        // 16000 Hz.
        _clipRecord = Microphone.Start(null, false, 30, 16000);//开始录音
    }

    public void PlaySelfYY()
    {
        _audioSource.clip = _clipRecord;
        _audioSource.Play();
    }

    public void PlayYY_Txt(string txt)
    {
    StartCoroutine(_tts.Synthesis(txt,  (TtsResponse s) =>
        {
            if (s.Success)
            {
                _audioSourceTxt.clip = s.clip; //通过百度AI把文本转成语音
                _audioSourceTxt.Play();//播放语音
            }
            else
            {
                Debug.LogError("播放失败!");
            }
    }, 5, 5, 5, Wit.BaiduAip.Speech.Tts.Pronouncer.Female));
    }

    public void StopYY()
    {
        PanelControy.nInstace.ShowLoadPanel(true);
        Microphone.End(null);//结束录音

        // After recording stops, the clip is converted to 16-bit PCM bytes, the form passed to
        // Recognize.
        byte[] data = Wit.BaiduAip.Speech.Asr.ConvertAudioClipToPCM16(_clipRecord);


        StartCoroutine(_asr.Recognize(data, (AsrResponse s) =>
        {
            PanelControy.nInstace.ShowLoadPanel(false);
            // A null or empty result array shows a hint panel instead; only the first candidate is
            // displayed.
            if (s.result != null && s.result.Length > 0)//是否识别出来语音
            {
                ShowTextControy.nInstace.ShowSpeekTxt(s.result[0]);
            }
            else
            {
                PanelControy.nInstace.ShowTSPanel("未识别到声音");
            }
        }));
    }
}

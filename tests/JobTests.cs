/*
 * Plays the game scene end to end through its static singletons: each test calls Start for a fresh
 * scene and prefs file, feeds speech with Say, advances time with Engine.Run, then reads back UI
 * text, panel visibility, PlayerPrefs and the captured console log. Tests rely on Start rebuilding
 * everything, because the singletons, the prefs path and the console streams are shared across the
 * whole process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using admob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : Play
{
    /// <summary>
    /// Path of the read-back text, where the player's characters collect and wrong ones are wrapped
    /// in red color tags.
    /// </summary>
    const string SpeekText = "CGPanel/ShowTPanel/SpeekText";

    [Theory]
    [InlineData(0, "第 1 关", 0)]
    [InlineData(3, "第 3 关", 2)]
    public void StartOpensTheHighestUnlockedLevel(int maxLeve, string title, int passage)
    {
        // A stored MaxLeve of 0 opens level 1 with body 0, and a stored 3 opens level 3 with body
        // 2, so level n shows nBody[n - 1].
        Start(("MaxLeve", maxLeve));
        Assert.Equal(title, Text("CGPanel/ShowTPanel/PanelCG/LeveText"));
        Assert.Equal(ReadTxt.nInstace.nBody[passage], Text("CGPanel/ShowTPanel/ShowText"));
        Assert.Equal(10, ReadTxt.nInstace.nTitle.Count);
        // A stored 0 is raised to 1 at startup, and other values are kept as they are.
        Assert.Equal(Math.Max(1, maxLeve), PlayerPrefs.GetInt("MaxLeve"));
    }

    [Theory]
    [InlineData("春天来了小X", "春天来了，小<color='red'>X</color>", "绿了", "绿了。\n")]
    [InlineData("X", "<color='red'>X</color>", "天来了小草绿了", "天来了，小草绿了。\n")]
    public void ReadingMarksWrongCharactersAndGoesOnWithTheNextUtterance(string said, string shown, string rest, string restShown)
    {
        Start();
        // The passage's punctuation is put back into the read-back, so "春天来了小X" shows the comma
        // after 春天来了 and only the last character in red.
        Say(said);
        Assert.Equal(shown, Text(SpeekText));
        Say(rest);
        // The next utterance carries on where the last one stopped, so its text is appended rather
        // than replacing the earlier read-back.
        Assert.Equal(shown + restShown, Text(SpeekText));
        // An empty utterance opens the notice panel saying no sound was recognised.
        Say("");
        Assert.Equal("未识别到声音", Text("TSPanel/ShowText"));
        Assert.True(Shown("TSPanel"));
    }

    [Theory]
    [InlineData("一二三四五上山打老湖", 0)]
    [InlineData("一二三四五上三打老虎", 1)]
    public void HomophonesCountAsRight(string said, int errors)
    {
        Start();
        // The passage holds full-width quotes, punctuation and an ideographic space, and none of
        // these may count as characters to read.
        ShowTextControy.nInstace.ShowText.text = "“一二三四五！　上山打老虎。”";
        // 湖 and 虎 share the pinyin hu, so they match, while 三 (san) against 山 (shan) differs and
        // gives one error.
        Say(said);
        Assert.Equal(errors, ShowTextControy.nInstace.GetErrTxt().Count);
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 2)]
    [InlineData(2, 1)]
    [InlineData(3, 0)]
    public void LevelResultGivesStarsByErrors(int errors, int stars)
    {
        Start();
        // The first `errors` characters of the symbol-free passage become X, so exactly that many
        // are wrong: 0 gives 3 stars, 1 gives 2, 2 gives 1, and 3 means game over.
        Say(new string('X', errors) + Passage().Substring(errors));
        Assert.Equal(stars == 0, Shown("CGPanel/GameOverPanel"));
        Assert.False(Shown("CGPanel/BtnsPanel"));
        if (stars == 0)
        {
            Assert.False(Shown("CGPanel/PassLevePanel"));
            // A failed level leaves MaxLeve at the 1 written during startup.
            Assert.Equal(1, PlayerPrefs.GetInt("MaxLeve"));
            return;
        }
        Assert.Equal(stars, Stars());
        // Passing level 1 writes MaxLeve=2 and stores the stars under XX1 in the prefs file on
        // disk.
        Assert.Contains("MaxLeve=2", File.ReadAllText(PlayerPrefs.path));
        Assert.Contains("XX1=" + stars, File.ReadAllText(PlayerPrefs.path));
        // The star row pops in at scale 1.5, settles to 1 within 0.3 s, and then logs that its
        // animation finished.
        Transform pop = scene.transform.Find("Canvas/CGPanel/PassLevePanel/XX");
        Assert.Equal(1.5f, pop.localScale.x);
        Engine.Run(0.3f);
        Assert.Equal(1f, pop.localScale.x, 0.01f);
        Assert.Contains("完成动画", log.ToString());
    }

    [Fact]
    public void ReplayNeverLowersTheBestStars()
    {
        Start();
        Say(Passage());
        // Replays level 1 after it has been passed with three stars.
        GameControy.nInstace.InitDataCG(1);
        Say("XX" + Passage().Substring(2));
        // The replay shows the 1 star it earned, but the saved best for level 1 stays at 3 and
        // MaxLeve stays at 2.
        Assert.Equal(1, Stars());
        Assert.Equal(3, PlayerPrefs.GetInt("XX1"));
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLeve"));
    }

    [Fact]
    public void NextLevelShowsAnInterstitialAfterLevelFive()
    {
        Start(("MaxLeve", 5));
        // Waits 1.1 s so the ads have loaded before the next-level clicks.
        Engine.Run(1.1f);
        Say(Passage());
        // Going from level 5 to level 6 closes no interstitial, while going from level 6 to level
        // 7 shows and closes one.
        GameControy.nInstace.GGClick();
        Assert.Equal("第 6 关", Text("CGPanel/ShowTPanel/PanelCG/LeveText"));
        Assert.DoesNotContain("onAdClosed", log.ToString());
        Say(Passage());
        GameControy.nInstace.GGClick();
        Assert.Equal("第 7 关", Text("CGPanel/ShowTPanel/PanelCG/LeveText"));
        Assert.Equal(ReadTxt.nInstace.nBody[6], Text("CGPanel/ShowTPanel/ShowText"));
        Assert.Contains("onAdClosed", log.ToString());
        // Showing the interstitial uses it up, and a new one is ready after another 1.1 s.
        Assert.False(CallAdmob.Instance.isInterstitialReady());
        Engine.Run(1.1f);
        Assert.True(CallAdmob.Instance.isInterstitialReady());
    }

    [Fact]
    public void RestartClearsTheAttempt()
    {
        Start();
        // Three wrong characters end the level, and Restart then brings back the buttons, hides
        // game over and clears the read-back.
        Say("XXX" + Passage().Substring(3));
        SpeekControly.nInstace.Restart();
        Assert.True(Shown("CGPanel/BtnsPanel"));
        Assert.False(Shown("CGPanel/GameOverPanel"));
        Assert.Equal(string.Empty, Text(SpeekText));
        Say(Passage());
        Assert.Equal(3, Stars());
    }

    [Fact]
    public void ListPagesStayWithinTheList()
    {
        Start();
        // Ten titles plus the two extra entries make 12 items, which fill three pages of five
        // rows, so the page count reads " / 3".
        ReadTxt.nInstace.nLB.AddRange(new[] { 3, 4 });
        PanelControy.nInstace.LBBtnClick();
        Engine.Run(Engine.step);
        Assert.Equal(" / 3", Text("LBPanel/YMNumber"));
        Assert.Equal(ReadTxt.nInstace.nTitle[4], Text("LBPanel/ListPanel/Row5/Title"));
        LBControy.nInstace.NextPage();
        // Page 2 starts at id 6, and page 3 holds only the two added entries, 3 and 4, with row 3
        // hidden.
        Assert.Equal("6", Text("LBPanel/ListPanel/Row1/ID"));
        LBControy.nInstace.NextPage();
        Assert.Equal("4", Text("LBPanel/ListPanel/Row2/ID"));
        Assert.False(Shown("LBPanel/ListPanel/Row3"));
        // NextPage on the last page stays there, and UPPage on the first page stays on page 1.
        LBControy.nInstace.NextPage();
        Assert.Equal("3", Text("LBPanel/ListPanel/Row1/ID"));
        LBControy.nInstace.UPPage();
        Assert.True(Shown("LBPanel/ListPanel/Row3"));
        LBControy.nInstace.UPPage();
        Assert.Equal("1", Text("LBPanel/ListPanel/Row1/ID"));
        // Page numbers 0, -1 and 4 are out of range, and each one, followed by UPPage, must still
        // leave page 1 showing.
        foreach (string page in new[] { "0", "-1", "4" })
        {
            Find<InputField>("LBPanel/InputField").text = page;
            LBControy.nInstace.PageInput();
            LBControy.nInstace.UPPage();
            Assert.Equal("1", Text("LBPanel/ListPanel/Row1/ID"));
        }
        Find<InputField>("LBPanel/InputField").text = "2";
        LBControy.nInstace.PageInput();
        Assert.Equal("6", Text("LBPanel/ListPanel/Row1/ID"));
    }

    [Theory]
    [InlineData(0, "全部正确，您真是太厉害了！")]
    [InlineData(1, "错误字数：1; 错误率：4%")]
    public void PracticeReportsTheErrorRate(int errors, string report)
    {
        Start();
        Engine.Run(1.1f);
        PanelControy.nInstace.LBBtnClick();
        Engine.Run(Engine.step);
        // Choosing row 2 opens practice on the second passage, with an interstitial shown and
        // closed first.
        LBControy.nInstace.XQClick(scene.transform.Find("Canvas/LBPanel/ListPanel/Row2/ID").gameObject);
        Assert.True(Shown("CGPanel"));
        Assert.Equal(ReadTxt.nInstace.nBody[1], Text("CGPanel/ShowTPanel/ShowText"));
        Assert.Contains("onAdClosed", log.ToString());
        Say(new string('X', errors) + Passage().Substring(errors));
        // A practice run reports the wrong-character count with its rate as a percentage of the
        // passage, or praise when nothing is wrong.
        Assert.Equal(report, Text("CGPanel/LBPanel/OverText"));
    }

    [Fact]
    public void DataPanelSumsProgress()
    {
        // The star total counts only levels up to MaxLeve 3: XX1 3 + XX2 2 gives 5, and XX4 is
        // left out; the time shown is expected as 2 minutes after the 2.5 s run on top of the
        // stored 118 seconds.
        Start(("MaxLeve", 3), ("XX1", 3), ("XX2", 2), ("XX4", 3), ("allTimer", 118));
        Engine.Run(2.5f);
        PanelControy.nInstace.DataBtnClick();
        Assert.Equal(GetDay.GetDicDay(), Text("SJPanel/dicTime"));
        Assert.Equal("3 关", Text("SJPanel/GoLevel/Text"));
        Assert.Equal("5 星", Text("SJPanel/MaxLevel/Text"));
        Assert.Equal("2 分钟", Text("SJPanel/MaxScor/Text"));
    }

    [Theory]
    [InlineData(60, "60秒")]
    [InlineData(125, "2 分钟5 秒")]
    public void TimePlayedSplitsOnlyPastAMinute(int seconds, string shown)
    {
        Start();
        // Exactly 60 seconds stays in seconds, while 125 splits into 2 minutes and 5 seconds.
        Assert.Equal(shown, SJControy.nInstace.TImeConversion(seconds));
    }

    [Fact]
    public void RecordingCountsDownAndStopsItself()
    {
        Start();
        // Recording starts a 15-second countdown that drops by one each second.
        SpeekControly.nInstace.ClickDown();
        Assert.Equal("15", Text("LYPanel/Timeer"));
        Engine.Run(1.05f);
        Assert.Equal("14", Text("LYPanel/Timeer"));
        Engine.Run(13);
        Assert.Equal("0", Text("LYPanel/Timeer"));
        // A blank line is the recognised speech, and one second after the countdown reaches 0 the
        // recording stops by itself and reports no sound.
        Console.SetIn(new StringReader("\n"));
        Engine.Run(1);
        Assert.False(Shown("LYPanel"));
        Assert.Equal("未识别到声音", Text("TSPanel/ShowText"));
    }

    [Fact]
    public void WaitingSpinsThenSaysWhy()
    {
        Start();
        PanelControy.nInstace.ShowLoadPanel(true);
        Engine.Run(0.2f);
        // The spinner turns backwards, so 20 degrees in 0.2 s reads as 340.
        Assert.Equal(340f, scene.transform.Find("Canvas/LoadPanel/LoadImg").eulerAngles.z, 2f);
        // After 10 s the load panel closes and explains why: first no microphone permission, then
        // no speech once isYUQX is set, then a network timeout after a real recording.
        Engine.Run(10);
        Assert.False(Shown("LoadPanel"));
        Assert.Equal("没有授权麦克风权限，无法录音!", Text("TSPanel/ShowText"));
        SpeekControly.nInstace.isYUQX = true;
        PanelControy.nInstace.ShowLoadPanel(true);
        Engine.Run(10.1f);
        Assert.Equal("未识别到语音，请长按麦克风键朗读。", Text("TSPanel/ShowText"));
        SpeekControly.nInstace.ClickDown();
        // Real time passes here, outside the engine clock, so the press lasts more than a second
        // of wall time.
        Thread.Sleep(1100);
        Console.SetIn(new StringReader("春\n"));
        SpeekControly.nInstace.ClickUp();
        Engine.Run(Engine.step);
        PanelControy.nInstace.ShowLoadPanel(true);
        Engine.Run(10.1f);
        Assert.Equal("网络连接超时，请检查网络,或重新识别！", Text("TSPanel/ShowText"));
    }

    [Fact]
    public void PlayMyRecordingLocksItsButton()
    {
        Start();
        Say("春");
        SpeekControly.nInstace.PlayYY();
        // Playback uses the 30-second microphone clip, and the button stays locked until about 3 s
        // have passed.
        Assert.Contains("AudioSource plays Microphone: 30.00 s", log.ToString());
        Assert.False(Find<Button>("CGPanel/BtnsPanel/PlaySpeekBtn").interactable);
        Engine.Run(3.1f);
        Assert.True(Find<Button>("CGPanel/BtnsPanel/PlaySpeekBtn").interactable);
    }

    [Fact]
    public void ListenSpeaksThePassage()
    {
        Start();
        SpeekControly.nInstace.StudySpeek();
        Engine.Run(Engine.step);
        // The spoken passage is a text-to-speech clip whose logged length starts with a non-zero
        // digit.
        Assert.Matches("AudioSource plays Tts: [1-9]", log.ToString());
        Assert.False(Find<Button>("CGPanel/BtnsPanel/StudySpeekBtn").interactable);
        Engine.Run(3.1f);
        Assert.True(Find<Button>("CGPanel/BtnsPanel/StudySpeekBtn").interactable);
    }

    [Fact]
    public void LogonSignsBothClientsInAgain()
    {
        Start();
        SpeekControly.nInstace.Logon();
        Engine.Run(Engine.step);
        // Counts two sign-ins for each client: the one at startup and the one made by Logon.
        Assert.Equal(2, Regex.Matches(log.ToString(), "Asr: signed in").Count);
        Assert.Equal(2, Regex.Matches(log.ToString(), "Tts: signed in").Count);
    }

    [Fact]
    public void PanelsSwitchAndNoticesClose()
    {
        Start();
        // Each panel button shows its own panel and hides the one shown before.
        PanelControy.nInstace.DayBtnClick();
        Assert.True(Shown("MRYLPanel"));
        Assert.False(Shown("CGPanel"));
        PanelControy.nInstace.GYBtnClick();
        Assert.True(Shown("GYPanel"));
        Assert.False(Shown("MRYLPanel"));
        PanelControy.nInstace.CGBtnClick();
        Assert.True(Shown("CGPanel"));
        Assert.False(Shown("GYPanel"));
        PanelControy.nInstace.ShowTSPanel("提示");
        Assert.Equal("提示", Text("TSPanel/ShowText"));
        Find<ClosePanel>("TSPanel").CloseBtn();
        Assert.False(Shown("TSPanel"));
        ShowTextControy.nInstace.ShowYYError("错误");
        Assert.Equal("错误", Text("CGPanel/ShowTPanel/ErrorText"));
    }

    [Fact]
    public void LevelTestShowsTheTypedPassage()
    {
        Start();
        // Typing 4 and running the level test shows nBody[3].
        LevelContoly.nInstace.nInput.text = "4";
        LevelContoly.nInstace.GKCS();
        Assert.Equal(ReadTxt.nInstace.nBody[3], Text("CGPanel/ShowTPanel/ShowText"));
        // Testing with an empty reading marks the first passage character red.
        ShowTextControy.nInstace.Test(string.Empty);
        Assert.StartsWith("<color='red'>一</color>", Text(SpeekText));
    }

    [Fact]
    public void AdsShowWhenLoadedAndLoadAgain()
    {
        Start();
        Engine.Run(1.1f);
        CallAdmob ads = CallAdmob.Instance;
        // A rewarded video is ready after 1.1 s, showing it uses it up so a second show fails, and
        // it reloads 1.1 s later.
        Assert.True(ads.isRewardedVideoReady());
        Assert.True(ads.showRewardedVideo());
        Assert.False(ads.showRewardedVideo());
        Engine.Run(1.1f);
        Assert.True(ads.showRewardedVideo());
        ads.showBannerRelative(320, 50, AdPosition.BOTTOM_CENTER);
        Assert.Contains("onAdmobBannerEvent---onAdLoaded   defaultBanner", log.ToString());
        ads.showNativeBannerRelative(320, 80, AdPosition.TOP_CENTER);
        Assert.Contains("onAdmobNativeBannerEvent---onAdLoaded   defaultNativeBanner", log.ToString());
    }

    [Fact]
    public void MicrophonePermissionAsksTheActivity()
    {
        Start();
        Assert.Equal(1, CallUnity.GetMKF());
        // The permission flag is static, so it is restored in finally to keep later tests seeing
        // permission granted.
        AndroidJavaObject.recordPermission = false;
        try
        {
            Assert.Equal(0, CallUnity.GetMKF());
        }
        finally
        {
            AndroidJavaObject.recordPermission = true;
        }
    }

    [Fact]
    public void TweenDemosMove()
    {
        Start();
        Transform demo = scene.transform.Find("Demo");
        // Checks the tween demos at their 1-second and 2-second positions.
        Engine.Run(1);
        Assert.Equal(-2f, demo.Find("CubeA").position.x, 0.1f);
        Assert.Equal(2f, demo.Find("CubeB").position.y, 0.1f);
        Assert.Equal(2f, demo.Find("Target").position.x, 0.1f);
        Assert.Equal(2f, demo.Find("Target").position.y, 0.1f);
        Engine.Run(1);
        Assert.Equal(0f, demo.Find("CubeA").position.x, 0.1f);
        Assert.Equal(0f, demo.Find("CubeB").position.y, 0.1f);
        Assert.Equal(4f, demo.Find("Target").position.x, 0.1f);
        Assert.Equal(0.2f, demo.Find("Target").localScale.y, 0.1f);
    }

    [Theory]
    [InlineData("啊", "a")]
    [InlineData("座", "zuo")]
    [InlineData("在再", "zaizai")]
    [InlineData("A，", "A，")]
    public void PinYinCoversLevelOneFromEndToEnd(string s, string pinyin)
    {
        // Gives toneless lowercase pinyin, joins several characters without spaces, and passes
        // non-Chinese characters through unchanged.
        Assert.Equal(pinyin, PinYinConverter.Get(s));
    }
}

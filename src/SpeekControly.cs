/*
 * Handles the press-and-hold record button and the playback buttons, reached through the static
 * nInstace. ClickDown shows the recording panel, stamps the time and calls BDYYControly.StarYY;
 * ClickUp, only while that panel is open, stores the held time, calls StopYY and hides the panel.
 * The playback buttons disable themselves for three seconds, and Restart clears the comparison
 * state in ShowTextControy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpeekControly : MonoBehaviour
{
    public static SpeekControly nInstace;

    /// <summary>
    /// Stamped by ClickDown and read by ClickUp to time the hold.
    /// </summary>
    DateTime currentTime;

    private float nLYTime; // 录音时间

    /// <summary>
    /// Set true by ClickDown and not cleared anywhere in this class.
    /// </summary>
    public bool isYUQX = false; // 只语音权限


    private void Awake()
    {
        nInstace = this;
    }

    public float GetClickTime()
    {
        return nLYTime;
    }

    public void ClickDown()
    {
        isYUQX = true;
        PanelControy.nInstace.ShowLYPanel(true);
        currentTime = System.DateTime.Now; 
        Debug.LogError("~~~~~~~~~~ClickDown");
        BDYYControly.nInstace.StarYY();
    }
    public void ClickUp()
    {
        // A release with no open panel, such as one without a matching ClickDown, does nothing.
        if(PanelControy.nInstace.LYPanel.activeSelf == false)
        {
            return;
        }
        // Duration() keeps the difference positive should the clock go back.
        TimeSpan ts = (System.DateTime.Now - currentTime).Duration();
        // Whole seconds only, hours dropped: a hold of 1 min 5.8 s stores 65.
        nLYTime = ts.Seconds + ts.Minutes * 60;
        BDYYControly.nInstace.StopYY();
        PanelControy.nInstace.ShowLYPanel(false);
    }


    /// <summary>
    /// The passage text stays; only the speech comparison state and error list reset.
    /// </summary>
    public void Restart()
    {
        ShowTextControy.nInstace.InitData();
        GameControy.nInstace.showBtns(true);
    }

    public void Logon()
    {
        BDYYControly.nInstace.Login();
    }

    #region 播放录音



    public void PlayYY()
    {
        transform.parent.Find("PlaySpeekBtn").GetComponent<Button>().interactable = false;
        // Invoke finds PlayYYInit by name, so the string must match the method; the button comes
        // back after 3 seconds.
        Invoke("PlayYYInit", 3f);
        BDYYControly.nInstace.PlaySelfYY();
    }

    void PlayYYInit()
    {
        transform.parent.Find("PlaySpeekBtn").GetComponent<Button>().interactable = true;
    }

    public void StudySpeek()
    {

        transform.parent.Find("StudySpeekBtn").GetComponent<Button>().interactable = false;
        Invoke("StudyBtnInit", 3f);

        // The text sent is the passage currently shown by ShowTextControy.
        BDYYControly.nInstace.PlayYY_Txt(ShowTextControy.nInstace.ShowText.GetComponent<Text>().text);
    }

    void StudyBtnInit()
    {
        transform.parent.Find("StudySpeekBtn").GetComponent<Button>().interactable = true;
    }

    #endregion


}

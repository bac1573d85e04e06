/*
 * Switches between the app's panels through a static instance set in Awake, with each tab handler
 * activating one of five main panels and hiding the others. Start opens the level tab and begins
 * counting total running seconds in PlayerPrefs. The recording panel runs a countdown that ends
 * speech capture, and Update watches the loading panel so that a timeout closes it and shows a
 * hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelControy : MonoBehaviour {

    public static PanelControy nInstace;

    //加载面板.
    public GameObject LoadPanel;

    //提示面板.
    public GameObject TSPanel;

    //每日学力面板.
    public GameObject MRYLPanel;

    //学力面板.
    public GameObject LBPanel;

    //通关面板.
    public GameObject CGPanel;

    //数据面板.
    public GameObject SJPanel;

    //关于面板.
    public GameObject GYPanel;

    //录音界面.
    public GameObject LYPanel;

    //加载时间.
    float loadShowTime = 0;

    //加载一次的时间.
    float loadTime = 10;

    //录音时长.
    int lyTimer = 15;

    public void ShowTSPanel(string showTxt) {

        // The hint text sits on a child named ShowText and is set before the panel appears.
        TSPanel.transform.Find("ShowText").GetComponent<Text>().text = showTxt;

        TSPanel.SetActive(true);
    }


    void Awake() {
        nInstace = this;
    }

	// Use this for initialization
	void Start () {
        //显示通关面板.

        CGBtnClick();

        // After a one-second delay this adds one to allTimer every second.
        InvokeRepeating("GameAllTimer", 1, 1);
    }

    void GameAllTimer() {
        int nt = PlayerPrefs.GetInt("allTimer");
        PlayerPrefs.SetInt("allTimer", nt+1);
        PlayerPrefs.Save();
    }

    public void ShowLYPanel(bool isShow)
    {
        LYPanel.SetActive(isShow);
        if (isShow)
        {
            // The countdown is kept only in the Timeer label, reset to lyTimer and then ticked
            // every 0.9 seconds.
            LYPanel.transform.Find("Timeer").GetComponent<Text>().text = lyTimer +string.Empty;
            InvokeRepeating("LYTimer", 1,0.9f);
        }
        else {
            CancelInvoke("LYTimer");
        }
    }

    void LYTimer() {
        int nT = int.Parse(LYPanel.transform.Find("Timeer").GetComponent<Text>().text);
        // From 15 the label reaches 0 after fifteen ticks; the next tick stops recording, and
        // hiding the panel cancels this repeat.
        if (nT < 1)
        {
            SpeekControly.nInstace.ClickUp();
            ShowLYPanel(false);
        }
        else { LYPanel.transform.Find("Timeer").GetComponent<Text>().text = (nT - 1)+string.Empty; }
    }

    //显示加载页面.
    public void ShowLoadPanel(bool isShow) {
        if (isShow)
        {
            // The timeout is measured from this opening.
            loadShowTime = 0;
            Debug.LogError(gameObject.name);
            LoadPanel.gameObject.SetActive(isShow);
        }
        else {
            LoadPanel.gameObject.SetActive(isShow);
        }
    }

    //每日练习界面.
    public void DayBtnClick() {
        MRYLPanel.SetActive(true);
        LBPanel.SetActive(false);
        CGPanel.SetActive(false);
        SJPanel.SetActive(false);
        GYPanel.SetActive(false);
        
    }

    //排行榜界面.
    public void LBBtnClick(){
        MRYLPanel.SetActive(false);
        LBPanel.SetActive(true);
        CGPanel.SetActive(false);
        SJPanel.SetActive(false);
        GYPanel.SetActive(false);

        //学力榜.
        LBControy.nInstace.Init();
    }

    //闯关界面.
    public void CGBtnClick() {
        MRYLPanel.SetActive(false);
        LBPanel.SetActive(false);
        CGPanel.SetActive(true);

        //获取通关信息.
        int nMaxLeve = PlayerPrefs.GetInt("MaxLeve");
        // A missing key reads as 0, so level 1 is stored as reached.
        if (nMaxLeve < 1) {
            nMaxLeve = 1;
            PlayerPrefs.SetInt("MaxLeve" , nMaxLeve);
            PlayerPrefs.Save();
        }
        GameControy.nInstace.InitDataCG(nMaxLeve);

        SJPanel.SetActive(false);
        GYPanel.SetActive(false);
    }

    //关于界面.
    public void GYBtnClick() {
        MRYLPanel.SetActive(false);
        LBPanel.SetActive(false);
        CGPanel.SetActive(false);
        SJPanel.SetActive(false);
        GYPanel.SetActive(true);
    }

    public void DataBtnClick() {
        MRYLPanel.SetActive(false);
        LBPanel.SetActive(false);
        CGPanel.SetActive(false);
        SJPanel.SetActive(true);
        SJControy.nInstace.InitData();
        GYPanel.SetActive(false);
    }

    //学力详情.
    public void LBXQ(int ID) {
        LBPanel.SetActive(false);
        CGPanel.SetActive(true);

        GameControy.nInstace.InitDataLB(ID);
    }

    #region 加载时间.

    void Update() {

        if (LoadPanel.gameObject.activeSelf) {
            loadShowTime += Time.deltaTime;
            // After more than 10 seconds the hint names no microphone permission, fewer than one
            // press, or else a network timeout.
            if (loadShowTime> loadTime) {
                if (!SpeekControly.nInstace.isYUQX)
                {
                    PanelControy.nInstace.ShowTSPanel("没有授权麦克风权限，无法录音!");
                }
                else if (SpeekControly.nInstace.GetClickTime() < 1)
                {
                    PanelControy.nInstace.ShowTSPanel("未识别到语音，请长按麦克风键朗读。");
                }
                else
                {
                    PanelControy.nInstace.ShowTSPanel("网络连接超时，请检查网络,或重新识别！");
                }

                ShowLoadPanel(false);
            }

        }
    }

    #endregion
}

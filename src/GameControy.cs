/*
 * Runs one round of the text exercise in either level mode (isCGType true, entered through
 * InitDataCG) or list mode (InitDataLB). Both reset the panels through InitPanel and load a body
 * text from ReadTxt into the shared display. ShowGameOver then scores the finished round, and in
 * level mode it stores progress in PlayerPrefs under MaxLeve and per-level XX keys. GGClick moves
 * from the pass panel to the next level.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GameControy : MonoBehaviour
{
    public static GameControy nInstace;

    private bool isCGType = false;

    private GameObject nPanelCG;

    private GameObject nPanelLB;

    private Transform PassLeve;

    private GameObject BtnsPanel;

    private GameObject gameOverPanel;

    private GameObject LBPanel;

    /// <summary>
    /// Current level number, 1-based; set by InitDataCG and used in the PlayerPrefs keys.
    /// </summary>
    private int dicLeve = 1;

    void Awake()
    {
        nInstace = this;
        nPanelCG = this.transform.Find("ShowTPanel/PanelCG").gameObject;
        nPanelLB = this.transform.Find("ShowTPanel/PanelLB").gameObject;
        PassLeve = this.transform.Find("PassLevePanel");
        BtnsPanel = this.transform.Find("BtnsPanel").gameObject;
        gameOverPanel = this.transform.Find("GameOverPanel").gameObject;
        LBPanel = this.transform.Find("LBPanel").gameObject;
    }


    public void GGClick()
    {
        PassLeve.gameObject.SetActive(false);

        // Past level 5, advancing shows an interstitial ad first.
        if (dicLeve > 5)
        {
            CallAdmob.Instance.showInterstitial();
        }

        int getMaxLeve = PlayerPrefs.GetInt("MaxLeve");

        // Raises the stored maximum by one when the next level is above it; e.g. dicLeve 4 with
        // MaxLeve 4 stores 5.
        if (dicLeve+1 > getMaxLeve)
        {
            PlayerPrefs.SetInt("MaxLeve", getMaxLeve+1);
            PlayerPrefs.Save();
        }

        InitDataCG(dicLeve + 1);
    }

    public void showBtns(bool isShow)
    {
        BtnsPanel.SetActive(isShow);
        if (isShow)
        {
            gameOverPanel.SetActive(false);
            LBPanel.SetActive(false);
        }
    }

    public void ShowGameOver(List<string> errTxt)
    {
        Transform XX_Star = PassLeve.Find("XX");
        // Stars come from the error list: 0 errors give 3, 1 gives 2, 2 gives 1, and 3 or more
        // give 0, which in level mode shows the game-over panel.
        int getXQ = 0;
        if (errTxt.Count == 0)
        {
            getXQ = 3;
        }
        else if(errTxt.Count == 1)
        {
            getXQ = 2;
        }
        else if (errTxt.Count <= 2)
        {
            getXQ = 1;
        }

        showBtns(false);

        if (isCGType == false)
        {
            LBPanel.SetActive(true);
            // List mode scores from ShowTextControy's own error list rather than from errTxt.
            int errNum = ShowTextControy.nInstace.GetErrTxt().Count;
            if (errNum == 0)
            {
                LBPanel.transform.Find("OverText").GetComponent<Text>().text = "全部正确，您真是太厉害了！";
            }
            else
            {
                // The error rate is a percentage of the saved display text's count; e.g. 3 errors
                // out of 60 gives 5, shown rounded as 5%.
                float errRate = (float)errNum / ShowTextControy.nInstace.GetSaveShowTxt().Count * 100;
                Debug.LogError(errNum + "~~~" + ShowTextControy.nInstace.GetSaveShowTxt().Count + "~~~~~" + errRate);
                LBPanel.transform.Find("OverText").GetComponent<Text>().text = "错误字数：" + errNum + "; 错误率：" + Mathf.Round(errRate) + "%";
            }
        }
        else if (getXQ > 0)
        {
            PassLeve.gameObject.SetActive(true);
            for (int i = 0; i < XX_Star.childCount; i++)
            {
                // The first getXQ children of XX are shown and the rest hidden, so the star row
                // matches the score.
                if (i < getXQ)
                {
                    XX_Star.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    XX_Star.GetChild(i).gameObject.SetActive(false);
                }
            }

            int getMaxLeve = PlayerPrefs.GetInt("MaxLeve");
            if (dicLeve >= getMaxLeve)
            {
                // A missing MaxLeve key reads as 0, which is treated as level 1 and becomes 2;
                // otherwise the maximum grows by one.
                if (getMaxLeve< 1)
                    getMaxLeve = 2;
                else
                    getMaxLeve += 1;
                PlayerPrefs.SetInt("MaxLeve", getMaxLeve);
                PlayerPrefs.Save();
            }

            int getCuLeve = PlayerPrefs.GetInt("XX" + dicLeve);
            // Only a better star count overwrites the level's stored best.
            if (getCuLeve < getXQ)
            {
                PlayerPrefs.SetInt("XX" + dicLeve, getXQ);
                PlayerPrefs.Save();
            }


            //动画
            XX_Star.localScale = new Vector3(1.5f, 1.5f,1);
            // The stars start at 1.5 scale and shrink to 1 over 0.2 seconds.
            Tweener relTween = XX_Star.DOScale(1, 0.2f);  
            relTween.SetEase(Ease.Linear);   //缓动函数
            relTween.onComplete =() => {  //绑定函数
            Debug.Log("完成动画");
            };
        }
        else
        {
            gameOverPanel.SetActive(true);
        }
    }

    public void InitPanel()
    {
        showBtns(true);
        gameOverPanel.SetActive(false);
        LBPanel.SetActive(false);
        PanelControy.nInstace.ShowLYPanel(false);

        this.transform.Find("ShowTPanel/dicTime").GetComponent<Text>().text = GetDay.GetDicDay();

        ShowTextControy.nInstace.InitData();
    }

    public void InitDataCG(int nLevel)
    {
        isCGType = true;
        InitPanel();
        this.transform.Find("ShowTPanel/PanelCG/LeveText").GetComponent<Text>().text = "第 " + nLevel + " 关";
        dicLeve = nLevel;
        nPanelCG.gameObject.SetActive(true);
        nPanelLB.gameObject.SetActive(false);

        // nGG maps a 1-based level to a 1-based body number; e.g. level 1 reads nGG[0], and a
        // value of 7 there shows nBody[6].
        int nGGTxt = ReadTxt.nInstace.nGG[nLevel - 1];
        ShowTextControy.nInstace.ShowText.text = ReadTxt.nInstace.nBody[nGGTxt - 1];

    }

    public void InitDataLB(int nID)
    {
        InitPanel();
        isCGType = false;
        nPanelCG.gameObject.SetActive(false);
        nPanelLB.gameObject.SetActive(true);

        // Here nID indexes nBody directly, unlike the 1-based numbers used in level mode.
        ShowTextControy.nInstace.ShowText.text = ReadTxt.nInstace.nBody[nID];
    }

}

/*
 * Fills a statistics panel from PlayerPrefs each time InitData is called, finding its Text
 * children by path under this transform. It shows the day string from GetDay, the highest level
 * reached, the stars summed over levels, and the stored allTimer value formatted by
 * TImeConversion.
 */
using UnityEngine;
using UnityEngine.UI;

public class SJControy : MonoBehaviour
{
    public static SJControy nInstace;
    private void Awake()
    {
        nInstace = this;
    }

    #region 数据管理

    public void InitData()
    {
        transform.Find("dicTime").GetComponent<Text>().text = GetDay.GetDicDay();

        // An unset key reads as 0, so a new player is shown level 1.
        int jinduLeve = PlayerPrefs.GetInt("MaxLeve");


        if(jinduLeve < 1)
        {
            jinduLeve = 1;
        }

        transform.Find("GoLevel/Text").GetComponent<Text>().text = jinduLeve + " 关";


        int stars = 0;
        // The loop reads the raw key, not the clamped value: MaxLeve 3 sums XX1 + XX2 + XX3, and 0
        // sums nothing.
        for (int i = 1; i < PlayerPrefs.GetInt("MaxLeve")+1; i++)
        {
           stars = stars+ PlayerPrefs.GetInt("XX" + i);
        }

        transform.Find("MaxLevel/Text").GetComponent<Text>().text = stars + " 星";

        int allTimer = PlayerPrefs.GetInt("allTimer");
        transform.Find("MaxScor/Text").GetComponent<Text>().text = TImeConversion(allTimer);
        transform.Find("MinLeve/Text").GetComponent<Text>().text = GetDay.GetDicDay();
        transform.Find("MinScor/Text").GetComponent<Text>().text = GetDay.GetDicDay();
    }


    /// <summary>
    /// Only values above 60 split into minutes: 125 gives "2 分钟5 秒", 120 gives "2 分钟", and 60
    /// itself gives "60秒".
    /// </summary>
    public string TImeConversion(int nTime)
    {
        if (nTime > 60)
        {
            int minutes = nTime / 60;
            int seconds = nTime % 60;
            if(seconds == 0)
            {
                return minutes + " 分钟" ;
            }
            return minutes +" 分钟"+ seconds + " 秒";
        }
        else
        {
            return nTime + "秒";
        }
    }
    #endregion



}

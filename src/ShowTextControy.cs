/*
 * Scores spoken text against the passage shown in ShowText, one character position at a time, and
 * reports the end of a round to GameControy. ShowSpeekTxt hands each recognized string to
 * SpeedTxtAI, which grows saveSpeekTxt from the passage: matching characters, or ones
 * PinYinConverter reads alike, are copied from the passage, others are wrapped in red color tags
 * and added to errTxt, and punctuation is copied in by JudNetTxtCompare. saveShowPTxt, the cursor
 * saveTNumber, saveSpeekTxt and errTxt persist across calls until InitData resets them, which must
 * happen whenever the passage changes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShowTextControy : MonoBehaviour
{
    public static ShowTextControy nInstace;
    public Text ShowText;
    public Text SpeekText;
    public Text zsSpeekText;
    public Text ErrorText;
    /// <summary>
    /// Passage characters, punctuation included, captured on the first SpeedTxtAI call after a
    /// reset.
    /// </summary>
    private char[] saveShowPTxt;
    /// <summary>
    /// Cursor: index of the last passage character written to saveSpeekTxt; 0 after InitData, which
    /// makes SpeedTxtAI recompute it.
    /// </summary>
    private int saveTNumber;
    private string saveSpeekTxt = string.Empty;
    private List<string> saveShowTxt = new List<string>();
    /// <summary>
    /// One single-character entry per mismatch, so the red markup in saveSpeekTxt is 21 characters
    /// times its count.
    /// </summary>
    private List<string> errTxt = new List<string>();

    private void Awake()
    {
        nInstace = this;
    }


    #region 数据管理

    public void InitData()
    {
        saveSpeekTxt = string.Empty;
        saveShowTxt = new List<string>();
        saveShowPTxt = null;
        saveTNumber = 0;
        SpeekText.text = string.Empty;
        errTxt = new List<string>();
    }

    /// <summary>
    /// Returns the live list; InitData replaces rather than clears it, so a list taken earlier
    /// keeps its contents.
    /// </summary>
    public List<string> GetSaveShowTxt()
    {
        return saveShowTxt;
    }

    public List<string> GetErrTxt()
    {
        return errTxt;
    }

    #endregion


    #region 显示文本

    /// <summary>
    /// nLeve is 1-based: level 1 shows nBody[0].
    /// </summary>
    public void ShowTextYB(int nLeve)
    {
        string body = ReadTxt.nInstace.nBody[nLeve - 1];
        ShowText.GetComponent<Text>().text = body;      
    }


    /// <summary>
    /// The argument is ignored; a fixed sentence is fed through ShowSpeekTxt.
    /// </summary>
    public void Test(string txt)
    {
        ShowSpeekTxt("一二三四五，上山打老虎。老虎没打着，打了小松鼠 松鼠有几只？一二三四五。 ");
    }


    public void JudGameOver()
    {
        // Subtracting the markup leaves the passage positions covered: passage "一二。" read as "一二"
        // gives "一二。", 3 of 3, and the round ends.
        int showLength =  SpeekText.text.Length-21* errTxt.Count;
        if(showLength < ShowText.text.Length)
        {
            return;
        }


        GameControy.nInstace.ShowGameOver(errTxt);
    }

    public void ShowSpeekTxt(string t)
    {
        SpeekText.text =  SpeedTxtAI(t);
        JudGameOver();
    }

    public void ShowYYError(string t) // yy
    {
        ErrorText.text = t;
    }
    #endregion

    #region 对话比较

    /// <summary>
    /// Copies punctuation that follows the cursor into saveSpeekTxt and advances past it, stopping
    /// at the next content character so the following increment lands on it.
    /// </summary>
    public void JudNetTxtCompare(int nextNumber)
    {
        int newNumber = saveTNumber + nextNumber;
        // Callers check that saveTNumber + 1 is in range before calling with 1.
        string m = saveShowPTxt[newNumber].ToString();

        if (compareText(m))
        { 
        }
        else
        {
            saveSpeekTxt = saveSpeekTxt + m;
            saveTNumber++;

            if (saveTNumber+1 < saveShowPTxt.Length)
            {
                JudNetTxtCompare(1);
            }
        }      
    }

    public string SpeedTxtAI(string t)  // 查找语音文本
    {
        string addString = string.Empty;
        // The passage is captured only while the stripped list is empty, as it is on the first
        // call after InitData.
        if (saveShowTxt.Count < 1)
        {
            saveShowPTxt = ShowText.text.ToCharArray();
            saveShowTxt = RemoveSymbol(saveShowPTxt);
        }

        // After one written character the cursor is also 0, and the formula gives 1 - 0 - 1 = 0
        // again (22 - 21 - 1 if it was wrong), so the position holds.
        if (saveTNumber == 0)
        {
            // At a fresh start saveSpeekTxt is empty, which gives -1, so the first increment lands
            // on passage index 0. The 21 markup characters of each wrong one are not passage
            // positions. Punctuation that opens the passage is skipped.
            saveTNumber = saveSpeekTxt.ToCharArray().Length - 21 * errTxt.Count - 1;
            if (saveTNumber + 1 < saveShowPTxt.Length)
            {
                JudNetTxtCompare(1);
            }
        }

        // Spoken punctuation is dropped; each remaining character takes the next passage position.
        List<string> showSpeekText = RemoveSymbol(t.ToCharArray());
        for (int i = 0; i < showSpeekText.Count; i++)
        {
            saveTNumber++;  

            if (saveTNumber < saveShowPTxt.Length)
            {
                string a = saveShowPTxt[saveTNumber].ToString(); // 正确的文字哦
                bool isError = false; // ture错误，false正确
                if (a == showSpeekText[i])
                {
                    isError = false;
                }
                else
                {
                    // A homophone per PinYinConverter counts as correct, and the passage
                    // character, not the spoken one, is written.
                    if (PinYinConverter.Get(showSpeekText[i]) == PinYinConverter.Get(a))
                    {
                        isError = false;
                    }
                    else
                    {
                        isError = true;
                    }
                }

                if (isError)
                {
                    // Thirteen characters of opening tag plus eight of closing tag make the 21
                    // subtracted elsewhere.
                    saveSpeekTxt = saveSpeekTxt + "<color='red'>" + showSpeekText[i] + "</color>";
                    errTxt.Add(showSpeekText[i]);
                }
                else
                {
                    saveSpeekTxt = saveSpeekTxt + a;
                }

                // With passage "一二，三" and speech "一二三", this step copies the comma after 二, giving
                // "一二，三".
                if (saveTNumber+1<saveShowPTxt.Length)
                {
                    JudNetTxtCompare(1);
                }
            }
            else
            {
                // Speech beyond the passage end is discarded and the text so far is returned.
                Debug.LogError("玩家已经说完语音了，进入结算");
                return saveSpeekTxt;
            }
        }
        return saveSpeekTxt;
    }

    #endregion

    #region 符号相关

    /// <summary>
    /// Returns false for the listed punctuation and whitespace and true for anything else, so true
    /// marks a character to be read.
    /// </summary>
    public bool compareText(string s)
    {
        if (s == "，" || s == "？" || s == "！" || s == "。" || s == "," || s == "?" || s == "!" || s == "." || s == "\n" || s == "\r"
            || s == " " || s == "　" || s == ";" || s == "；" || s == "\"" || s == "、" || s == "”" || s == "“")
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Keeps only characters compareText accepts, each as its own one-character string.
    /// </summary>
    public List<string> RemoveSymbol(char[] a)
    {
        List<string> z = new List<string>();
        for (int i = 0; i < a.Length; i++)
        {
            string t = a[i].ToString();
            if (compareText(t))
            {
                z.Add(t);
            }
        }
        return z;
    }
        

    #endregion
}

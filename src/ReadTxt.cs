/*
 * Loads the game's text and number data from Resources when the object wakes and keeps it in
 * public lists reached through the static nInstace. Numbered Title/Body pairs fill nTitle and
 * nBody in order, and two files named by ConfigData.fileName are split into integers for nLB and
 * nGG.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadTxt : MonoBehaviour
{
    public static ReadTxt nInstace;

    /// <summary>
    /// nTitle[i] and nBody[i] come from the pair numbered i + 1; ShowTextYB reads nBody with a
    /// 1-based level.
    /// </summary>
    public List<string> nTitle = new List<string>();

    public List<string> nBody = new List<string>();

    public List<int> nGG = new List<int>();

    public List<int> nLB = new List<int>();


    private string ExcelPathName = "/Data.xlsx";//Excel文件名


    void Awake()
    {
        nInstace = this;
        // Scanning starts at pair 1, and LoadAllTxt recurses once per pair found.
        LoadAllTxt(1);
        LoadData();
    }


    public void LoadAllTxt(int nIndex)
    {

        TextAsset title = Resources.Load("All/Title"+ nIndex) as TextAsset;
        TextAsset body = Resources.Load("All/Body" + nIndex) as TextAsset;


        // Both halves must exist: with Title1-3 and Body1-3 present, the lists get three entries
        // and the log names index 4.
        if (title != null && body !=null)
        {
          nTitle.Add(title.text);
          nBody.Add(body.text);
          LoadAllTxt(nIndex + 1);
        }else
        {       
          Debug.LogError("~文本到 " + nIndex + " 就没有了");
        }
    }


    /// <summary>
    /// The lists are appended to, not cleared, so a second call duplicates the numbers.
    /// </summary>
    public void LoadData()
    {
        // The file must exist: a missing asset makes the cast yield null and reading .text throws.
        TextAsset LB = Resources.Load("LB/"+ConfigData.fileName) as TextAsset;
        string fileTextLB = LB.text;
        // Each piece, including an empty one after a trailing separator, must parse as an integer
        // or int.Parse throws a FormatException.
        string[] dataLB = fileTextLB.Split(ConfigData.fhPJ);
        for (int i = 0; i < dataLB.Length; i++)
        {
            nLB.Add(int.Parse(dataLB[i]));
        }

        TextAsset GG = Resources.Load("CG/"+ConfigData.fileName) as TextAsset;
        string fileText = GG.text;
        string[] dataGG = fileText.Split(ConfigData.fhPJ);

        for (int i = 0; i < dataGG.Length; i++)
        {
            nGG.Add(int.Parse(dataGG[i]));
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

public class LBControy : MonoBehaviour
{
    public static LBControy nInstace;

    private Transform ListPanel;
    
    private InputField pageInput;

    private Text YMNumber;

    private int nLBCount;

    private int nPageCount = 5;

    private int dicPage = 1;

    void Awake()
    {
        nInstace = this;
        ListPanel = this.transform.Find("ListPanel");
        pageInput = this.transform.Find("InputField").GetComponent<InputField>();
        YMNumber = this.transform.Find("YMNumber").GetComponent<Text>();
    }

    void Start()
    {
        nLBCount = ReadTxt.nInstace.nLB.Count;
        showLB(dicPage);
        // Integer division happens before the cast, so Ceil does nothing. Example: 12 items give 2
        // pages, not 3.
        YMNumber.text = " / "+ Mathf.Ceil((float)(nLBCount / nPageCount));
    }

    public void Init()
    {
        this.transform.Find("TopPanel/dicTime").GetComponent<Text>().text = GetDay.GetDicDay();
    }

    public void UPPage()
    {
        // Page 1 is the lower bound, so the previous-page button does nothing there.
        if (dicPage == 1)
            return;
        showLB(dicPage - 1);
    }
   
    public void NextPage()
    {
        int dicN = dicPage + 1;
        if (dicN > Mathf.Ceil((float)(nLBCount / nPageCount)))
            return;
        showLB(dicN);
    }

    public void PageInput()
    {
        // int.Parse throws on empty or non-numeric input.
        showLB(int.Parse(pageInput.text));
    }

    public void XQClick(GameObject obj)
    {
        int id = int.Parse(obj.GetComponent<Text>().text);
        // The ID label holds a 1-based passage number, so it is converted to 0-based here.
        PanelControy.nInstace.LBXQ(id-1);

        CallAdmob.Instance.showInterstitial();
    }

    public void showLB(int nPage)
    {
        int dicIndex = nPageCount * (nPage - 1);
        // Page 0 and pages past the list are rejected before dicPage changes.
        if (nPage == 0 || dicIndex >= nLBCount)
            return;

        dicPage = nPage;
        pageInput.text = dicPage + "";
        for (int i = 0; i < ListPanel.childCount; i++)
        {
            Transform TPanel = ListPanel.GetChild(i);
            int dicNumber = dicIndex + i;
            // Every child slot reads one entry, so a last page with fewer than 5 items indexes
            // past the end of nLB.
            int txtNumber = ReadTxt.nInstace.nLB[dicNumber];
            TPanel.Find("Title").GetComponent<Text>().text = ReadTxt.nInstace.nTitle[txtNumber - 1];
            // Line breaks are stripped so the preview fits on a single row.
            TPanel.Find("Body").GetComponent<Text>().text = ReadTxt.nInstace.nBody[txtNumber - 1].Replace("\n", string.Empty);
            TPanel.Find("ID").GetComponent<Text>().text = txtNumber+"";
        }
    }
}

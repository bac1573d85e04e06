/*
 * Shows the list of texts five per page. Text numbers come from ReadTxt.nLB, and each ListPanel
 * child is filled with that text's title, single-line body and number. Paging goes through showLB,
 * which checks the page and records it in dicPage and the input field. XQClick opens a chosen item
 * by reading back the number stored in its ID text.
 */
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
        // Total pages, rounded up; e.g. 12 items give Ceil(2.4) = 3.
        YMNumber.text = " / "+ Mathf.Ceil((float)nLBCount / nPageCount);
    }

    public void Init()
    {
        this.transform.Find("TopPanel/dicTime").GetComponent<Text>().text = GetDay.GetDicDay();
    }

    public void UPPage()
    {
        if (dicPage == 1)
            return;
        showLB(dicPage - 1);
    }
   
    public void NextPage()
    {
        int dicN = dicPage + 1;
        if (dicN > Mathf.Ceil((float)nLBCount / nPageCount))
            return;
        showLB(dicN);
    }

    public void PageInput()
    {
        // Empty or non-numeric input shows no page.
        int nPage;
        if (int.TryParse(pageInput.text, out nPage))
            showLB(nPage);
    }

    public void XQClick(GameObject obj)
    {
        // The ID label holds the 1-based text number written by showLB, so one is subtracted
        // before passing it on.
        int id = int.Parse(obj.GetComponent<Text>().text);
        PanelControy.nInstace.LBXQ(id-1);

        CallAdmob.Instance.showInterstitial();
    }

    public void showLB(int nPage)
    {
        // First list index on the page; e.g. page 3 starts at 10, and with 12 items the slots show
        // 10 and 11 and hide the rest.
        int dicIndex = nPageCount * (nPage - 1);
        // Pages below 1 and pages past the list are rejected before dicPage changes.
        if (nPage < 1 || dicIndex >= nLBCount)
            return;

        dicPage = nPage;
        pageInput.text = dicPage + "";
        for (int i = 0; i < ListPanel.childCount; i++)
        {
            Transform TPanel = ListPanel.GetChild(i);
            int dicNumber = dicIndex + i;
            // A last page with fewer than 5 items hides the slots past the end of nLB.
            TPanel.gameObject.SetActive(dicNumber < nLBCount);
            if (dicNumber >= nLBCount)
                continue;
            // nLB values are 1-based text numbers, hence the minus one when indexing nTitle and
            // nBody.
            int txtNumber = ReadTxt.nInstace.nLB[dicNumber];
            TPanel.Find("Title").GetComponent<Text>().text = ReadTxt.nInstace.nTitle[txtNumber - 1];
            TPanel.Find("Body").GetComponent<Text>().text = ReadTxt.nInstace.nBody[txtNumber - 1].Replace("\n", string.Empty);
            TPanel.Find("ID").GetComponent<Text>().text = txtNumber+"";
        }
    }
}

using UnityEngine;

public class ClosePanel : MonoBehaviour
{

    /// <summary>
    /// Hides the panel rather than destroying it, so it can be shown again with its state intact.
    /// </summary>
    public void CloseBtn()
    {
        this.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

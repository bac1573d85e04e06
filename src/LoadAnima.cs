using UnityEngine;

//加载动画.
public class LoadAnima : MonoBehaviour {

    //加载的图片
    public Transform loadImg;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        loadImg.eulerAngles = new Vector3(0, 0, (loadImg.eulerAngles.z - 2f));
    }
}

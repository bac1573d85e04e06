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
        // Reads the rotation from this object's transform but writes it to loadImg. If loadImg is
        // not this transform, the angle never accumulates.
        loadImg.eulerAngles = new Vector3(0, 0, (transform.eulerAngles.z - 2f));
    }
}

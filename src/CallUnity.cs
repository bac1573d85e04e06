/*
 * Asks the running Android activity, reached through UnityPlayer.currentActivity, whether
 * recording is allowed, by calling its HasRecordPermission method and returning the int it gives.
 */
using UnityEngine;

public class CallUnity : MonoBehaviour
{
    public static CallUnity nInstance;

    void Awake()
    {
        nInstance = this;
    }

    /// <summary>
    /// 查询麦克风是否打开
    /// </summary>
    /// <returns></returns>
    public static int GetMKF()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");

        return jaObject.Call<int>("HasRecordPermission");
    }
}

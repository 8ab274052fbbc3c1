/*
 * At startup, sets up the cross-promotion Java classes on Android, loads saved player data,
 * initializes the ad, UMeng and rating managers (plus NativeManger when GameSetting.isGameCenter
 * is set), then loads the "Start" scene.
 */
using UnityEngine;

public class InitGame : MonoBehaviour
{

	void Awake ()
	{
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass LogEx = new AndroidJavaClass("com.veldalio.crosspromotion.LogEx");

            //调用运行在Android主线程的Runnable  
            activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                LogEx.CallStatic("setDebug", false);
                AndroidJavaClass CP = new AndroidJavaClass("com.veldalio.crosspromotion.ZYCrossPromotion");
                CP.CallStatic("setCurrentContext", activity);
                CP.CallStatic("setDefaultBannerAdId", ADManger.getAdmobBannerId);
                CP.CallStatic("init");
                CP.CallStatic("requestExitCP");
                CP.CallStatic("requestNewPopWindow");
            
            }));
        }
        PlayerDate.Load();//加载数据
        ADManger.inter.Init();
        UMengManger.inter.Init();
        RateManger.inter.Init();
        if (GameSetting.isGameCenter)
        {
            NativeManger.inter.Init();
        }
        // Called last so every manager singleton exists before the scene changes.
        Application.LoadLevel("Start");
    }
}

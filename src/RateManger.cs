/*
 * Asks the player to rate the game after repeated game overs. AddNumber counts games in a static
 * counter and, from the third on, opens a native rate dialog unless the stored Rated flag shows
 * the player already rated. The dialog's answer either stores that flag or resets the counter, so
 * the prompt comes back after three more games.
 */
using UnityEngine;

public class RateManger : MonoBehaviour
{

    static int number;

    static RateManger _inter;
    string iosAppID = "YOUR_IOS_APP_ID";
    string androidAppUrl = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME";
    /// <summary>
    /// Created on first use as a component on a new persistent GameObject, so no instance is needed
    /// in the scene.
    /// </summary>
    public static RateManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject obj = new GameObject();
                obj.AddComponent<RateManger>();
                DontDestroyOnLoad(obj);
                _inter = obj.GetComponent<RateManger>();
            }
            return _inter;
        }
    }

    /// <summary>
    /// Resets the counter and rebuilds androidAppUrl from the running activity's package name
    /// through the Android UnityPlayer class, so it needs the Android runtime.
    /// </summary>
    public void Init()
    {
        number = 0;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        androidAppUrl = "market://details?id="+ jo.Call<string>("getPackageName");
    }

    static bool rated = false;

    /// <summary>
    /// 增加次数
    /// </summary>
    public static void AddNumber()
    {
        number++;
        inter.ShowRateUI();
    }

    void OnLevelWasLoaded(){
		
	}
    void ShowRateUI()
    {
        // rated is static and only ever set to true, here, so once the flag has been read the
        // prompt stays off.
        string isRate = PlayerPrefs.GetString("Rated");
        if (isRate == "True")
        {
            rated = true;
        }
		// number > 2 means the third AddNumber since the last reset, and every one after it until
		// the dialog is answered.
		if(!rated && number > 2)
        {
            string message = "Like this game?";
            string content = "Please rate to support future updates!Thank you!";

            string yes = "Rate app";
            string later = "Later";
            string no = "No, thanks";

            SystemLanguage language = Application.systemLanguage;
			// The Chinese texts replace the English ones only when the system language reports
			// Chinese.
			if(language==SystemLanguage.Chinese)
			{
				message="喜欢这个游戏吗？";
				content="如果喜欢那就给我一个评价吧！您的评价是我更新的动力。谢谢！";
				
				yes="是的我很乐意评价";
				later="现在没空";
				no="残忍拒绝！";
				
			}
			
			MobileNativeRateUs script = new MobileNativeRateUs(message, content, yes, later, no);
			script.SetAppleId(iosAppID);
			script.SetAndroidAppUrl(androidAppUrl);
			
			script.addEventListener("complete", OnRatePopUpClose);
			script.Start();

		}
	}

	void Update()
	{
	}

	void OnRatePopUpClose (CEvent e) {
		// The handler unregisters itself first, so each dialog reports once.
		e.dispatcher.removeEventListener("complete", OnRatePopUpClose);
		
		// e.data is unboxed to int before the enum cast. Only RATED is stored; a later or declined
		// answer resets the counter and is not saved.
		MNDialogResult result = (MNDialogResult)(int)e.data;
		switch(result) {
		case MNDialogResult.RATED:
            PlayerPrefs.SetString("Rated", "True");
			Debug.Log ("Rate Option pickied");
			break;
		case MNDialogResult.REMIND:
			Debug.Log ("Remind Option pickied");
			number = 0;
			break;
		case MNDialogResult.DECLINED:
			Debug.Log ("Declined Option pickied");
			number = 0;
			break;
		}		
	}
	
}

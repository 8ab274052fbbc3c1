// Stand-in for the project's wrapper of the AdMob SDK, which cannot be had here: Init only says that ads started.
using UnityEngine;

public class ADManger : MonoBehaviour
{
    static ADManger _inter;
    public static ADManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject obj = new GameObject();
                obj.AddComponent<ADManger>();
                DontDestroyOnLoad(obj);
                _inter = obj.GetComponent<ADManger>();
            }
            return _inter;
        }
    }

    public static string getAdmobBannerId
    {
        get { return "YOUR_ADMOB_BANNER_ID"; }
    }

    public void Init()
    {
        Debug.Log("AdMob started, banner " + getAdmobBannerId);
    }
}

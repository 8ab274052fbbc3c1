// Stand-in for the project's wrapper of the UMeng analytics SDK, which cannot be had here: Init only says that it started.
using UnityEngine;

public class UMengManger : MonoBehaviour
{
    static UMengManger _inter;
    public static UMengManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject obj = new GameObject();
                obj.AddComponent<UMengManger>();
                DontDestroyOnLoad(obj);
                _inter = obj.GetComponent<UMengManger>();
            }
            return _inter;
        }
    }

    public void Init()
    {
        Debug.Log("UMeng analytics started");
    }
}

/*
 * A lazily created audio player shared by the whole game: the first read of inter builds a
 * nameless object that survives scene loads, and its Awake adds the one AudioSource that looping
 * music and one-shot sounds both use. Play loads each clip by name from the Audio resources
 * folder.
 */
using UnityEngine;

/// <summary>
/// 声音管理器
/// </summary>
public class AudionManger : MonoBehaviour
{
    static AudionManger _inter;
    public static AudionManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject obj = new GameObject();
                obj.AddComponent<AudionManger>();
                DontDestroyOnLoad(obj);
                _inter = obj.GetComponent<AudionManger>();
            }
            return _inter;
        }
    }

    AudioSource audioSource;

    void Awake()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 播放声音，isMusic为true时循环播放音乐
    /// </summary>
    public void Play(string name, bool isMusic = false)
    {
        // A name with no clip under Audio gives null here, and that null goes on to the
        // AudioSource.
        AudioClip clip = Resources.Load("Audio/" + name, typeof(AudioClip)) as AudioClip;
        if (isMusic)
        {
            audioSource.clip = clip;
            audioSource.loop = true;
            audioSource.Play();
        }
        else
        {
            // A one-shot sound plays over the looping music without replacing the source's clip.
            audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// 停止音乐
    /// </summary>
    public void StopMusice()
    {
        audioSource.Stop();
    }
}

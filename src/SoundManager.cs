using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the background music on bgSource and effects on clipSource; clips are found by name in
/// the clips the scene holds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    //背景音乐
    public AudioSource bgSource;
    //音效
    public AudioSource clipSource;
    public AudioClip[] clips;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A name with no clip is logged and gives null.
    /// </summary>
    AudioClip GetClip(string _name)
    {
        AudioClip clip = System.Array.Find(clips, c => c.name == _name);
        if (clip == null)
        {
            Debug.Log("没有找到音效 " + _name);
        }
        return clip;
    }

    public void PlayClip(string _name, float _delay = 0)
    {
        AudioClip clip = GetClip(_name);
        if (clip != null)
        {
            StartCoroutine(DelayPlayClip(clip, _delay));
        }
    }

    IEnumerator DelayPlayClip(AudioClip clip, float _delay)
    {
        if (_delay > 0)
        {
            yield return new WaitForSeconds(_delay);
        }
        clipSource.PlayOneShot(clip);
    }

    /// <summary>
    /// Loops the clip; the music already playing goes on.
    /// </summary>
    public void PlayBg(string _name)
    {
        AudioClip clip = GetClip(_name);
        if (clip == null || bgSource.clip == clip)
        {
            return;
        }
        bgSource.clip = clip;
        bgSource.loop = true;
        bgSource.Play();
    }

    //过关音乐结束后 恢复背景音乐
    public void PlayDampEnterBg()
    {
        bgSource.volume = 1;
    }
}

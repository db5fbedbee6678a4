/*
 * Plays one of three clips at this object's position, but only when the saved music setting is 0.
 * Playback is deferred one frame through a coroutine.
 */
using System.Collections;
using UnityEngine;

public class MusicPlayerControl : MonoBehaviour
{
    public AudioClip btnClickAudio;
    public AudioClip crowAudio;
    public AudioClip shitAudio;

    /// <summary>
    /// 按钮音效
    /// </summary>
    public void playBtnAudio()
    {
        // A stored 0 means sound is on. It is also the default when nothing has been saved, so
        // sound is on by default.
        if (SaveData.GetIns().isOpenMusic() == 0)
        {
            StartCoroutine(playAtdio(1));
        }
    }

    /// <summary>
    /// 鸡叫声
    /// </summary>
    public void playCrowAudio()
    {
        if (SaveData.GetIns().isOpenMusic() == 0)
        {
            StartCoroutine(playAtdio(2));
        }
    }

    /// <summary>
    /// 拉屎的
    /// </summary>
    public void playShitrAudio()
    {
        if (SaveData.GetIns().isOpenMusic() == 0)
        {
            StartCoroutine(playAtdio(3));
        }
    }

    /// <summary>
    /// type 1, 2 and 3 select btnClickAudio, crowAudio and shitAudio; any other value plays
    /// nothing.
    /// </summary>
    private IEnumerator playAtdio(int type)
    {
        yield return null;
        if (type == 1){
            AudioSource.PlayClipAtPoint(btnClickAudio, transform.position);
        }
        if (type == 2)
        {
            AudioSource.PlayClipAtPoint(crowAudio, transform.position);
        }
        if (type == 3)
        {
            AudioSource.PlayClipAtPoint(shitAudio, transform.position);
        }
    }
}

/*
 * Handles one dropping. A tap shows the cleaning effect and plays its clip, and CleanBianBianEnd
 * lowers the shared count, broadcasts the task, count and clean events, then destroys this object.
 */
using UnityEngine;

/// <summary>
/// 点击时生成的便便
/// </summary>
public class GameBianBianControl : BaseBehaviour {

    public GameObject CleanBianBianObj;
    Animator m_Animator;

    private void Awake()
    {
        m_Animator = transform.GetComponent<Animator>();
    }

    public void OnClickBianBian()
    {
        CleanBianBianObj.SetActive(true);
        if (m_Animator != null)
        {
            m_Animator.Play("CleanBianbianAnim");
        }
    }

    public void CleanBianBianEnd()
    {
        ToastUtil.Instance.ShowToast("鸡窝干净一些了");
        CleanBianBianObj.SetActive(false);
        GameDataControl.CreateInstance().CleanBianBian();
        EventCenter.Broadcast(MyEventType.TaskReport, "bianbian");
        // The count is read after CleanBianBian, so listeners get the lowered value.
        EventCenter.Broadcast(MyEventType.AddShit, GameDataControl.CreateInstance().GetBianBianNum);
        EventCenter.Broadcast(MyEventType.CleanShit);
        DestroyMyObj(transform);
    }
}

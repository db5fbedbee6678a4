/*
 * Exposes the most recently awakened instance statically and spawns pooled Toast prefabs under
 * ToastParent, carrying either free text or one of four fixed weight messages.
 */
using UnityEngine;

public class ToastUtil : BaseBehaviour
{
    public static ToastUtil Instance { get; private set; }
    public GameObject ToastParent;
    private void Awake()
    {
        Instance = this;
    }

    public void ShowToast(string desc)
    {
        Transform mToast = m_ObjectPool.Spawn(m_ObjectPool.prefabs["Toast"], ToastParent.transform);
        mToast.gameObject.GetComponent<Toast>().ShowToast(desc);
    }

    //小鸡吃饼干专用吐司提示文字
    public void ShowEatFeed(float weight)
    {
        Transform mToast = m_ObjectPool.Spawn(m_ObjectPool.prefabs["Toast"], ToastParent.transform);
        // Exact float equality: weight must equal the literal 0.3f, 0.4f or 0.5f. Any other value,
        // including near misses such as a computed 0.30000001, falls through to the 0.6 message.
        if (weight == 0.3f)
        {
            mToast.gameObject.GetComponent<Toast>().ShowToast("小鸡心情不佳 增加0.3斤");
        }
        else if (weight == 0.4f)
        {
            mToast.gameObject.GetComponent<Toast>().ShowToast("小鸡胃口一般 增加0.4斤");
        }
        else if (weight == 0.5f)
        {
            mToast.gameObject.GetComponent<Toast>().ShowToast("小鸡胃口不错 增加0.5斤");
        }
        else
        {
            mToast.gameObject.GetComponent<Toast>().ShowToast("小鸡胃口极佳 增加0.6斤");
        }
    }
}

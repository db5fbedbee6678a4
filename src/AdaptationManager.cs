using System;
using UnityEngine;

/// <summary>
/// 屏幕适配管理: one instance, made on first use and kept across scene loads. Raises
/// onScreenResize from Update when the screen size changes.
/// </summary>
public class AdaptationManager : MonoBehaviour
{
    private static AdaptationManager instance;

    public static AdaptationManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("AdaptationManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<AdaptationManager>();
            }
            return instance;
        }
    }

    //设计分辨率
    public float defaultWidth = 1080;
    public float defaultHeight = 1920;
    public float defaultRatio
    {
        get { return defaultWidth / defaultHeight; }
    }
    //实际比例 宽 / 高
    public float actualRatio;
    public bool wideMode = false;
    public event Action onScreenResize;

    private int lastWidth;
    private int lastHeight;

    // The last size stays unset here, so the first Update raises onScreenResize.
    private void Awake()
    {
        UpdateRatio();
    }

    private void Update()
    {
        if (Screen.width != lastWidth || Screen.height != lastHeight)
        {
            lastWidth = Screen.width;
            lastHeight = Screen.height;
            UpdateRatio();
            if (onScreenResize != null)
            {
                onScreenResize();
            }
        }
    }

    private void UpdateRatio()
    {
        actualRatio = (float)Screen.width / Screen.height;
    }
}

/*
 * Sizes an orthographic camera so that a design width of `width` world units fits the screen, and
 * recomputes the size whenever the manager reports a resize.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AdaptationCamera2D : AdaptationBase
{
    public float width = 10;
    public float height = 10;

    private Camera camera;

    private float cameraSize;
    public float getCameraSize => cameraSize;

    protected override void Awake()
    {
        base.Awake();
        camera = GetComponent<Camera>();
        // Runs once here so the size is already correct before the first resize event.
        OnScreenResize();
    }

    protected override void OnScreenResize()
    {
        if (!AdaptationManager.Instance.wideMode)
        {
            // 我的实际比例 < 设计比例 修改相机尺寸宽度
            // 按照长度等比缩放
            if (AdaptationManager.Instance.actualRatio < AdaptationManager.Instance.defaultRatio)
            {
                // Half-height is derived from the width and the ratio: width 10 and actualRatio 2
                // give 10 / 2 / 2 = 2.5.
                camera.orthographicSize = width / AdaptationManager.Instance.actualRatio / 2.0f;
                cameraSize = camera.orthographicSize;
            }
            else
            {
                // 否则比例错误 修改相机尺寸高度
                camera.orthographicSize = (width * (AdaptationManager.Instance.actualRatio / AdaptationManager.Instance.defaultRatio)) / AdaptationManager.Instance.actualRatio / 2.0f;
                cameraSize = camera.orthographicSize;
            }
        }
        else
        {
            // Wide mode uses the live height-to-width ratio of the screen rather than the
            // manager's actualRatio.
            float _screenRatio = (float)Screen.height / Screen.width;

            if (_screenRatio < AdaptationManager.Instance.defaultRatio)
            {
            camera.orthographicSize = width / 2.0f;
            cameraSize = camera.orthographicSize;
            }
            else
            {
            // Taller screens grow the size in proportion: ratio 2 against default 1.5 with width
            // 10 gives 10 × 1.333 / 2 ≈ 6.67.
            camera.orthographicSize = (width * (_screenRatio / AdaptationManager.Instance.defaultRatio)) / 2.0f;
            cameraSize = camera.orthographicSize;
            }
        }
    }
}

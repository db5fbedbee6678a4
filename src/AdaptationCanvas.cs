/*
 * Sets the CanvasScaler to scale with screen size against the manager's default resolution.
 * Outside wide mode it then switches between width and height matching whenever the actual ratio
 * crosses the design ratio.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CanvasScaler))]
public class AdaptationCanvas : AdaptationBase
{
    private CanvasScaler canvasScaler;
    
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    private void Init()
    {
        canvasScaler = GetComponent<CanvasScaler>();
        canvasScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        canvasScaler.referenceResolution = new Vector2(AdaptationManager.Instance.defaultWidth, AdaptationManager.Instance.defaultHeight);
        canvasScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
        // Starts fully width-matched. Awake does not call OnScreenResize, so this value holds
        // until the first resize event.
        canvasScaler.matchWidthOrHeight = 0;
    }

    protected override void OnScreenResize()
    {
        if (!AdaptationManager.Instance.wideMode)
        {
            // Above the design ratio the scaler matches height (1), otherwise width (0). In wide
            // mode the match value is left as it was.
            if (AdaptationManager.Instance.actualRatio > AdaptationManager.Instance.defaultRatio)
            {
                canvasScaler.matchWidthOrHeight = 1;
            }
            else
            {
                canvasScaler.matchWidthOrHeight = 0;
            }
        }
    }
}

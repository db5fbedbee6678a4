/*
 * Subscribes each derived component to the manager's resize event in Awake and removes it in
 * OnDestroy.
 */
using UnityEngine;

public abstract class AdaptationBase : MonoBehaviour
{
    /// <summary>
    /// Overrides must call base.Awake, or the component never receives resize calls.
    /// </summary>
    protected virtual void Awake()
    {
        AdaptationManager.Instance.onScreenResize += OnScreenResize;
    }

    protected virtual void OnDestroy()
    {
        AdaptationManager.Instance.onScreenResize -= OnScreenResize;
    }

    protected abstract void OnScreenResize();
}

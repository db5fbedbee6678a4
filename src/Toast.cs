/*
 * Shows a pooled toast at its parent's origin with the given text, then returns it to the pool
 * when a one-second scale tween to 1 finishes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Toast : BaseBehaviour
{
    public Text descTv;

    public void ShowToast(string desc)
    {
        transform.localPosition = Vector3.zero;
        descTv.text = desc;
        transform.DOScale(1.0f, 1.0f).OnComplete(ToastEnd);
    }

    void ToastEnd()
    {
        DestroyMyObj(transform);
    }
}

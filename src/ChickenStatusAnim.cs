/*
 * Lives on an effect object with an Animator. Each enable replays the clip named in
 * m_AnimationName. Each end method applies its result on ChickenControl, then deactivates the
 * object so that the next enable plays the clip again.
 */
using UnityEngine;

public class ChickenStatusAnim : MonoBehaviour
{

    public ChickenControl m_ChickenControl;
    public string m_AnimationName;
    Animator m_Animator;
    private void Awake()
    {
        m_Animator = transform.GetComponent<Animator>();

    }


    private void OnEnable()
    {
        if (m_Animator != null)
        {
            m_Animator.Play(m_AnimationName);
        }
    }
    public void ChickenEatFoodAnimEnd()
    {
        m_ChickenControl.ChickenEatFood();
        transform.gameObject.SetActive(false);
    }

    public void ChickenEatSuperFoodAnimEnd()
    {
        m_ChickenControl.ChickenEatSuperFood();
        transform.gameObject.SetActive(false);
    }

    public void ChickenCureAnimEnd()
    {
        m_ChickenControl.CleanShengbing();
        transform.gameObject.SetActive(false);
    }

    public void ChickenCleanBugEnd()
    {
        m_ChickenControl.CleanFanzao();
        transform.gameObject.SetActive(false);
    }


}

/*
 * Runs the game logic for one chicken, identified by m_ChickenId. ResetChicken seeds it from a
 * ChickenBean. Listeners added in OnEnable and removed in OnDisable route feed, super-food, reward
 * and refresh broadcasts, and each handler acts only when the id matches. Later changes write into
 * the bean and pass through checkStatus, which pushes the bean to GameDataControl and updates
 * ChickenAnim and ChickenData. Two coroutines roll every 60 seconds to turn the chicken to status
 * 2 or 3, and the tap handlers broadcast requests rather than change state themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChickenControl : BaseBehaviour
{
    /// <summary>
    /// Copies of the bean's id, weight and status, refreshed by ResetChicken and checkStatus.
    /// </summary>
    public int m_ChickenId;
    public double m_ChickenWeight;
    public int m_ChickenStatus;
    private ChickenAnim m_ChickenAnim;
    private ChickenData m_ChickenData;
    /// <summary>
    /// The shared bean. It is null until ResetChicken or RefreshChicken supplies it, and handlers
    /// that read it need it set.
    /// </summary>
    private ChickenBean m_ChickenBean;
    /// <summary>
    /// Enumerators are kept so that OnEnable can stop and restart the same loop instead of starting
    /// extra copies.
    /// </summary>
    IEnumerator shengbingIE = null;
    IEnumerator fanzaoIE = null;
    /// <summary>
    /// The current Android activity, fetched through the Unity player class in Awake.
    /// </summary>
    AndroidJavaObject mainActivity;
    public GameObject GuideHand;

    private void Awake()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        m_ChickenAnim = transform.GetComponent<ChickenAnim>();
        m_ChickenData = transform.GetComponent<ChickenData>();
        shengbingIE = CreatShengbing();
        fanzaoIE = CreatFanzao();
    }

    private void Start()
    {

        // The guide hand shows whenever the shared guide flag is set when the chicken starts.
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            GuideHand.SetActive(true);
        }
        else
        {
            GuideHand.SetActive(false);
        }
    }

    private void OnEnable()
    {

        Debug.Log("激活OnEnable");
        EventCenter.AddListener(MyEventType.GameChickenListRefresh ,RefreshChicken);
        EventCenter.AddListener<int>(MyEventType.GameChickenReward, ReawrdChicken);
        EventCenter.AddListener<string>(MyEventType.GameChickenEatFood, EatFoodChicken);
        EventCenter.AddListener<int>(MyEventType.GameChickenEatSuperFood, EatSuperFoodChicken);

        // Stopping before starting keeps a single running instance of each loop across disable and
        // enable.
        if (shengbingIE != null)
        {
            StopCoroutine(shengbingIE);
        }
        else
        {
            shengbingIE = CreatShengbing();
        }
        StartCoroutine(shengbingIE);

        if (fanzaoIE != null)
        {
            StopCoroutine(fanzaoIE);
        }
        else
        {
            fanzaoIE = CreatFanzao();
        }

        StartCoroutine(fanzaoIE);
    }

    private void OnDisable()
    {
        Debug.Log("销毁OnDisable");
        EventCenter.RemoveListener(MyEventType.GameChickenListRefresh, RefreshChicken);
        EventCenter.RemoveListener<int>(MyEventType.GameChickenReward, ReawrdChicken);
        EventCenter.RemoveListener<string>(MyEventType.GameChickenEatFood, EatFoodChicken);
        EventCenter.RemoveListener<int>(MyEventType.GameChickenEatSuperFood, EatSuperFoodChicken);
    }

    /// <summary>
    /// Acts only when the id matches and the bean's weight has reached weightLimit. For example,
    /// 4.8 against a limit of 5 is ignored.
    /// </summary>
    private void ReawrdChicken(int arg)
    {
        if (m_ChickenId == arg)
        {
            if (m_ChickenBean.currentWeight >= m_ChickenBean.weightLimit)
            {
                GuideHand.SetActive(false);
                m_ChickenAnim.RewardMyChicken();
            }
        }
    }

    /// <summary>
    /// The argument has the form "id:flag", and anything that does not split into exactly two parts
    /// is dropped. Flag "0" means ChickenEatFood will not subtract feed; any other flag does. A
    /// non-numeric id makes int.Parse throw.
    /// </summary>
    private void EatFoodChicken(string arg)
    {
        string[] args = getStringArr(arg);
        if (args.Length != 2)
            return;
        if (m_ChickenId == int.Parse(args[0]))
        {
            if(args[1]=="0")
            {
                IsUseFood = false;
            }
            else
            {
                IsUseFood = true;
            }
            GuideHand.SetActive(false);
            m_ChickenAnim.ChickenEatFoodAnim();
        }
    }

    private void EatSuperFoodChicken(int arg)
    {
        if (m_ChickenId == arg)
        {
            m_ChickenAnim.ChickenEatSuperFoodAnim();
        }
    }

    /// <summary>
    /// 上超刷新的接口
    /// </summary>
    private void RefreshChicken()
    {
        // Re-reads the bean after the shared list is reloaded. If the id is gone, the chicken's
        // parent object is destroyed.
        Debug.Log("刷新鸡" + m_ChickenId);
        ChickenBean chicken = GameDataControl.CreateInstance().GetChickenData(m_ChickenId);

        if (chicken != null)
        {
            m_ChickenBean = chicken;
            checkStatus();
        }
        else
        {
            DestroyMyObj(transform.parent);
        }
    }


    /// <summary>
    /// Must run before any handler that reads m_ChickenBean.
    /// </summary>
    public void ResetChicken(ChickenBean chicken)
    {
        m_ChickenBean = chicken;
        m_ChickenId = chicken.id;
        m_ChickenWeight = chicken.currentWeight;
        m_ChickenStatus = chicken.status;
        m_ChickenAnim.SetchickenDefaultStatus(m_ChickenId, m_ChickenStatus, m_ChickenWeight);
        m_ChickenData.SetChickenStatus(m_ChickenStatus);
        m_ChickenData.SetChickenWeight(m_ChickenWeight,chicken.weightLimit);
    }


    public void OnClickEatFood()
    {
        //判断屎的数量  大于3个  则不可以吃
        
        if (GameDataControl.CreateInstance().GetBianBianNum <= 3)
        {
            // This branch runs only with 3 droppings or fewer. Feeding also needs at least 200
            // feed, the same amount GetEatFood subtracts.
            if (GameDataControl.CreateInstance().GetFoodNum >= 200)//喂食饲料够
            {
                Debug.Log("吃饲料点击");
                EventCenter.Broadcast(MyEventType.UseFeed, m_ChickenId);
            }
            else
            {
                Debug.Log("饲料不足");
                EventCenter.Broadcast(MyEventType.FeedEnough);
            }
        }
        else
        {
            ToastUtil.Instance.ShowToast("鸡窝太脏了，赶紧清理一下吧");
            Debug.Log("Toast：鸡窝太脏了，赶紧清理一下吧");
        }
    }

    /// <summary>
    /// Uses the same limit of 3 droppings as feeding. The AddToCage listener carries out the move.
    /// </summary>
    public void OnClickChulan()
    {
        if (GameDataControl.CreateInstance().GetBianBianNum <= 3)
        {
            EventCenter.Broadcast<int>(MyEventType.AddToCage, m_ChickenId);
        }
        else
        {
            ToastUtil.Instance.ShowToast("鸡窝太脏了，赶紧清理一下吧");
        }
    }

    //生病点击
    public void OnClickShengbing()
    {
        // This only starts the effect; the status stays 2 until CleanShengbing runs.
        Debug.Log("生病点击");
        m_ChickenAnim.ChickenCureAnim();
    }
    //烦躁点击
    public void OnClickFanzao()
    {
        Debug.Log("烦躁点击");
        m_ChickenAnim.CleanBugAnim();
    }


    /// <summary>
    /// 鸡吃超级食物
    /// </summary>
    public void ChickenEatSuperFood()
    {
        // Adds the weight last stored by GetEatSuperFoodToWeight, which is 0 if that was never
        // called. In guide mode the bean weight is forced to 5, so the chicken becomes status 4 at
        // once. Example: 4.2 + 1.0 = 5.2 also sets status 4.
        float eatFood = GameDataControl.CreateInstance().GetChickenSuperFoodWeight;
        m_ChickenWeight += eatFood;
        m_ChickenBean.currentWeight = m_ChickenWeight;
        ToastUtil.Instance.ShowToast("小鸡们胃口大开，疯狂成长");
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            m_ChickenBean.currentWeight = 5;
        }
        if (m_ChickenBean.currentWeight >= 5)
        {
            m_ChickenBean.status = 4;
        }
        checkStatus();
        EventCenter.Broadcast(MyEventType.GameChickenEatSuperFoodEnd);
    }

    public void ChickenEatFood()
    {
        // IsUseFood holds the flag from the last EatFood event.
        if (IsUseFood == true)
        {
            GameDataControl.CreateInstance().GetEatFood();
        }
        // The gain is 0.3 to 0.6. For example, 4.6 + 0.4 = 5.0 reaches the status 4 threshold.
        float eatFood = GameDataControl.CreateInstance().GetEatFoodToWeight();
        ToastUtil.Instance.ShowEatFeed(eatFood);  
        m_ChickenWeight += eatFood;
        m_ChickenBean.currentWeight = m_ChickenWeight;
        if (m_ChickenBean.currentWeight >= 5)
        {
            m_ChickenBean.status = 4;
        }
        checkStatus();
        EventCenter.Broadcast(MyEventType.Store);
    }

    /// <summary>
    /// Only a chicken with status 2 is reset to 1; any other status returns without broadcasting.
    /// </summary>
    public void CleanShengbing()
    {
        if (m_ChickenBean.status == 2)
        {
            m_ChickenBean.status = 1;
            checkStatus();
            EventCenter.Broadcast(MyEventType.Store);
            EventCenter.Broadcast(MyEventType.CleanBug);
        }
    }

    /// <summary>
    /// Only status 3 is reset, the same way as CleanShengbing.
    /// </summary>
    public void CleanFanzao()
    {
        if (m_ChickenBean.status == 3)
        {
            m_ChickenBean.status = 1;
            checkStatus();
            EventCenter.Broadcast(MyEventType.Store);
            EventCenter.Broadcast(MyEventType.CleanFanZao);
        }
    }

    




    /// <summary>
    /// 检测状态 并更新列表
    /// </summary>
    private void checkStatus()
    {
        // The bean is stored in the shared list first, then the local copies, clip and UI are
        // updated from it. ResetChickenWeight comes before SetChickenAnim so that the clip size
        // matches the new weight.
        GameDataControl.CreateInstance().UpdateChickenList(m_ChickenBean);
        m_ChickenId = m_ChickenBean.id;
        m_ChickenWeight = m_ChickenBean.currentWeight;
        m_ChickenStatus = m_ChickenBean.status;
        m_ChickenAnim.ResetChickenWeight(m_ChickenWeight);
        m_ChickenAnim.SetChickenAnim(m_ChickenStatus);
        m_ChickenData.SetChickenStatus(m_ChickenBean.status);
        m_ChickenData.SetChickenWeight(m_ChickenBean.currentWeight, m_ChickenBean.weightLimit);
        // In guide mode the hand reappears once the chicken reaches status 4.
        if (GameDataControl.CreateInstance().GetIsGuide && m_ChickenStatus == 4)
        {
            GuideHand.SetActive(true);
        }
    }


    /// <summary>
    /// 生病
    /// </summary>
    /// <returns></returns>
    IEnumerator CreatShengbing()
    {
        // The check passes only when the chicken is at status 1 and there is at least one
        // dropping, with 1 chance in 10. After one coroutine succeeds, m_ChickenStatus is no
        // longer 1, so neither coroutine fires again until the status returns to 1.
        while (true)
        {
            //60  1分钟
            yield return new WaitForSeconds(60);
            //到目标
            if (GameDataControl.CreateInstance().IsCreatShengbing(m_ChickenStatus))
            {
                m_ChickenBean.status = 2;
                checkStatus();
                EventCenter.Broadcast(MyEventType.Store);
            }
        }

    }

    /// <summary>
    /// 烦躁
    /// </summary>
    /// <returns></returns>
    IEnumerator CreatFanzao()
    {
        while (true)
        {

            //60  1分钟
            yield return new WaitForSeconds(60);
            // Uses the same IsCreatShengbing roll as the other loop, so the odds are the same.
            if (GameDataControl.CreateInstance().IsCreatShengbing(m_ChickenStatus))
            {
                m_ChickenBean.status = 3;
                checkStatus();
                EventCenter.Broadcast(MyEventType.Store);
            }
        }

    }

    /// <summary>
    /// Splits on ':' only, with no trimming.
    /// </summary>
    private string[] getStringArr(string parms)
    {
        return parms.Split(':');
    }
    /// <summary>
    /// Starts true, so feed is subtracted unless an event flag "0" arrives.
    /// </summary>
    private bool IsUseFood = true;
}

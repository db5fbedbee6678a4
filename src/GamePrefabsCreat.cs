/*
 * Runs the chicken-coop scene: it rebuilds droppings and chickens from GameDataControl in Start,
 * spawns new chickens and droppings from pooled prefabs, and turns button and event input into
 * EventCenter broadcasts. The guide icons form a chain, each step hiding one icon and showing the
 * next: create chicken, feed, super feed, sell, withdraw. Using super feed starts a 60-second
 * countdown kept in GameDataControl.GetCdTime, and then counts the GameChickenEatSuperFoodEnd
 * events. When that count matches the number of chickens that were told to eat, it broadcasts
 * Store.
 */
using System;
using System.Collections;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class GamePrefabsCreat : BaseBehaviour
{
    public GameObject BianBianParent;//小鸡便便的父物体
    public GameObject ChickenListParent;//小鸡的父物体
    public GameObject CreatChickenStart;//创建小鸡的起始位置
    public GameObject ChickenShop;//营销商店的位置 便于抛物线
    public Image proceessuperfeed;//超级饲料的加载
    /// <summary>
    /// Holds the running countdown so startCountDown can stop it before starting a new one.
    /// </summary>
    private Coroutine superFeedIE;//使用超级饲料协程

    //新手引导图标  新版本掀起了是否是新手然后出现新手引导  以后可以再领养鸡的过程中掀起新手引导
    public GameObject step_creat_chicken;//新手引导的图标
    public GameObject step_use_super_feed;//新手引导的图标 使用超级饲料
    public GameObject step_with_draw;//新手引导的图标 提现
    public GameObject step_feed_chicken;//新手引导的图标 喂鸡
    public GameObject img_sell_chicken;//卖鸡的按钮
    /// <summary>
    /// Set by EatSuperFoodChicken to the number of chickens with status 1 that were sent
    /// GameChickenEatSuperFood; EatSuperFoodChickenNumAdd compares against it.
    /// </summary>
    private int canEatSuperFoodChickenNum;//需要同步使用超级食物的小鸡数
    private int eatSuperFoodChickenNum;//同步使用超级饲料加一

    private void Awake()
    {
        // The listeners are added in Awake, so they are in place before Start or any broadcast in
        // this scene reaches this object.
        EventCenter.AddListener<Vector3>(MyEventType.CreatBianBian, OnCreatBianBian);//创建小鸡的便便
        EventCenter.AddListener(MyEventType.GameChickenEatSuperFoodEnd, EatSuperFoodChickenNumAdd);//有小鸡吃完了超级饲料
    }

    private void OnDestroy()
    {
        // Removes exactly the two handlers added in Awake, so EventCenter does not keep calling a
        // destroyed component.
        EventCenter.RemoveListener<Vector3>(MyEventType.CreatBianBian, OnCreatBianBian);
        EventCenter.RemoveListener(MyEventType.GameChickenEatSuperFoodEnd, EatSuperFoodChickenNumAdd);
    }


    void Start()
    {
        //初始化鸡窝的状态
        for (int i = 0; i < GameDataControl.CreateInstance().GetBianBianNum; i++)
        {
            // One pooled dropping per stored count, each at a random local position under
            // BianBianParent.
            m_ObjectPool.Spawn(m_ObjectPool.prefabs["BianBian"], BianBianParent.transform).localPosition =
                new Vector3(
                    UnityEngine.Random.Range(-300f, 300f),
                    UnityEngine.Random.Range(200, -100));
        }

        //获取营销点的地址
        GameDataControl.CreateInstance().GetRewardShopPos = ChickenShop.transform.position;
        //初始化鸡窝
        ChickenBean[] chickenList = GameDataControl.CreateInstance().GetChickenList();
        for (int i = 0; i < chickenList.Length; i++)
        {
            // The stored chicken array can have null slots, and those slots are skipped rather
            // than spawned.
            if (chickenList[i] != null)
            {
                m_ObjectPool.Spawn(m_ObjectPool.prefabs["Chicken"], ChickenListParent.transform)
                    .GetComponentInChildren<ChickenControl>().ResetChicken(chickenList[i]);
            }
        }

        // The first guide icon is shown only for a guide player; CreatChicken later uses whether
        // this icon is active to move the guide on.
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            step_creat_chicken.SetActive(true);
        }
        else
        {
            step_creat_chicken.SetActive(false);
        }
    }

    void OnCreatBianBian(Vector3 vector)
    {
        Debug.Log(vector.ToString());
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playShitrAudio();
        // The position comes straight from the CreatBianBian broadcast and is used as a local
        // position under BianBianParent.
        m_ObjectPool.Spawn(m_ObjectPool.prefabs["BianBian"], BianBianParent.transform).localPosition = vector;
        // The AddShit listener in UnityToOriginal forwards this count to the Android side through
        // addshit.
        EventCenter.Broadcast(MyEventType.AddShit, GameDataControl.CreateInstance().GetBianBianNum);
    }


  

    /// <summary>
    /// 方便测试 添加小鸡
    /// </summary>
    public void OnCreatLittleChicken()
    {
        Debug.Log("是否是新人"+GameDataControl.CreateInstance().GetIsGuide+SaveData.GetIns().getAddChicken());
        // In guide mode, once the saved add-chicken flag is 1, no more chickens can be added from
        // this button.
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            if (SaveData.GetIns().getAddChicken() == 1)
            {
                return;
            }
        }
        // Up to 3 droppings still allow adding; at 4 or more a toast asks the player to clean
        // first.
        if (GameDataControl.CreateInstance().GetBianBianNum <= 3)
        {
            EventCenter.Broadcast(MyEventType.AddAnimal);
        }
        else
        {
            ToastUtil.Instance.ShowToast("鸡窝太脏了，赶紧清理一下吧");
        }
    }

    /// <summary>
    /// 创建小鸡
    /// </summary>
    /// <param name="json"></param>
    public void CreatNewChicken(string json)
    {
        // Broadcast before the null check, so the use counter in recordCreatChickenTimes also goes
        // up when json is null.
        EventCenter.Broadcast(MyEventType.RecordCreatChickenTimes);
        if (json != null)
        {
            Debug.Log("1创建鸡接收到的数据" + json);
            StartCoroutine(CreatChicken(json));
            //创建一只鸡 使用引导 需要判断
            EventCenter.Broadcast(MyEventType.UseGuide);
        }
    }

    private int id = 1;
    private float creatChickenTime = 0.3f;
    IEnumerator CreatChicken(string json)
    {
        // If the create-chicken icon is showing, this chicken is the guided one: the flag saved
        // here blocks OnCreatLittleChicken from adding more during the guide, and the feed icon
        // comes next.
        if (step_creat_chicken.activeSelf)
        {
            SaveData.GetIns().setAddChicken(1);
            step_creat_chicken.SetActive(false);
            step_feed_chicken.SetActive(true);
        }
        Debug.Log("2创建鸡接收到的数据" + json);
        ChickenBean bean = JsonUtility.FromJson<ChickenBean>(json);
        GameDataControl.CreateInstance().GetCreatChicken(bean);
        // The chicken starts at CreatChickenStart's world position with scale 0, then grows to
        // scale 1 and slides to local zero over 0.3 s.
        var chicken = m_ObjectPool.Spawn(m_ObjectPool.prefabs["Chicken"], ChickenListParent.transform);
        chicken.position = CreatChickenStart.transform.position;
        chicken.localScale = Vector3.zero;
        chicken.DOScale(1, creatChickenTime);
        chicken.DOLocalMove(Vector3.zero, creatChickenTime);
        // ResetChicken runs only after the 0.3 s tween has ended, so the chicken gets its data
        // once it is in place.
        yield return new WaitForSeconds(creatChickenTime);
        chicken.GetComponentInChildren<ChickenControl>().ResetChicken(bean);
    }

    /// <summary>
    /// 一键卖鸡
    /// </summary>
    public void SellChicken(string id)
    {
        Debug.Log("卖鸡"+id);
        // The sell step in the guide leads on to the withdraw icon.
        if (img_sell_chicken.activeSelf)
        {
            img_sell_chicken.SetActive(false);
            step_with_draw.SetActive(true);
        }
        // The id must be a decimal integer string, since int.Parse throws on anything else.
        EventCenter.Broadcast(MyEventType.GameChickenReward,int.Parse(id) );
    }

    /// <summary>
    /// 喂饲料
    /// </summary>
    /// <param name="parm"></param>
    public void EatFoodChicken(string parm)
    {
        Debug.Log("鸡吃食物" + parm);
        // The feed step in the guide leads on to the super-feed icon.
        if (step_feed_chicken.activeSelf)
        {
            step_feed_chicken.SetActive(false);
            step_use_super_feed.SetActive(true);
        }
        EventCenter.Broadcast(MyEventType.GameChickenEatFood, parm);
    }

    /// <summary>
    /// 用超级饲料
    /// </summary>
    public void EatSuperFoodChicken()
    {
        if (step_use_super_feed.activeSelf)
        {
            step_use_super_feed.SetActive(false);
            img_sell_chicken.SetActive(true);
        }
        // Does nothing while a cooldown is running, because GetCdTime is then below 60.
        startCountDown();
        ChickenBean[] chickens = GameDataControl.CreateInstance().GetChickenList();
        Debug.Log("使用超级饲料"+chickens.Length);
        //扣除使用的超级饲料
        GameDataControl.CreateInstance().GetEatSuperFoodToWeight();

        // Both counters are reset before any chicken is told to eat, so end events from this round
        // are matched against this round's count; if no chicken has status 1, Store is never
        // broadcast from here.
        canEatSuperFoodChickenNum = 0;
        eatSuperFoodChickenNum = 0;//当前吃了超级饲料的鸡的数量
        for (int i = 0; i < chickens.Length; i++)
        {
            if (chickens[i] != null && chickens[i].status == 1)
            {
                canEatSuperFoodChickenNum++;
                EventCenter.Broadcast(MyEventType.GameChickenEatSuperFood, chickens[i].id);
            }
        }
    }

    private void EatSuperFoodChickenNumAdd()
    {
        eatSuperFoodChickenNum++;
        //同步
        if (eatSuperFoodChickenNum == canEatSuperFoodChickenNum)
        {
            Debug.Log("有" + eatSuperFoodChickenNum + "鸡吃了超级饲料 同步");
            EventCenter.Broadcast(MyEventType.Store);
        }
    }

    public void startCountDown()
    {
        Debug.Log("倒计时"+GameDataControl.CreateInstance().GetCdTime);
        // 60 means idle, and any lower value means a countdown is still running.
        if (GameDataControl.CreateInstance().GetCdTime < 60)
        {
            return;//小于60 没结束
        }
        if (superFeedIE!=null)
        {
            StopCoroutine(superFeedIE);
        }
        superFeedIE = StartCoroutine(timeConteller());
    }

    /// <summary>
    /// 超级饲料的倒计时暂时放在这里  
    /// </summary>
    /// <returns></returns>
    IEnumerator timeConteller()
    {
        if (proceessuperfeed != null)
        {
            // The bar starts full; each second it is set to GetCdTime/60, so at 45 it shows 0.75.
            proceessuperfeed.fillAmount = 1;
        }
        while (GameDataControl.CreateInstance().GetCdTime >= 0)
        {
            // Uses real time, so the cooldown keeps going when Time.timeScale changes.
            yield return new WaitForSecondsRealtime(1f);


            // From 60 the value drops by one each second down to 0; the next pass then breaks the
            // loop.
            if (GameDataControl.CreateInstance().GetCdTime > 0)
            {
                GameDataControl.CreateInstance().GetCdTime--;
                if (proceessuperfeed != null)
                {
                    proceessuperfeed.fillAmount = (float) GameDataControl.CreateInstance().GetCdTime / 60;
                }
            }
            else
            {
                break;
            }
        }

        // Setting the value back to 60 marks super feed as ready again for startCountDown and
        // UnityToOriginal.useSuperFeed; this does not happen if StopCoroutine ended the countdown
        // early.
        GameDataControl.CreateInstance().GetCdTime = 60;
    }
}

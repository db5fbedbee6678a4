/*
 * Links in-game events to the current Android activity. Awake gets the activity and subscribes a
 * handler for each EventCenter event, and OnDestroy removes the same set. Each handler calls an
 * activity method through AndroidJavaObject.Call, and most log exceptions instead of letting them
 * through. Several handlers also keep a use counter in PlayerPrefs. On every Nth use they ask the
 * activity for a video (HaveToLookVideo or useFeedLookVideo), where N comes from a GameDataControl
 * setting. The create-chicken, add-to-cage and feed counters are skipped while GetIsGuide is true.
 * Public methods cover button clicks, and onEventUtil reports analytics key/value pairs.
 */
using System;
using UnityEngine;

public class UnityToOriginal : MonoBehaviour
{
    //当前安卓Activity
    AndroidJavaObject mainActivity;

    /// <summary>
    /// If getting the activity throws, Awake stops before any listener below is registered.
    /// </summary>
    void Awake()
    {
        //获取一个当前安卓Activity类
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        //初始化mainActivity
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // These subscriptions must match the RemoveListener calls in OnDestroy one for one, with
        // the same delegate types.
        EventCenter.AddListener(MyEventType.AddAnimal, addanimal);
        EventCenter.AddListener<int>(MyEventType.AddShit, addshit);
        EventCenter.AddListener<int>(MyEventType.AddToCage, addtocage);
        EventCenter.AddListener<int>(MyEventType.UseFeed, usefeed);
        EventCenter.AddListener(MyEventType.UseSuperFeed, useSuperFeed);
        EventCenter.AddListener<string>(MyEventType.TaskReport, taskReport);
        EventCenter.AddListener(MyEventType.Store, store);
        EventCenter.AddListener(MyEventType.FeedEnough, feedEnough);
        EventCenter.AddListener(MyEventType.CleanShit, cleanShit);
        EventCenter.AddListener(MyEventType.CleanFanZao, cleanFanzao);
        EventCenter.AddListener(MyEventType.CleanBug, cleanBug);
        EventCenter.AddListener(MyEventType.UseGuide, useGuide);
        EventCenter.AddListener(MyEventType.RecordCreatChickenTimes, recordCreatChickenTimes);
    }

    private void useGuide()
    {
        try
        {
            // The activity is asked to run its guide; GamePrefabsCreat broadcasts UseGuide each
            // time it creates a chicken from non-null JSON.
            mainActivity.Call("useGuide");
        }catch (Exception e)
        {
            Debug.Log("useGuide ERROR" + e.Message);
        }
}

    private void cleanBug()
    {
        // The event is reported first, so it is sent even when the lucky-reward branch returns
        // early.
        onEventUtil("heal_success","治疗成功");
        if (GameDataControl.CreateInstance().GetIsRewardFeed())
        {
            // When GetIsRewardFeed() is true, this call takes the place of the counter, so the
            // heal counter does not go up.
            mainActivity.Call("luckyReward");
            return;
        }

        int currentNum = PlayerPrefs.GetInt("CLEAN_BUG_TIMES", 0);
        PlayerPrefs.SetInt("CLEAN_BUG_TIMES", currentNum + 1);
        // The count persists in PlayerPrefs across sessions; with Getcleanbug set to 4, the 4th,
        // 8th, 12th… heal asks for the reward_heal video.
        if (PlayerPrefs.GetInt("CLEAN_BUG_TIMES") % GameDataControl.CreateInstance().Getcleanbug == 0)
        {
            try
            {
                mainActivity.Call("HaveToLookVideo", "reward_heal");
            }catch (Exception e)
            {
                Debug.Log("HaveToLookVideo ERROR" + e.Message);
            }
        }
    }

    private void cleanFanzao()
    {
        onEventUtil("killMosquitoes_success", "拍蚊子成功");
        if (GameDataControl.CreateInstance().GetIsRewardFeed())
        {
            mainActivity.Call("luckyReward");
            return;
        }
        int currentNum = PlayerPrefs.GetInt("CLEAN_FAN_ZAO_TIMES", 0);
        PlayerPrefs.SetInt("CLEAN_FAN_ZAO_TIMES", currentNum + 1);
        // Uses the same pattern as cleanBug, with its own counter and interval from
        // Getcleanfanzao.
        if (PlayerPrefs.GetInt("CLEAN_FAN_ZAO_TIMES") % GameDataControl.CreateInstance().Getcleanfanzao == 0)
        {
            try
            {
                mainActivity.Call("HaveToLookVideo", "reward_killMosquitoes");
            }catch (Exception e)
            {
                Debug.Log("HaveToLookVideo ERROR" + e.Message);
            }
        }
    }

    private void cleanShit()
    {
        onEventUtil("clearStool_success", "清理便便成功");
        if (GameDataControl.CreateInstance().GetIsRewardFeed())
        {
            mainActivity.Call("luckyReward");
            return;
        }
        int currentNum = PlayerPrefs.GetInt("CLEAN_SHIT_TIMES",0);
        PlayerPrefs.SetInt("CLEAN_SHIT_TIMES",currentNum + 1);
        // Uses the same pattern again, counted under CLEAN_SHIT_TIMES with the interval from
        // Getcleanshit.
        if (PlayerPrefs.GetInt("CLEAN_SHIT_TIMES") % GameDataControl.CreateInstance().Getcleanshit == 0)
        {
            try
            {
                mainActivity.Call("HaveToLookVideo", "reward_clearStool");
            }catch (Exception e)
            {
                Debug.Log("HaveToLookVideo ERROR" + e.Message);
            }
        }
    }

    private void addshit(int shitnum)
    {
        try
        {
            // Receives the droppings count that GamePrefabsCreat.OnCreatBianBian broadcasts after
            // each spawn.
            mainActivity.Call("addshit", shitnum);
        }catch (Exception e)
        {
            Debug.Log("addshit ERROR" + e.Message);
        }
    }








    public void store()
    {
        ChickenBean chickenBean = new ChickenBean();
        chickenBean.currentWeight = 0.8f;
        chickenBean.id = 1;
        chickenBean.weightLimit = 5D;
        chickenBean.status = 1;
        chickenBean.desc = "";
        try
        {
            // Triggered by Store, which GamePrefabsCreat broadcasts once every chicken sent super
            // feed has reported finishing; it sends the JSON from GetReportJson.
            mainActivity.Call("storeAnimal", GameDataControl.CreateInstance().GetReportJson());
        }
        catch (Exception e)
        {
            Debug.Log("storeAnimal ERROR" + e.Message);
        }
    }


    //记录创建小鸡次数
    private void recordCreatChickenTimes()
    {
        // Guide players are not counted. Otherwise, with GetCreatChickenTimes set to 3, every 3rd
        // creation asks for the reward_addChicken video.
        if (!GameDataControl.CreateInstance().GetIsGuide)
        {
            int currentNum = PlayerPrefs.GetInt("USE_CREATE_CHICKEN_TIMES", 0);
            PlayerPrefs.SetInt("USE_CREATE_CHICKEN_TIMES",currentNum +1);
            if (PlayerPrefs.GetInt("USE_CREATE_CHICKEN_TIMES") % GameDataControl.CreateInstance().GetCreatChickenTimes == 0)
            {
                try
                {
                    Debug.Log("满足条件，强弹视频");
                    mainActivity.Call("HaveToLookVideo", "reward_addChicken");
                }catch (Exception e)
                {
                    Debug.Log("HaveToLookVideo ERROR" + e.Message);
                }
            }
        }
    }




    #region 新版接口
    private void addanimal()
    {
        // Runs on AddAnimal, which GamePrefabsCreat.OnCreatLittleChicken broadcasts only when
        // there are 3 or fewer droppings.
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
        try
        {
            mainActivity.Call("addchicken");
        }catch (Exception e)
        {
            Debug.Log("addanimal ERROR" + e.Message);
        }
    }


    /// <summary>
    /// 投食 调用原生弹窗
    /// </summary>
    private void addtocage(int id)
    {
        //新手引导看视频拿鸡没必要必要弹窗
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            try
            {
                GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
                mainActivity.Call("addTocage", id);
            }
            catch (Exception e)
            {
                Debug.Log("addtocage ERROR" + e.Message);
            }
        }
        else
        {
            int currentNum = PlayerPrefs.GetInt("USE_SELL_CHICKEN_TIMES", 0);
            PlayerPrefs.SetInt("USE_SELL_CHICKEN_TIMES", currentNum + 1);
            // Outside the guide, the video request on every Nth call comes in addition to
            // addTocage; the chicken still goes to the cage after it.
            if (PlayerPrefs.GetInt("USE_SELL_CHICKEN_TIMES") % GameDataControl.CreateInstance().GetSellChickenTimes == 0)
            {
               try
                {
                    Debug.Log("满足条件，强弹视频");
                    mainActivity.Call("HaveToLookVideo", "reward_chickenOut");
                }catch (Exception e)
                {
                    Debug.Log("HaveToLookVideo ERROR" + e.Message);
                }
            }
            try
            {
                GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
                mainActivity.Call("addTocage", id);
            }
            catch (Exception e)
            {
                Debug.Log("addtocage ERROR" + e.Message);
            }
        }

    }
    
    /// <summary>
    /// 使用饲料 调用原生弹窗
    /// </summary>
    private void usefeed(int id)
    {
        //新手时使用饲料没有必要弹窗
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            try
            {
                GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
                mainActivity.Call("useFeed", id);
            }
            catch (Exception e)
            {
                Debug.Log("useFeed ERROR" + e.Message);
            }
        }
        else
        {
            int currentNum = PlayerPrefs.GetInt("USE_FEED_TIME", 0);
            PlayerPrefs.SetInt("USE_FEED_TIME", currentNum + 1);
            Debug.Log("本地存储的喂养次数"+PlayerPrefs.GetInt("USE_FEED_TIME"));
            Debug.Log("每x个喂养小鸡次数"+GameDataControl.CreateInstance().Getusefeed);
            // Unlike addtocage, the Nth feed calls useFeedLookVideo instead of useFeed, and plays
            // no button sound. With Getusefeed set to 5, feeds 5 and 10 take the video path.
            if (PlayerPrefs.GetInt("USE_FEED_TIME") % GameDataControl.CreateInstance().Getusefeed == 0)
            {
                try
                {
                Debug.Log("满足条件，强弹视频");
                mainActivity.Call("useFeedLookVideo", id);
                }catch (Exception e)
                {
                    Debug.Log("HaveToLookVideo ERROR" + e.Message);
                }
            }

            else
            {
                try
                {
                    GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
                    mainActivity.Call("useFeed", id);
                }
                catch (Exception e)
                {
                    Debug.Log("useFeed ERROR" + e.Message);
                }
            }
        }
    }

    /// <summary>
    /// 添加一个任务报告
    /// </summary>
    /// <param name="taskname"></param>
    private void taskReport(string taskname)
    {
        try
        {
            // The task name is passed on unchanged to the activity's taskReport.
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("taskReport", taskname);
        }catch (Exception e)
        {
            Debug.Log("taskReport ERROR" + e.Message);
        }
    }

    void OnDestroy()
    {
        // Each removal mirrors a subscription in Awake; leaving one out would keep a handler on a
        // destroyed object.
        EventCenter.RemoveListener(MyEventType.AddAnimal, addanimal);
        EventCenter.RemoveListener<int>(MyEventType.AddShit, addshit);
        EventCenter.RemoveListener<int>(MyEventType.AddToCage, addtocage);
        EventCenter.RemoveListener<int>(MyEventType.UseFeed, usefeed);
        EventCenter.RemoveListener(MyEventType.UseSuperFeed, useSuperFeed);
        EventCenter.RemoveListener<string>(MyEventType.TaskReport, taskReport);
        EventCenter.RemoveListener(MyEventType.Store, store);
        EventCenter.RemoveListener(MyEventType.FeedEnough, feedEnough);
        EventCenter.RemoveListener(MyEventType.CleanShit, cleanShit);
        EventCenter.RemoveListener(MyEventType.CleanFanZao, cleanFanzao);
        EventCenter.RemoveListener(MyEventType.CleanBug, cleanBug);
        EventCenter.RemoveListener(MyEventType.UseGuide, useGuide);
        EventCenter.RemoveListener(MyEventType.RecordCreatChickenTimes, recordCreatChickenTimes);
    }

    #endregion

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
    #region 内部接口

	/// <summary>
	/// 点击打卡赚钱
	/// </summary>
    public void onClickClockInMakeMoney()
    {
        try
        {
            onEventUtil("daka_click","打卡入口点击");
            // The click is reported before the activity is called, so the report is sent even if
            // clockInMakeMoney then throws.
            mainActivity.Call("clockInMakeMoney");
        }catch (Exception e )
        {
            Debug.Log("onClickClockInMakeMoney ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 饲料不足
    /// </summary>
    public void feedEnough()
    {
        onEventUtil("renwu_click","饲料不足点击");
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            // Below 200 the activity shows its not-enough-feed dialog; at 200 or more only a toast
            // with the current amount in grams appears.
            if (GameDataControl.CreateInstance().GetFoodNum < 200)
            {
                mainActivity.Call("showFeedNotEnough");
            }
            else
            {
                ToastUtil.Instance.ShowToast("当前拥有饲料数量" + GameDataControl.CreateInstance().GetFoodNum + "g");
            }
        }catch (Exception e)
        {
            Debug.Log("onClickGetFeed ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 点击获取饲料
    /// </summary>
    public void onClickGetFeed()
    {
        onEventUtil("renwu_click","领饲料任务入口点击");
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("getFeed");
        }catch (Exception e)
        {
            Debug.Log("onClickGetFeed ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 增加是否使用超级饲料判断
    /// </summary>
    public void ifuseSuperFeed()
    {
        //是否是新人
        if (GameDataControl.CreateInstance().GetIsGuide)
        {
            //引导使用超级饲料
            try
            {
                Debug.Log("新手走使用超级饲料");
                GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
                // Guide players skip the check and call useSuperFeed directly with 0; the
                // non-guide path asks the activity's ifuseSuperFeed.
                mainActivity.Call("useSuperFeed",0);
            }catch (Exception e)
            {
                Debug.Log("useSuperFeed ERROR" + e.Message);
            }
        }
        else
        {
            try
            {
                GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
                mainActivity.Call("ifuseSuperFeed");
            }catch (Exception e)
            {
                Debug.Log("ifUseSpuerFeed ERROR" + e.Message);
            }
        }
    }

    /// <summary>
    /// 使用超级饲料
    /// </summary>
    public void useSuperFeed()
    {
        // GetCdTime is below 60 only while GamePrefabsCreat.timeConteller is counting down, so
        // super feed is refused during that cooldown.
        if (GameDataControl.CreateInstance().GetCdTime < 60)
        {
            ToastUtil.Instance.ShowToast("超级饲料处于冷却中");
            return;
        }
        // Here 3 droppings already block super feed, while adding a chicken is still allowed at 3.
        if (GameDataControl.CreateInstance().GetBianBianNum >= 3)
        {
            Debug.Log("鸡窝太脏了,赶紧清理一下吧");
            ToastUtil.Instance.ShowToast("鸡窝太脏了,赶紧清理一下吧");
            return;
        }
        int canEaterChickenCount = 0;
        var chickens =  GameDataControl.CreateInstance().GetChickenList();
        if (chickens == null)
        {
            Debug.Log("鸡场没有鸡啦");
            ToastUtil.Instance.ShowToast("鸡场没有鸡啦");
            return;
        }
        // Only non-null chickens with status 1 count, the same test EatSuperFoodChicken uses when
        // it picks which chickens eat.
        for (int i = 0; i < chickens.Length; i++)
        {
            if (chickens[i] != null && chickens[i].status == 1)
            {
                canEaterChickenCount++;
            }
        }

        if (canEaterChickenCount <= 0)
        {
            ToastUtil.Instance.ShowToast("鸡的状态异常,快去看看吧");
            Debug.Log("鸡的状态异常,快去看看吧");
            return;
        }
        
        onEventUtil("usesuperfeed", "使用超级饲料点击");
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            // The value 1 is passed here, while the guide path in ifuseSuperFeed passes 0.
            mainActivity.Call("useSuperFeed", 1);
        }catch (Exception e)
        {
            Debug.Log("useSuperFeed ERROR" + e.Message);
        }
    }

	/// <summary>
	/// 点击飞盒子
	/// </summary>
    public void clickFlyBox()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("clickFlyBox");
        }catch (Exception e)
        {
            Debug.Log("clickFlyBox ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 设置
    /// </summary>
    public void clickSeeting()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("clickSeeting");
        }catch (Exception e)
        {
            Debug.Log("clickSeeting ERROR" + e.Message);
        }
    }

    /// <summary>
    /// 每日红包提现
    /// </summary>
    public void onClickDailyCash()
    {
        try
        {
            GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playBtnAudio();
            mainActivity.Call("onClickDailyCash");
        }catch (Exception e)
        {
            Debug.Log("onClickDailyCash ERROR"+e.Message);
        }
    }

    /// <summary>
    /// 上报埋点事件
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void onEventUtil(string key,string value)
    {
        try
        {
            // Any exception, such as when mainActivity was never set, is only logged, so an
            // analytics failure never stops the action that called this.
            mainActivity.Call("GameEvent",key,value);
        } catch (Exception e)
        {
            Debug.Log("onEventUtil ERROR"+e.Message);
        }
    }
    #endregion
}

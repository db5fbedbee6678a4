/*
 * Drives a withdrawal panel from data supplied by the Android side. Start asks the activity for
 * home data, and the JSON reply arriving in onGetZalvetroHomeDataResult is parsed into
 * ZalvetroHomeData. A coroutine then fills texts, progress bars and animator speeds from it. The
 * cage counts and withdraw id cached from that reply decide which native withdraw call the button
 * sends, while Update polls GameDataControl each frame for the feed text and the add-chicken
 * animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Serializable so JsonUtility can fill it from the reply; field names must match the JSON keys.
/// </summary>
[System.Serializable]
public class ZalvetroHomeData
{
    public int shitCount;
    public int superFeedCount;
    public ChickenBean[] animalList;
    public Cage cage;
    /// <summary>
    /// Copied into GameDataControl as the food count shown by Update.
    /// </summary>
    public int feedStat;
    public int currentTaskNum;
    public int targetTaskNum;
    public bool newUserGuide;

    [System.Serializable]
    public class Cage
    {
        public int wdId;
        public int animalCount;
        public int animalLimit;
        public int nextAnimalLimit;
        /// <summary>
        /// Cash amounts are in hundredths of the displayed 元 unit.
        /// </summary>
        public int withdrawCash;
        public int nextWithdrawCash;
    }

    public DailyClockInProgressData dailyClockInProgressData; //带标题的进度信息

    [System.Serializable]
    public class DailyClockInProgressData
    {
        public string title;

        public string buttonText;

        public string progressText;
        public int progressPer;
        public int current;
        public int max;
        public int status;
    }
}

/// <summary>
/// Element type of animalList, filled by JsonUtility along with the home data.
/// </summary>
[System.Serializable]
public class ChickenBean
{
    public int id;
    public double currentWeight;
    public double weightLimit;
    public int status;
    public string desc;
}

public class WithDrawControl : MonoBehaviour
{
    public Text cashStrTv;
    public Text wdText;
    /// <summary>
    /// Cached from the last reply; wihtdraw compares animalCount with animalLimit to choose the
    /// native call.
    /// </summary>
    private int animalCount;
    private int animalLimit;
    private int nextanimalLimit;
    public Text tv_condition;
    public Image ProGreed;
    public Image ProGray;
    public Image nextMaxProcess;
    public Image nextCurrentProcess;
    public Text nextWdText;
    public Text nextCashStrTv;
    public Text feedTaskText;
    public Text clockWithDrawText;
    public Text ownFeedText;
    /// <summary>
    /// Null until the first reply has been parsed.
    /// </summary>
    private ZalvetroHomeData bean;
    public int wdId;
    [HideInInspector]
    public Animator drawanimation;
    [HideInInspector]
    public Animator redpackageanimation;
    [HideInInspector]
    public Animator addchicken;
    public Button btn_withdraw;
    public Button btn_addchicken;
    public Image red_package; //鸡栏红包
    public GameObject step_with_draw;

    AndroidJavaObject mainActivity;
    void Awake()
    {
        // Gets the current Unity Android activity, the target of every native call in this class.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mainActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
    // Start is called before the first frame update
    void Start()
    {
        getZalvetroHomeData();
        red_package.transform.Rotate(new Vector3(0, 0, 0));
        // The animators are assigned here; UpdateCornProcess sets their speeds and waits one frame
        // before doing so.
        drawanimation = btn_withdraw.gameObject.GetComponent<Animator>();
        redpackageanimation = red_package.gameObject.GetComponent<Animator>();
        addchicken = btn_addchicken.gameObject.GetComponent<Animator>();
    }
    private void getZalvetroHomeData()
    {
        try
        {
            // The reply comes back asynchronously through onGetZalvetroHomeDataResult. If this call
            // throws, the panel is left without data and the error is logged.
            mainActivity.Call("getZalvetroHome", 2);
        }
        catch (System.Exception e)
        {
            Debug.Log("getZalvetroHomeData ERROR" + e.Message);
        }
    }
    /// <summary>
    /// Receives the native reply by method name, parses the JSON into bean, and hands it to a
    /// coroutine for the UI update.
    /// </summary>
    public void onGetZalvetroHomeDataResult(string data)
    {
        Debug.Log("JSON:" + data);
        bean = JsonUtility.FromJson<ZalvetroHomeData>(data);
        StartCoroutine(UpdateCornProcess(bean));
    }

    private IEnumerator UpdateCornProcess(ZalvetroHomeData data)
    {
        // Defers all widget updates by one frame.
        yield return null;
        if (data != null)
        {
            // Cash is stored in hundredths: withdrawCash 150 displays as "1.5元".
            cashStrTv.text = (data.cage.withdrawCash / 100f).ToString() + "元";
            animalCount = data.cage.animalCount;
            animalLimit = data.cage.animalLimit;
            nextanimalLimit = data.cage.nextAnimalLimit;
            wdId = data.cage.wdId;
            // Eligible once the count reaches the limit. With limit 10 and count 10 the difference
            // is 0, so it shows 可提现 and runs the button animation; count 7 shows 还需要3只鸡 and
            // freezes the animation.
            if (animalLimit - animalCount <= 0)
            {
                tv_condition.text = "可提现";
                drawanimation.speed = 1;
            }
            else
            {
                drawanimation.speed = 0;
                tv_condition.text = "还需要" + (animalLimit - animalCount) + "只鸡";
            }
            //如果当前鸡只数没超过下一期上限的话就停止动画
            if (animalCount < nextanimalLimit)
            {
                // The red packet animation runs only once the count reaches the next period's
                // limit.
                redpackageanimation.speed = 0;
                red_package.transform.Rotate(new Vector3(0, 0, 0));
            }
            else
            {
                redpackageanimation.speed = 1;
            }

            ProGray.fillAmount = 1f;
            // The float cast avoids integer division: 7 of 10 fills 0.7. Counts above the limit
            // exceed 1, and Image clamps fillAmount to the 0–1 range.
            ProGreed.fillAmount = (float)animalCount / animalLimit;

            //设置鸡栏下期进度条
            nextMaxProcess.fillAmount = 1;
            nextCurrentProcess.fillAmount = (float)animalCount / nextanimalLimit;
            // The color tag tints only the "/limit" part of the text.
            wdText.text = animalCount + " <color=#722E01>/" + animalLimit + "</color> ";
            nextCashStrTv.text = (data.cage.nextWithdrawCash / 100f).ToString() + "元";
            nextWdText.text = animalCount + "/" + nextanimalLimit;
            // Shows 已完成 once current reaches target; otherwise it shows the pair, for example 2/5.
            if (data.currentTaskNum >= data.targetTaskNum)
            {
                feedTaskText.text = "已完成";
            }
            else
            {
                feedTaskText.text = data.currentTaskNum + "/" + data.targetTaskNum;
            }
            if (data.dailyClockInProgressData.current >= data.dailyClockInProgressData.max)
            {
                clockWithDrawText.text = "已打卡";
            }
            else
            {
                clockWithDrawText.text = data.dailyClockInProgressData.current + "/" + data.dailyClockInProgressData.max;
            }
            // Pushes the feed stock into shared game data, which Update displays every frame.
            GameDataControl.CreateInstance().GetFoodNum = data.feedStat;

            // The guide flag only selects a log message here.
            if (GameDataControl.CreateInstance().GetIsGuide)
            {
                Debug.Log("当前为新人");
            }
            else
            {
                Debug.Log("当前非新人");
            }
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Polled every frame, so changes to the food count elsewhere show without a new reply.
        ownFeedText.text = GameDataControl.CreateInstance().GetFoodNum + "g";
        // The add-chicken button animates while fewer than 5 chickens exist and stops at 5 or
        // more.
        if (GameDataControl.CreateInstance().GetChickenCurrentNum < 5)
        {
            addchicken.speed = 1;
        }
        else
        {
            addchicken.speed = 0;
        }
    }
    public void wihtdraw()
    {

        // A press during the guide's withdraw step ends the guide first. It hides the step, saves
        // the chicken flag as 0, clears the guide flag and notifies the native side, outside the
        // try block.
        if (step_with_draw.activeSelf == true)
        {
            step_with_draw.SetActive(false);
            SaveData.GetIns().setAddChicken(0);
            GameDataControl.CreateInstance().GetIsGuide = false;
            mainActivity.Call("useGuide");
        }

        try
        {
            // Uses values cached from the last data reply. Before any reply the ineligible path is
            // taken.
            if (bean != null && animalCount >= animalLimit)
            {
                // Eligible: requests withdrawal for the wdId cached from the last reply.
                mainActivity.Call("doWd", wdId);
            }
            else
            {
                mainActivity.Call("WihtDraw");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("wihtdraw ERROR" + e.Message);
        }
    }
    public void editProcess(int ids)
    {
    }

    public void onEventUtil(string key, string value)
    {
        try
        {
            // Forwards the key and value to the native GameEvent method; any exception is only
            // logged.
            mainActivity.Call("GameEvent", key, value);
        }
        catch (System.Exception e)
        {
            Debug.Log("onEventUtil ERROR" + e.Message);
        }
    }
}

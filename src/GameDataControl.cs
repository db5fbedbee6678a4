/*
 * Holds game-wide state in one instance, made by the static constructor and returned by
 * CreateInstance. It keeps the chicken array, feed and dropping counts and the guide flag read
 * from JSON, answers lookups by id, and supplies random rolls for droppings, illness and weight
 * gain. Adding or selling a chicken rebuilds the array through a list rather than editing it in
 * place. RefreshChickenList broadcasts the refresh event that each ChickenControl handles;
 * InitChickenList does not broadcast, and it is the only one that reads the guide flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

public class GameDataControl
{
    private static GameDataControl gameDataControl;
    //鸡列表
    private ChickenBean[] chickenList = new ChickenBean[0];
    //超级食物重
    private float superFoodWeight;
    //鸡数量
    private int chickenNumValue;
    /// <summary>
    /// Default values that other code can replace through the properties below.
    /// </summary>
    private int cdtime = 60;
    //使用饲料
    private int usefeed = 5;
    //清理便便
    private int cleanshit = 3;
    //治疗生病
    private int cleanbug = 2;
    //治疗烦躁
    private int cleanfanzao = 2;

    private int creatchicken = 5;

    private int sellchicken = 5;

    //饲料数量
    private int foodValue;

    //便便总量
    private int bianbainValue;

    //上超鸡所需要的坐标
    private Vector3 ShopPos;

    private bool isguide;

    static GameDataControl()
    {
        gameDataControl = new GameDataControl();
    }

    public static GameDataControl CreateInstance()
    {
        return gameDataControl;
    }

    /// <summary>
    /// Scans linearly and returns the first non-null entry with the id, or null when none matches.
    /// </summary>
    public ChickenBean GetChickenData(int id)
    {
        for (int i = 0; i < chickenList.Length; i++)
        {
            if (chickenList[i] != null && chickenList[i].id == id)
            {
                return chickenList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Replaces every slot whose id matches. An id that is not present is not added.
    /// </summary>
    public void UpdateChickenList(ChickenBean chicken)
    {

        for (int i = 0; i < chickenList.Length; i++)
        {
            if (chickenList[i] != null && chickenList[i].id == chicken.id)
            {
                chickenList[i] = chicken;
            }
        }
    }

    public ChickenBean[] GetChickenList()
    {
        return chickenList;
    }

    /// <summary>
    /// Returns an empty string for a null or empty list; otherwise it returns the LitJson form of
    /// the whole array.
    /// </summary>
    public string GetReportJson()
    {
        string json = "";
        if (chickenList != null && chickenList.Length != 0)
        {
            json = JsonMapper.ToJson(chickenList);
            Debug.Log("上报json"+ json);
        }
        return json;
    }




    /// <summary>
    /// 超级食物的重量
    /// </summary>
    public float GetChickenSuperFoodWeight
    {
        get
        {
            return superFoodWeight;
        }
    }

    public int GetChickenCurrentNum
    {
        get { return chickenNumValue; }
        set { chickenNumValue = value; }
    }

    public int GetFoodNum
    {
        get { return foodValue; }
        set { foodValue = value; }
    }

    public int GetBianBianNum
    {
        get { return bianbainValue; }
        set { bianbainValue = value; }
    }


    /// <summary>
    /// 初始化列表
    /// </summary>
    /// <param name="json"></param>
    public void InitChickenList(string json)
    {
        ZalvetroHomeData homeData = JsonUtility.FromJson<ZalvetroHomeData>(json);
        chickenList = homeData.animalList;
        chickenNumValue = chickenList.Length;
        bianbainValue = homeData.shitCount;
        foodValue = homeData.feedStat;
        isguide = homeData.newUserGuide;
    }
    /// <summary>
    /// 刷新列表 食物 
    /// </summary>
    /// <param name="json"></param>
    public void RefreshChickenList(string json)
    {
        ZalvetroHomeData homeData = JsonUtility.FromJson<ZalvetroHomeData>(json);
        chickenList = homeData.animalList;
        chickenNumValue = chickenList.Length;
        bianbainValue = homeData.shitCount;
        foodValue = homeData.feedStat;
        EventCenter.Broadcast(MyEventType.GameChickenListRefresh);
    }


    /// <summary>
    /// 清理便便
    /// </summary>
    public void CleanBianBian()
    {
        // The count stops at zero, so cleaning with 0 left keeps it at 0.
        bianbainValue--;
        if (bianbainValue < 0)
        {
            bianbainValue = 0;
        }
    }

    /// <summary>
    /// 生成便便
    /// </summary>
    /// <returns></returns>
    public bool IsCreatBianBian()
    {
        bool creat = false;
        if (GetBianBianNum < 5)
        {
            // The integer Range excludes 6, so the chance is 1 in 5. The count is raised here, so
            // callers must not add to it again.
            if (UnityEngine.Random.Range(1, 6) == 1)
            {
                bianbainValue += 1;
                creat = true;
            }
        }
        return creat;
    }

    public bool IsCreatShengbing(int status)
    {
        bool sb = false;
        if (status == 1 && bianbainValue >= 1)
        {
            // The integer Range gives 1 to 10, a 10% chance, tried only for status 1 with at least
            // one dropping.
            if (UnityEngine.Random.Range(1, 11) == 1)
            {
                sb = true;
            }
        }
        return sb;
    }

    public bool IsCreatFanzao(int status)
    {
        bool fz = false;
        if (status == 1 && bianbainValue >= 1)
        {
            if (UnityEngine.Random.Range(1, 11) == 1)
            {
                fz = true;
            }
        }
        return fz;
    }

    /// <summary>
    /// 鸡吃食物转换为体重
    /// </summary>
    /// <returns></returns>
    public float GetEatFoodToWeight()
    {
        float eatNum = 0.3f;
        // Rolls 1 to 10: 1 gives 0.3 (10%), 2 or 3 gives 0.4 (20%), 10 gives 0.6 (10%), and any
        // other roll gives 0.5 (60%). The expected gain is 0.47.
        int rangeint = UnityEngine.Random.Range(1, 11);
        if (rangeint == 1)
        {
            eatNum = 0.3f;
        }
        else if (rangeint == 2 || rangeint == 3)
        {
            eatNum = 0.4f;
        }
        else if (rangeint == 10)
        {
            eatNum = 0.6f;
        }
        else
        {
            eatNum = 0.5f;
        }

        return eatNum;
    }

    /// <summary>
    /// 鸡吃超级食物转换为体重
    /// </summary>
    /// <returns></returns>
    public float GetEatSuperFoodToWeight()
    {
        float eatNum = 0.6f;
        // Rolls 1 to 10: 1 gives 0.6, 2 or 3 gives 0.8, 4 to 6 gives 1.0, and 7 to 10 gives 1.2,
        // for an expected 1.02.
        int rangeint = UnityEngine.Random.Range(1, 11);
        if (rangeint == 1)
        {
            eatNum = 0.6f;
        }
        else if (rangeint == 2 || rangeint == 3)
        {
            eatNum = 0.8f;
        }
        else if (rangeint == 4 || rangeint == 5 || rangeint == 6)
        {
            eatNum = 1f;
        }
        else
        {
            eatNum = 1.2f;
        }
        // Kept for GetChickenSuperFoodWeight to read later.
        superFoodWeight = eatNum;
        return eatNum;
    }


    /// <summary>
    /// 减去饲料
    /// </summary>
    public void GetEatFood()
    {
        // Subtracts 200 and stops at 0, so 350 becomes 150 and 150 becomes 0.
        foodValue -= 200;
        if (foodValue <= 0)
        {
            foodValue = 0;
        }
    }




    /// <summary>
    /// 生成鸡 添加列表
    /// </summary>
    public void GetCreatChicken(ChickenBean chicken)
    {
        if (chickenList == null)
        {
            chickenList = new ChickenBean[1];
            chickenList[0] = chicken;
        }
        else
        {
            // Copies to a list, appends, then replaces the array; chickenNumValue follows the new
            // length.
            List<ChickenBean> chickens = chickenList.ToList<ChickenBean>();
            chickens.Add(chicken);
            chickenList = chickens.ToArray();
        }
        chickenNumValue = chickenList.Length;

    }


    /// <summary>
    /// 上超鸡
    /// </summary>
    /// <param name="id">鸡的id</param>
    public void GetSellChicken(int id)
    {
        Debug.Log("1111鸡的数量" + chickenList.Length);
        if (chickenList != null)
        {
            List<ChickenBean> lists = chickenList.ToList<ChickenBean>();
            // The entry is found by id first. An unknown id yields null, and the list removes no
            // chicken.
            lists.Remove(GetChickenData(id));
            chickenList = lists.ToArray();
        }
        Debug.Log("2222鸡的数量" + chickenList.Length);
        chickenNumValue = chickenList.Length;
    }



    public Vector3 GetRewardShopPos
    {
        get
        {
            return ShopPos;
        }

        set
        {
            ShopPos = value;
        }
    }


    public int GetCdTime
    {
        get
        {
            return cdtime;
        }

        set
        {
            cdtime = value;
        }
    }

    public int Getusefeed
    {
        get
        {
            return usefeed;
        }

        set
        {
            usefeed = value;
        }
    }

    public int Getcleanshit
    {
        get
        {
            return cleanshit;
        }

        set
        {
            cleanshit = value;
        }
    }

    public int Getcleanbug
    {
        get
        {
            return cleanbug;
        }

        set
        {
            cleanbug = value;
        }
    }

    public int Getcleanfanzao
    {
        get
        {
            return cleanfanzao;
        }

        set
        {
            cleanfanzao = value;
        }
    }

    public int GetCreatChickenTimes
    {
        get
        {
            return creatchicken;
        }

        set
        {
            creatchicken = value;
        }
    }

    public int GetSellChickenTimes
    {
        get
        {
            return sellchicken;
        }

        set
        {
            sellchicken = value;
        }
    }


    public bool GetIsGuide
    {
        get
        {
            return isguide;
        }

        set
        {
            isguide = value;
        }
    }

    /// <summary>
    /// 是否满足爆饲料的概率
    /// </summary>
    public bool GetIsRewardFeed()
    {
        // Rolls 1 to 100 and succeeds on 1 to 10, a 10% chance.
        bool isFeed=UnityEngine.Random.Range(1, 101) <= 10;
        if (isFeed)
        {
            return true;
        }
        return false;
    }


}

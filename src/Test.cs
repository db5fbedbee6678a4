using LitJson;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A debug helper that loads a fixed farm and tests a random position step.
/// </summary>
public class Test : BaseBehaviour
{
    public GameObject ChickenListParent;
    //用来解决定位的随机问题
    int posX = 0;

    /// <summary>
    /// 创建小鸡
    /// </summary>
    public void OnClickCreatChicken()
    {
        //测试加载小鸡
        string json = @"{""animalList"":[{""currentWeight"":0.5,""desc"":"""",""id"":1,""status"":1,""weightLimit"":5}],""cage"":{""animalCount"":0,""animalLimit"":1,""nextWithdrawCash"":32,""withdrawCash"":30},""dailyClockInProgressData"":{""buttonText"":""赚金币"",""current"":0,""max"":10,""progressPer"":0,""progressText"":""0/10"",""title"":""获取10金币可完成今日打卡""},""shitCount"":1,""superFeedCount"":5}";
        GameDataControl.CreateInstance().RefreshChickenList(json);
    }

    /// <summary>
    /// Keeps drawing a new x in the range -300 to 299 until its offset from the last one is more
    /// than 50 in size.
    /// </summary>
    public void OnClickTestValue()
    {
        int nextX = 0;
        int offset=0;
        do
        {
            nextX = Random.Range(-300,300);
            Debug.Log("当前的位置"+posX+"随机到的下一个位置"+nextX);
            if (posX <= 0 && nextX <= 0)
            {
                offset = posX - nextX;
            }
            else
            {
                offset = posX - nextX;
            }

            Debug.Log("1这次移动差距是" + offset);
        } while (Mathf.Abs(offset) <= 50);

        posX = nextX;

        Debug.Log("2这次移动位置是" + posX);
    }
}

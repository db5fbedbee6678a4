/*
 * Asks the Android activity for the home data, and if that call throws it sends a fixed JSON
 * string through loadHomeSuccess instead. loadHomeSuccess passes the JSON to
 * GameDataControl.InitChickenList and then loads the "game" scene asynchronously while it fills
 * the loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    public Image loading_index;
    private AsyncOperation async;
    private float progressValue = 0;
    void Start()
	{
        try
        {    
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // An exception here, such as when no Android player is available, sends control to the
            // catch.
            jo.Call("getZalvetroHome",1);
        }
        catch
        {
            string jsonStr = @"{""animalList"":[{""currentWeight"":0.5,""desc"":"""",""id"":1,""status"":1,""weightLimit"":5}],""cage"":{""animalCount"":0,""animalLimit"":1,""nextWithdrawCash"":32,""withdrawCash"":30},""dailyClockInProgressData"":{""buttonText"":""赚金币"",""current"":0,""max"":10,""progressPer"":0,""progressText"":""0/10"",""title"":""获取10金币可完成今日打卡""},""shitCount"":1,""superFeedCount"":5}";
            loadHomeSuccess(jsonStr);
        }
    }

	public void loadHomeSuccess(string json) 
    {
			Debug.Log("LoadIng data Json:" + json);
    	    GameDataControl.CreateInstance().InitChickenList(json);
            StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync("game");
        // With activation held back, Unity's progress stops at 0.9 until activation is allowed.
        async.allowSceneActivation = false;//为false既不允许场景切换
        while (async.isDone == false)
        {
            if (async.progress < 0.9f)
            {
                progressValue = async.progress;
            }
            else
            {
                // Once progress reaches 0.9 the bar jumps to full: 0.45 shows 0.45, but 0.9 shows
                // 1.
                progressValue = 1f;
            }
            loading_index.fillAmount = progressValue;
            if (progressValue >= 0.9)//进度达到90%应该开始加载进度条了
            {
                // Activating the scene is what lets isDone become true and ends the loop.
                async.allowSceneActivation = true; //加载完毕，允许切换场景
            }
            yield return null;
        }
    }
}

/*
 * Drives each game job end to end through the Play helpers. Each test resets the game with Start,
 * usually from Home data in which chicken 1 is normal, 2 is sick and 3 is at its weight limit. It
 * then sends the host lines that name an object and a message, a wait or a screen size, and checks
 * the scene found by path, the shared game data and the printed log. Native calls show in that log
 * as "[android] name(args)" and sounds as "[sound] name". Log() empties what it returns, so a
 * check sees only output since the call before.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test a job of the game, driven as the example drives it.</summary>
public class JobTests
{
    [Fact]
    public void LoadingAsksForTheHomeDataFillsTheBarAndLoadsTheGame()
    {
        // Start(null) skips the loading answer, so the loading scene is still up. The reply is
        // then sent by hand, and two frames pass for the bar to reach full before a one-second
        // wait swaps in the game scene.
        Start(null);
        Assert.Contains("[android] getZalvetroHome(1)", Log());
        Run("Loading loadHomeSuccess " + Home());
        Image bar = Find("Loading/loading_index").GetComponent<Image>();
        Engine.Frame();
        Engine.Frame();
        Assert.Equal(1, bar.fillAmount);
        Run("wait 1");
        Assert.Null(Find("Loading"));
        Assert.NotNull(Find("Chicken003"));
    }

    [Fact]
    public void WithoutAnActivityTheBuiltInHomeDataLoads()
    {
        // With android false, Host.Start gets null instead of its call printer, so the stub's
        // AndroidJavaObject.Call throws; the test expects the built-in home data then: one chicken
        // and one dropping.
        Start(null, android: false);
        Run("wait 1");
        Assert.NotNull(Find("Chicken001"));
        Assert.Null(Find("Chicken002"));
        Assert.NotNull(Find("BianBian001"));
        Assert.Null(Find("BianBian002"));
    }

    [Fact]
    public void TheCoopIsBuiltFromTheHomeData()
    {
        Start(Home(chickens: Bean(1, 0.5, 1) + "," + Bean(2, 1.2, 2) + "," + Bean(3, 3.4, 3) + "," + Bean(4, 5, 4)));
        // shitCount defaults to 2 in Home, so droppings 1 and 2 exist but not 3.
        Assert.NotNull(Find("BianBian002"));
        Assert.Null(Find("BianBian003"));
        string[] buttons = { "btn_eat", "btn_cure", "btn_calm", "btn_cage" };
        // Statuses 1 to 4 each show only the matching one of the eat, cure, calm and cage buttons
        // at alpha 1; for id 3 the expected row is 0, 0, 1, 0.
        for (int id = 1; id <= 4; id++)
            Assert.Equal(buttons.Select((b, i) => i == id - 1 ? 1f : 0f), buttons.Select(b => Alpha(id, b)));
        // Weight 0.5 of weightLimit 5 gives a 0.1 fill.
        Assert.Equal(0.1f, Find("Chicken001/Chicken/StatusPos/weight_bar").GetComponent<Image>().fillAmount);
        Assert.Equal("0.5斤", Text("Chicken001/Chicken/StatusPos/weight"));
        // Chicken003 weighs 3.4 here, and the test pins its body scale to 1.3 and its status
        // holder to height 30.
        Assert.Equal(1.3f, Find("Chicken003/Chicken").transform.localScale.x);
        Assert.Equal(1.3f, Find("Chicken003/Chicken").transform.localScale.z);
        Assert.Equal(30, Find("Chicken003/Chicken/StatusPos").transform.localPosition.y);
        // newUserGuide is false, so the first guide step never shows.
        Assert.Null(Find("step_creat_chicken"));
    }

    [Fact]
    public void ChickensWanderFacingTheirWayButNotWhileSick()
    {
        Start(Home());
        Transform walker = Find("Chicken001").transform, sick = Find("Chicken002").transform;
        Vector3 before = walker.localPosition, sickAt = sick.localPosition;
        Engine.Frame();
        Assert.NotEqual(before.x, walker.localPosition.x);
        Transform body = Find("Chicken001/Chicken").transform;
        // Moving right means 180 degrees about y and moving left means 0.
        Assert.Equal(walker.localPosition.x > before.x ? 180 : 0, body.rotation.eulerAngles.y);
        Run("wait 20");
        // After 20 seconds the body's local z stays within 3 of |y + 1000|, so its depth follows
        // the walker's height.
        Assert.InRange(body.localPosition.z - Mathf.Abs(walker.localPosition.y + 1000), -3, 3);
        // Chicken 2 has status 2 and must not have moved at all.
        Assert.Equal(sickAt, sick.localPosition);
    }

    [Fact]
    public void AddingAChickenAsksTheNativeSideThenGrowsItIn()
    {
        Start(Home());
        Run("GamePrefabsCreat OnCreatLittleChicken");
        // The native request comes before the button sound. The chicken only appears once the
        // native reply CreatNewChicken arrives with bean 4.
        Assert.Contains("[android] addchicken()\n[sound] button", Log());
        Run("GamePrefabsCreat CreatNewChicken " + Bean(4, 0.7, 1));
        Assert.Contains("[android] useGuide()", Log());
        Transform chicken = Find("Chicken004").transform;
        // While it grows in, the scale is strictly between 0 and 1; half a second later it is 1,
        // and the count is 3 + 1 = 4.
        Assert.InRange(chicken.localScale.x, 0.01f, 0.99f);
        Run("wait 0.5");
        Assert.Equal(1, chicken.localScale.x);
        Assert.Equal("0.7斤", Text("Chicken004/Chicken/StatusPos/weight"));
        Assert.Equal(4, Data.GetChickenCurrentNum);
    }

    [Fact]
    public void FeedingAsksForFeedThenTheChickenEatsAndGains()
    {
        Start(Home());
        Run("Chicken001/Chicken OnClickEatFood");
        Assert.Contains("[android] useFeed(1)", Log());
        Run("GamePrefabsCreat EatFoodChicken 1:1");
        // While it eats, the eat button is hidden and the chicken stays where it is.
        Assert.Equal(0, Alpha(1, "btn_eat"));
        Vector3 at = Find("Chicken001").transform.localPosition;
        Run("wait 0.5");
        Assert.Equal(at, Find("Chicken001").transform.localPosition);
        Run("wait 0.6");
        // Feed drops from 1000 to 800. The gain over 0.5, written to one decimal, must be one of
        // 0.3 to 0.6 and must end the toast text.
        Assert.Equal(800, Data.GetFoodNum);
        string gain = (Chicken(1).currentWeight - 0.5).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
        Assert.Contains(gain, "0.3 0.4 0.5 0.6");
        Assert.EndsWith("增加" + gain + "斤", Text("Toast001/Text"));
        Assert.Equal(1, Alpha(1, "btn_eat"));
        // The stored weight is printed with the round-trip "R" format, so the log holds its exact
        // value.
        Assert.Contains("[android] storeAnimal([{\"id\":1,\"currentWeight\":" + Chicken(1).currentWeight.ToString("R"), Log());
    }

    [Fact]
    public void SuperFeedFeedsEveryNormalChickenAndStartsTheCooldown()
    {
        // The native list may hold a null entry, which is skipped.
        Start(Home(shit: 1, chickens: "null," + Bean(1, 0.5, 1) + "," + Bean(2, 1.2, 1) + "," + Bean(3, 2, 2)));
        // ifuseSuperFeed only asks the native side. The feed is used when useSuperFeed comes back,
        // which logs the event first and then useSuperFeed(1).
        Run("UnityToOriginal ifuseSuperFeed");
        Assert.Contains("[android] ifuseSuperFeed()", Log());
        Run("UnityToOriginal useSuperFeed");
        Assert.Contains("[android] GameEvent(usesuperfeed,使用超级饲料点击)\n[android] useSuperFeed(1)", Log());
        Run("GamePrefabsCreat EatSuperFoodChicken", "wait 1.5");
        // Only status-1 chickens 1 and 2 gain the shared random amount; chicken 3 (status 2) stays
        // at 2, and a single storeAnimal call covers them.
        float gain = Data.GetChickenSuperFoodWeight;
        Assert.InRange(gain, 0.6f, 1.2f);
        Assert.Equal(0.5 + gain, Chicken(1).currentWeight);
        Assert.Equal(1.2 + gain, Chicken(2).currentWeight);
        Assert.Equal(2, Chicken(3).currentWeight);
        Assert.Equal(1, Count(Log(), "storeAnimal"));
        Image cooldown = Find("proceessuperfeed").GetComponent<Image>();
        // With GetCdTime set to 60 by Start, the bar reads 59/60 here, to three decimals.
        Assert.Equal(59f / 60, cooldown.fillAmount, 3);
        // After 60 more seconds the cooldown counter is back at 60.
        Run("wait 60");
        Assert.Equal(60, Data.GetCdTime);
        // Without a cooldown bar the cooldown still ends.
        Find("GamePrefabsCreat").GetComponent<GamePrefabsCreat>().proceessuperfeed = null;
        Run("GamePrefabsCreat EatSuperFoodChicken", "wait 61");
        Assert.Equal(60, Data.GetCdTime);
    }

    [Fact]
    public void CuringASickChickenReportsAndRewards()
    {
        Start(Home());
        // Chicken 2 starts sick. After 1.1 s it is normal (status 1), shows the eat button again,
        // and is both stored and reported as healed.
        Run("Chicken002/Chicken OnClickShengbing", "wait 1.1");
        Assert.Equal(1, Chicken(2).status);
        Assert.Equal(1, Alpha(2, "btn_eat"));
        string log = Log();
        Assert.Contains("[android] storeAnimal(", log);
        Assert.Contains("[android] GameEvent(heal_success,治疗成功)", log);
    }

    [Fact]
    public void CalmingARestlessChickenReportsAndRewards()
    {
        Start(Home(chickens: Bean(1, 0.5, 3)));
        // A lone chicken with status 3 is calmed the same way and reported under its own event
        // name.
        Run("Chicken001/Chicken OnClickFanzao", "wait 1.1");
        Assert.Equal(1, Chicken(1).status);
        string log = Log();
        Assert.Contains("[android] storeAnimal(", log);
        Assert.Contains("[android] GameEvent(killMosquitoes_success,拍蚊子成功)", log);
    }

    [Fact]
    public void ANormalChickenInADirtyCoopFallsIll()
    {
        Start(Home(chickens: Bean(1, 0.5, 1)));
        // Waits one game minute at a time, at most 20, until chicken 1 leaves status 1 in a coop
        // with the default two droppings. It must then be 2 or 3, and be printed with that status.
        for (int minute = 0; minute < 20 && Chicken(1).status == 1; minute++) Run("wait 60");
        Assert.Contains(Chicken(1).status, new[] { 2, 3 });
        Assert.Contains("\"status\":" + Chicken(1).status, Log());
    }

    [Fact]
    public void ChickensLeaveDroppings()
    {
        Start(Home(shit: 0, chickens: Bean(1, 0.5, 1)));
        // Starts with no droppings and waits up to 20 game minutes for the first one. The native
        // count is raised to 1 before the dropping sound plays, and the dropping lands with x
        // under 200 and y above -100.
        for (int minute = 0; minute < 20 && Data.GetBianBianNum == 0; minute++) Run("wait 60");
        string log = Log();
        Assert.Contains("[android] addshit(1)\n[sound] dropping", log);
        Vector3 at = Find("BianBian001").transform.localPosition;
        Assert.True(at.x < 200 && at.y > -100);
    }

    [Fact]
    public void CleaningADroppingReportsIt()
    {
        Start(Home());
        // Of the two default droppings, cleaning the first leaves a count of 1. The log shows the
        // task report, then the new count, then the event.
        Run("BianBian001 OnClickBianBian", "wait 0.5");
        Assert.Equal(1, Data.GetBianBianNum);
        Assert.Null(Find("BianBian001"));
        Assert.Equal("鸡窝干净一些了", Text("Toast001/Text"));
        Assert.Contains("[android] taskReport(bianbian)\n[android] addshit(1)\n[android] GameEvent(clearStool_success,清理便便成功)", Log());
    }

    [Fact]
    public void AGrownChickenFliesToTheShopAndLeaves()
    {
        Start(Home());
        // Chicken 1 is under its limit, so selling it leaves it in place. Chicken 3, at weight 5
        // of 5, is first sent to the cage on the native side.
        Run("GamePrefabsCreat SellChicken 1", "wait 1.1");
        Assert.NotNull(Find("Chicken001"));
        Run("Chicken003/Chicken OnClickChulan");
        Assert.Contains("[android] addTocage(3)", Log());
        Run("GamePrefabsCreat SellChicken 3", "wait 0.5");
        Transform chicken = Find("Chicken003").transform;
        // Half a second in, it is shrinking and flying: scale 0.3 to 0.99 and height 1 to 699. By
        // 1.1 s it and its data are gone, leaving 2.
        Assert.InRange(chicken.localScale.x, 0.3f, 0.99f);
        Assert.InRange(chicken.position.y, 1, 699);
        Run("wait 0.6");
        Assert.Null(Find("Chicken003"));
        Assert.Null(Chicken(3));
        Assert.Equal(2, Data.GetChickenCurrentNum);
    }

    [Fact]
    public void TheWithdrawPanelShowsTheHomeData()
    {
        Start(Home());
        Assert.Contains("[android] getZalvetroHome(2)", Log());
        // The reply carries feed 600. With withdrawCash 30 and nextWithdrawCash 50, cage 3 of 5
        // and next limit 10, the texts are 0.3元 and 0.5元, 5 − 3 = 2 chickens still needed, 3/10,
        // task 1/3, clock-in 2/10 and 600g.
        Run("WithDrawControl onGetZalvetroHomeDataResult " + Home(feed: 600), "wait 1");
        string[] texts = { "cashStrTv", "tv_condition", "wdText", "nextCashStrTv", "nextWdText", "feedTaskText", "clockWithDrawText", "ownFeedText" };
        Assert.Equal(new[] { "0.3元", "还需要2只鸡", "3 <color=#722E01>/5</color> ", "0.5元", "3/10", "1/3", "2/10", "600g" },
            texts.Select(t => Text("WithDrawControl/" + t)));
        // The fills use the same counts: 3/5 = 0.6 and 3/10 = 0.3. The withdraw button's animator
        // is stopped (speed 0) while the add-chicken one plays.
        Assert.Equal(0.6f, Find("WithDrawControl/ProGreed").GetComponent<Image>().fillAmount);
        Assert.Equal(0.3f, Find("WithDrawControl/nextCurrentProcess").GetComponent<Image>().fillAmount);
        Assert.Equal(0, Find("WithDrawControl/btn_withdraw").GetComponent<Animator>().speed);
        Assert.Equal(1, Find("WithDrawControl/btn_addchicken").GetComponent<Animator>().speed);
    }

    [Fact]
    public void WithdrawAsksForTheCashOnceTheCageIsFull()
    {
        Start(Home());
        // At 3 of 5, the withdraw tap only makes the native WihtDraw() request.
        Run("WithDrawControl onGetZalvetroHomeDataResult " + Home(), "WithDrawControl wihtdraw");
        Assert.Contains("[android] WihtDraw()", Log());
        // Once animalCount reaches the limit of 5, the condition reads 可提现, and the tap sends doWd
        // with wdId 7 from Home.
        Run("WithDrawControl onGetZalvetroHomeDataResult " + Home(count: 5), "wait 0.1");
        Assert.Equal("可提现", Text("WithDrawControl/tv_condition"));
        Run("WithDrawControl wihtdraw");
        Assert.Contains("[android] doWd(7)", Log());
    }

    [Fact]
    public void NativeEntriesCallTheNativeSide()
    {
        Start(Home());
        // Each entry is checked by its run of log lines in call order; some entries log an event
        // before the call and some play the button sound after it.
        Run("UnityToOriginal onClickClockInMakeMoney", "UnityToOriginal onClickGetFeed", "UnityToOriginal clickFlyBox",
            "UnityToOriginal clickSeeting", "UnityToOriginal onClickDailyCash", "UnityToOriginal feedEnough");
        string log = Log();
        Assert.Contains("[android] GameEvent(daka_click,打卡入口点击)\n[android] clockInMakeMoney()", log);
        Assert.Contains("[android] GameEvent(renwu_click,领饲料任务入口点击)\n[android] getFeed()\n[sound] button", log);
        Assert.Contains("[android] clickFlyBox()\n[sound] button\n[android] clickSeeting()\n[sound] button\n[android] onClickDailyCash()", log);
        Assert.Contains("[android] GameEvent(renwu_click,饲料不足点击)", log);
        // feedEnough shows the feed held, 1000 from Home, in a toast.
        Assert.Equal("当前拥有饲料数量1000g", Text("Toast001/Text"));
    }

    [Fact]
    public void RefreshingTheListKeepsOnlyItsChickens()
    {
        Start(Home());
        // The test refresh keeps only chicken 1 of the three, sets the count to 1 and logs 刷新鸡1.
        Run("Test OnClickCreatChicken");
        Assert.NotNull(Find("Chicken001"));
        Assert.Null(Find("Chicken002"));
        Assert.Null(Find("Chicken003"));
        Assert.Equal(1, Data.GetChickenCurrentNum);
        Assert.Contains("刷新鸡1", Log());
    }

    [Fact]
    public void AToastShowsForASecondThenGoesBackToThePool()
    {
        Start(Home());
        // The toast is still there at 0.9 s and gone at 1.0 s. A second toast reuses Toast001
        // rather than making Toast002.
        Run("UnityToOriginal feedEnough", "wait 0.9");
        Assert.NotNull(Find("Toast001"));
        Run("wait 0.1");
        Assert.Null(Find("Toast001"));
        Run("UnityToOriginal feedEnough");
        Assert.NotNull(Find("Toast001"));
        Assert.Null(Find("Toast002"));
    }

    [Fact]
    public void SoundsPlayUnlessTheMusicSettingIsOff()
    {
        Start(Home());
        Run("Chicken001/Chicken OnMouseDown");
        Assert.Contains("[sound] crow", Log());
        // Music tag 1 mutes both the crow and the button sound.
        SaveData.GetIns().setMusicTag(1);
        Run("Chicken001/Chicken OnMouseDown", "UnityToOriginal clickFlyBox");
        Assert.DoesNotContain("[sound]", Log());
    }

    [Fact]
    public void CameraAndCanvasFollowTheScreen()
    {
        Start(null);
        // At 1536×2048 the expected size 8.889 is 5 × 1920/1080, with match 1. At 1080×2340 it is
        // 5 × 2340/1080 = 10.833, with match 0. Going back gives the first values again.
        Run("screen 1536 2048", "Loading loadHomeSuccess " + Home(), "wait 1");
        Camera camera = Find("Main Camera").GetComponent<Camera>();
        CanvasScaler canvas = Find("Canvas").GetComponent<CanvasScaler>();
        Assert.Equal(8.889f, camera.orthographicSize, 3);
        Assert.Equal(1, canvas.matchWidthOrHeight);
        Assert.Equal(new Vector2(1080, 1920), canvas.referenceResolution);
        Run("screen 1080 2340");
        Assert.Equal(10.833f, camera.orthographicSize, 3);
        Assert.Equal(0, canvas.matchWidthOrHeight);
        Run("screen 1536 2048");
        Assert.Equal(8.889f, camera.orthographicSize, 3);
        Assert.Equal(1, canvas.matchWidthOrHeight);
    }

    [Fact]
    public void TheGuideLeadsFromCreatingToWithdrawing()
    {
        // Guide on, with no chickens and no droppings: the first step shows until a chicken is
        // made, and then a guide hand sits on that chicken.
        Start(Home(shit: 0, guide: true, chickens: ""));
        Assert.NotNull(Find("step_creat_chicken"));
        Run("GamePrefabsCreat CreatNewChicken " + Bean(1, 0.5, 1), "wait 0.5");
        Assert.Null(Find("step_creat_chicken"));
        Assert.NotNull(Find("Chicken001/Chicken/GuideHand"));
        // Discards earlier output, so the next check sees only this tap.
        Log();
        Run("GamePrefabsCreat OnCreatLittleChicken");
        // During the guide, the add-chicken tap makes no native addchicken call.
        Assert.DoesNotContain("addchicken", Log());
        Run("GamePrefabsCreat EatFoodChicken 1:1", "wait 1.1");
        Assert.NotNull(Find("step_use_super_feed"));
        Run("UnityToOriginal ifuseSuperFeed");
        // In the guide, super feed is asked for with 0 rather than 1. It brings chicken 1 to its
        // limit of 5, and the sell step shows.
        Assert.Contains("[android] useSuperFeed(0)", Log());
        Run("GamePrefabsCreat EatSuperFoodChicken", "wait 1.1");
        Assert.Equal(5, Chicken(1).currentWeight);
        Assert.NotNull(Find("img_sell_chicken"));
        Assert.NotNull(Find("Chicken001/Chicken/GuideHand"));
        Run("GamePrefabsCreat SellChicken 1", "wait 1.1");
        // Selling leads to the withdraw step. Withdrawing ends the guide, leaves getAddChicken at
        // 0 and reports useGuide.
        Assert.NotNull(Find("step_with_draw"));
        Run("WithDrawControl wihtdraw");
        Assert.Null(Find("step_with_draw"));
        Assert.False(Data.GetIsGuide);
        Assert.Equal(0, SaveData.GetIns().getAddChicken());
        Assert.Contains("[android] useGuide()", Log());
    }

    [Fact]
    public void TheStepTesterLogsAStepOfMoreThan50()
    {
        Start(Home());
        Run("Test OnClickTestValue");
        string log = Log();
        // Takes the text after the last "1这次移动差距是", up to the end of that line, as the step size.
        string step = log.Split("1这次移动差距是").Last().Split('\n')[0];
        Assert.True(Mathf.Abs(int.Parse(step)) > 50);
        Assert.Contains("2这次移动位置是", log);
    }

    [Fact]
    public void TheLittleAnimationWalksForward()
    {
        Start(Home());
        // Engine.Show holds the Animator's Describe text: no clip played ("-"), speed 1, and
        // floats moveX 0 and moveY 1.
        Assert.Contains("littleanimation (0, 0) animator - x1 moveX=0 moveY=1", Engine.Show());
    }
}

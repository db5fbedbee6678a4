/*
 * Drives the game through the Play helpers and checks three things: the native calls written to
 * the log, the toast texts and the state held in Data. Most tests start a scene from a home
 * payload and then run click or method steps, with "wait" steps in between. They then count or
 * match lines in the log. The last three tests call Data and EventCenter directly, without running
 * a scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// The toast text expected from each action that is refused because the coop is too dirty.
    /// </summary>
    const string Dirty = "鸡窝太脏了，赶紧清理一下吧";

    [Fact]
    public void OverThreeDroppingsBlockFeedingAddingAndTheCageAndThreeBlockSuperFeed()
    {
        // Four droppings is one over the limit, so feeding, adding a chicken and caging are all
        // refused.
        Start(Home(shit: 4));
        Run("Chicken001/Chicken OnClickEatFood", "GamePrefabsCreat OnCreatLittleChicken", "Chicken003/Chicken OnClickChulan");
        string log = Log();
        Assert.DoesNotContain("useFeed", log);
        Assert.DoesNotContain("addchicken", log);
        Assert.DoesNotContain("addTocage", log);
        // Each refused action raises a new toast, Toast001 to Toast003, and all three carry the
        // same text.
        Assert.Equal(new[] { Dirty, Dirty, Dirty }, new[] { 1, 2, 3 }.Select(i => Text($"Toast00{i}/Text")));
        // With exactly three droppings the first three actions go through, but super feed is still
        // refused and shows its own toast, so its limit of three is inclusive.
        Start(Home(shit: 3));
        Run("Chicken001/Chicken OnClickEatFood", "GamePrefabsCreat OnCreatLittleChicken", "Chicken003/Chicken OnClickChulan", "UnityToOriginal useSuperFeed");
        log = Log();
        Assert.Contains("[android] useFeed(1)", log);
        Assert.Contains("[android] addchicken()", log);
        Assert.Contains("[android] addTocage(3)", log);
        Assert.DoesNotContain("useSuperFeed(", log);
        Assert.Equal("鸡窝太脏了,赶紧清理一下吧", Text("Toast001/Text"));
    }

    [Fact]
    public void FeedingWithoutEnoughFeedOpensTheNativeDialog()
    {
        // A feed count of 199 falls short of one feeding, so the click logs the tracking event and
        // then the dialog call, in that order, and no feed is used.
        Start(Home(feed: 199));
        Run("Chicken001/Chicken OnClickEatFood");
        string log = Log();
        Assert.Contains("[android] GameEvent(renwu_click,饲料不足点击)\n[android] showFeedNotEnough()", log);
        Assert.DoesNotContain("useFeed", log);
    }

    [Fact]
    public void EveryFifthFeedCageAndCreationGoesThroughAVideoButNotInTheGuide()
    {
        foreach (bool guide in new[] { false, true })
        {
            Start(Home(guide: guide));
            for (int i = 0; i < 5; i++)
                Run("Chicken001/Chicken OnClickEatFood", "Chicken003/Chicken OnClickChulan", "GamePrefabsCreat CreatNewChicken " + Bean(10 + i, 0.5, 1));
            string log = Log();
            // Outside the guide, the fifth of the five feeds is logged as useFeedLookVideo instead
            // of useFeed, which gives 4 plus 1. Caging logs addTocage all five times and only adds
            // one video request. In the guide, all five feeds are plain and no video is requested.
            Assert.Equal(guide ? 5 : 4, Count(log, "[android] useFeed(1)"));
            Assert.Equal(guide ? 0 : 1, Count(log, "[android] useFeedLookVideo(1)"));
            Assert.Equal(5, Count(log, "[android] addTocage(3)"));
            Assert.Equal(guide ? 0 : 1, Count(log, "[android] HaveToLookVideo(reward_chickenOut)"));
            Assert.Equal(guide ? 0 : 1, Count(log, "[android] HaveToLookVideo(reward_addChicken)"));
        }
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(10, 1)]
    public void CuringCalmingAndCleaningGiveALuckyRewardOrEveryNthAVideo(int seed, int lucky)
    {
        // The two chickens with status 2 are cured with OnClickShengbing and the two with status 3
        // with OnClickFanzao, and three droppings are cleaned.
        string chickens = Bean(1, 0.5, 2) + "," + Bean(2, 0.5, 2) + "," + Bean(3, 0.5, 3) + "," + Bean(4, 0.5, 3);
        Start(Home(shit: 3, chickens: chickens), seed);
        // The waits let delayed handlers finish before the log is read.
        Run("Chicken001/Chicken OnClickShengbing", "Chicken002/Chicken OnClickShengbing", "Chicken003/Chicken OnClickFanzao",
            "Chicken004/Chicken OnClickFanzao", "wait 1.1", "BianBian001 OnClickBianBian", "BianBian002 OnClickBianBian", "BianBian003 OnClickBianBian", "wait 0.6");
        string log = Log();
        Assert.Equal(lucky, Count(log, "[android] luckyReward()"));
        // The lucky reward and the heal video exclude each other: seed 10 gives one lucky reward
        // and no heal video, while seed 1 gives the reverse.
        Assert.Equal(1 - lucky, Count(log, "[android] HaveToLookVideo(reward_heal)"));
        Assert.Equal(1, Count(log, "[android] HaveToLookVideo(reward_killMosquitoes)"));
        Assert.Equal(1, Count(log, "[android] HaveToLookVideo(reward_clearStool)"));
    }

    [Fact]
    public void SuperFeedChecksTheCooldownThenTheDirtThenForANormalChicken()
    {
        // Super food was eaten first, so the cooldown message still shows after cleaning a
        // dropping has brought the count down to one.
        Start(Home(shit: 2));
        Run("GamePrefabsCreat EatSuperFoodChicken", "wait 1", "BianBian001 OnClickBianBian", "UnityToOriginal useSuperFeed");
        Assert.Contains("\"超级饲料处于冷却中\"", Engine.Show());
        // Without the cooldown, three droppings give the dirt toast. In the next case two
        // droppings pass, but chicken 2 at status 4 fails the normal-chicken check.
        Start(Home(shit: 3, chickens: Bean(1, 0.5, 2)));
        Run("UnityToOriginal useSuperFeed");
        Assert.Equal("鸡窝太脏了,赶紧清理一下吧", Text("Toast001/Text"));
        Start(Home(shit: 2, chickens: Bean(1, 0.5, 2) + "," + Bean(2, 5, 4)));
        Run("UnityToOriginal useSuperFeed");
        Assert.Equal("鸡的状态异常,快去看看吧", Text("Toast001/Text"));
        Assert.DoesNotContain("useSuperFeed(", Log());
    }

    [Fact]
    public void TheEatPayloadSaysWhetherFeedIsUsedAndFiveJinIsGrown()
    {
        // The bare id payload leaves the weight at 4.7. The "1:0" form grows it to at least 5,
        // which gives status 4 and shows btn_cage at full alpha.
        Start(Home(chickens: Bean(1, 4.7, 1)));
        Run("GamePrefabsCreat EatFoodChicken 1", "wait 1.1");
        Assert.Equal(4.7, Chicken(1).currentWeight);
        Run("GamePrefabsCreat EatFoodChicken 1:0", "wait 1.1");
        Assert.Equal(1000, Data.GetFoodNum);
        Assert.True(Chicken(1).currentWeight >= 5);
        Assert.Equal(4, Chicken(1).status);
        Assert.Equal(1, Alpha(1, "btn_cage"));
    }

    [Fact]
    public void ABroadcastReachesEveryListenerEvenOneRemovedOnTheWay()
    {
        // Start(null) loads no home payload, so only the event centre is exercised.
        Start(null);
        var heard = new List<int>();
        Action<int> second = v => heard.Add(-v);
        Action<int> first = v =>
        {
            heard.Add(v);
            EventCenter.RemoveListener(MyEventType.AddShit, second);
        };
        EventCenter.AddListener(MyEventType.AddShit, first);
        EventCenter.AddListener(MyEventType.AddShit, second);
        // The first listener removes the second while 3 is being broadcast, yet the second still
        // hears 3 as -3. Only the first hears 4, and once it is removed nothing hears 5.
        EventCenter.Broadcast(MyEventType.AddShit, 3);
        EventCenter.Broadcast(MyEventType.AddShit, 4);
        EventCenter.RemoveListener(MyEventType.AddShit, first);
        EventCenter.Broadcast(MyEventType.AddShit, 5);
        Assert.Equal(new[] { 3, -3, 4 }, heard);
    }

    [Fact]
    public void TheChickenListGrowsChangesShrinksAndReportsAsJson()
    {
        Data.InitChickenList(Home(chickens: Bean(1, 0.5, 1)));
        Data.GetCreatChicken(JsonUtility.FromJson<ChickenBean>(Bean(2, 1, 2)));
        Assert.Equal(2, Data.GetChickenCurrentNum);
        Data.UpdateChickenList(new ChickenBean { id = 2, currentWeight = 3, weightLimit = 5, status = 1, desc = "" });
        // An update for id 9, which is not in the list, leaves the list unchanged.
        Data.UpdateChickenList(new ChickenBean { id = 9 });
        Data.GetSellChicken(1);
        Assert.Equal(1, Data.GetChickenCurrentNum);
        // Only chicken 2 remains, carrying its updated values, and its whole-number floats are
        // written as 3.0 and 5.0.
        Assert.Equal("[{\"id\":2,\"currentWeight\":3.0,\"weightLimit\":5.0,\"status\":1,\"desc\":\"\"}]", Data.GetReportJson());
        Data.GetSellChicken(2);
        // An empty list reports as an empty string, not as "[]".
        Assert.Equal("", Data.GetReportJson());
    }

    [Fact]
    public void OnlyANormalChickenInADirtyCoopFallsIllAndDroppingsStopAtFive()
    {
        Data.InitChickenList(Home(shit: 0));
        // With no droppings, status 1 never falls ill in 200 rolls. With one dropping, status 2
        // still never does, but status 1 does at least once.
        Assert.DoesNotContain(true, Enumerable.Range(0, 200).Select(_ => Data.IsCreatShengbing(1)));
        Data.GetBianBianNum = 1;
        Assert.DoesNotContain(true, Enumerable.Range(0, 200).Select(_ => Data.IsCreatShengbing(2)));
        Assert.Contains(true, Enumerable.Range(0, 200).Select(_ => Data.IsCreatShengbing(1)));
        // Two hundred rolls leave the dropping count capped at five.
        for (int i = 0; i < 200; i++) Data.IsCreatBianBian();
        Assert.Equal(5, Data.GetBianBianNum);
    }
}

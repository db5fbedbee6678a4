/// <summary>
/// 事件类型
/// </summary>
public enum MyEventType
{
    GameChickenListRefresh,
    GameChickenReward,
    GameChickenEatFood,
    GameChickenEatSuperFood,
    GameChickenEatSuperFoodEnd,
    UseFeed,
    FeedEnough,
    AddToCage,
    AddAnimal,
    AddShit,
    CreatBianBian,
    CleanShit,
    CleanBug,
    CleanFanZao,
    TaskReport,
    Store,
    UseGuide,
    UseSuperFeed,
    RecordCreatChickenTimes,
}

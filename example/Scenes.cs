// The host's part: the objects of scenes "loading" and "game" and the pool's templates, as the
// Unity editor's scenes and prefabs would hold them.
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["loading"] = BuildLoading;
        Engine.scenes["game"] = BuildGame;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static T Ui<T>(string name, Transform parent) where T : Component => Obj(name, parent).AddComponent<T>();

    static void BuildLoading()
    {
        var loading = Obj("Loading").AddComponent<Loading>();
        loading.loading_index = Ui<Image>("loading_index", loading.transform);
        loading.loading_index.fillAmount = 0;
    }

    static void BuildGame()
    {
        var music = Obj("Music_Background").AddComponent<MusicPlayerControl>();
        music.btnClickAudio = new AudioClip("button");
        music.crowAudio = new AudioClip("crow");
        music.shitAudio = new AudioClip("dropping");
        Obj("UnityToOriginal").AddComponent<UnityToOriginal>();

        var pool = Obj("GameObjectPool").AddComponent<SpawnPool>();
        pool.prefabs["Chicken"] = Chicken();
        pool.prefabs["BianBian"] = BianBian();
        pool.prefabs["Toast"] = Toast();

        var creat = Obj("GamePrefabsCreat").AddComponent<GamePrefabsCreat>();
        creat.BianBianParent = Obj("BianBianParent");
        creat.ChickenListParent = Obj("ChickenListParent");
        creat.CreatChickenStart = Obj("CreatChickenStart", null, -400, -700);
        creat.ChickenShop = Obj("ChickenShop", null, 400, 700);
        creat.proceessuperfeed = Ui<Image>("proceessuperfeed", null);
        creat.proceessuperfeed.fillAmount = 0;
        var guide = Obj("guide").AddComponent<guide>();
        guide.step_creat_chicken = creat.step_creat_chicken = Obj("step_creat_chicken", active: false);
        guide.step_get_feed = creat.step_feed_chicken = Obj("step_feed_chicken", active: false);
        guide.step_use_super_feed = creat.step_use_super_feed = Obj("step_use_super_feed", active: false);
        creat.img_sell_chicken = Obj("img_sell_chicken", active: false);
        guide.step_with_draw = creat.step_with_draw = Obj("step_with_draw", active: false);

        var wd = Obj("WithDrawControl").AddComponent<WithDrawControl>();
        Transform w = wd.transform;
        wd.cashStrTv = Ui<Text>("cashStrTv", w);
        wd.wdText = Ui<Text>("wdText", w);
        wd.tv_condition = Ui<Text>("tv_condition", w);
        wd.ProGreed = Ui<Image>("ProGreed", w);
        wd.ProGray = Ui<Image>("ProGray", w);
        wd.nextMaxProcess = Ui<Image>("nextMaxProcess", w);
        wd.nextCurrentProcess = Ui<Image>("nextCurrentProcess", w);
        wd.nextWdText = Ui<Text>("nextWdText", w);
        wd.nextCashStrTv = Ui<Text>("nextCashStrTv", w);
        wd.feedTaskText = Ui<Text>("feedTaskText", w);
        wd.clockWithDrawText = Ui<Text>("clockWithDrawText", w);
        wd.ownFeedText = Ui<Text>("ownFeedText", w);
        wd.btn_withdraw = Ui<Button>("btn_withdraw", w);
        wd.btn_withdraw.gameObject.AddComponent<Animator>();
        wd.btn_addchicken = Ui<Button>("btn_addchicken", w);
        wd.btn_addchicken.gameObject.AddComponent<Animator>();
        wd.red_package = Ui<Image>("red_package", w);
        wd.red_package.gameObject.AddComponent<Animator>();
        wd.step_with_draw = creat.step_with_draw;

        Obj("ToastUtil").AddComponent<ToastUtil>().ToastParent = Obj("ToastParent");
        Obj("Main Camera").AddComponent<AdaptationCamera2D>();
        Obj("Canvas").AddComponent<AdaptationCanvas>();
        Obj("Test").AddComponent<Test>().ChickenListParent = creat.ChickenListParent;
        Obj("Flybox").AddComponent<Flybox>();
        Obj("ValueDataControl").AddComponent<ValueDataControl>();
        var little = Obj("littleanimation");
        little.AddComponent<Animator>();
        little.AddComponent<littleanimation>();
    }

    /// <summary>A root holding the chicken, its status buttons, weight bar, guide hand and four
    /// effects whose clips end in ChickenStatusAnim's *End methods.</summary>
    static Transform Chicken()
    {
        var root = Engine.Prefab(Obj("Chicken"));
        var go = Obj("Chicken", root.transform);
        go.AddComponent<Animator>();
        var anim = go.AddComponent<ChickenAnim>();
        var data = go.AddComponent<ChickenData>();
        var control = go.AddComponent<ChickenControl>();
        data.StatusPos = Obj("StatusPos", go.transform, 0, 0);
        Transform s = data.StatusPos.transform;
        data.EatGameObject = StatusButton("btn_eat", s);
        data.ShengbingGameObject = StatusButton("btn_cure", s);
        data.FanzaoGameObject = StatusButton("btn_calm", s);
        data.ChulanGameObjece = StatusButton("btn_cage", s);
        data.m_PorgressBar = Ui<Image>("weight_bar", s);
        data.m_ProgressTv = Ui<Text>("weight", s);
        control.GuideHand = Obj("GuideHand", go.transform, active: false);
        anim.EatFoodObj = Effect("EatFood", go.transform, control, "ChickenEatFoodAnimEnd");
        anim.EatSuperFoodObj = Effect("EatSuperFood", go.transform, control, "ChickenEatSuperFoodAnimEnd");
        anim.CureObj = Effect("Cure", go.transform, control, "ChickenCureAnimEnd");
        anim.CleanBugObj = Effect("CleanBug", go.transform, control, "ChickenCleanBugEnd");
        return root.transform;
    }

    static GameObject StatusButton(string name, Transform parent)
    {
        var button = Obj(name, parent);
        button.AddComponent<CanvasGroup>();
        button.AddComponent<Button>();
        return button;
    }

    static GameObject Effect(string name, Transform parent, ChickenControl control, string endEvent)
    {
        var effect = Obj(name, parent, active: false);
        effect.AddComponent<Animator>().AddClip(name + "Anim", 1, endEvent);
        var status = effect.AddComponent<ChickenStatusAnim>();
        status.m_ChickenControl = control;
        status.m_AnimationName = name + "Anim";
        return effect;
    }

    static Transform BianBian()
    {
        var root = Engine.Prefab(Obj("BianBian"));
        root.AddComponent<Animator>().AddClip("CleanBianbianAnim", 0.5f, "CleanBianBianEnd");
        root.AddComponent<GameBianBianControl>().CleanBianBianObj = Obj("CleanBianBianObj", root.transform, active: false);
        return root.transform;
    }

    static Transform Toast()
    {
        var root = Engine.Prefab(Obj("Toast"));
        root.AddComponent<Toast>().descTv = Ui<Text>("Text", root.transform);
        return root.transform;
    }
}

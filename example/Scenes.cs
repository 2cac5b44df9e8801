/*
 * Builds the object trees Unity would otherwise load. Register only hands the Engine one builder
 * per scene or prefab name, and the builders run when the Engine calls them. Each builder makes
 * objects with Obj, whose part list adds components, nests children, sets tags and deactivates. It
 * then wires buttons with On to methods of components made in the same call. GameScene creates the
 * whole tree first and then reaches children by slash paths from GameCtrl, so renaming an object
 * breaks the lookups and button wiring that follow. TestScene reuses GameScene and adds its own
 * roots beside it.
 */
using System;
using MinoTia;
using UnityEngine;

/// <summary>
/// What Unity would load from the project's scene and prefab files: the objects the scripts find
/// by name and tag, with their components, inspector values and button targets. Art is blank.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Short names for the NGUI types that are passed to Obj as Type parts.
    /// </summary>
    static readonly Type Sprite = typeof(UISprite), Label = typeof(UILabel), Button = typeof(UIButton);

    /// <summary>
    /// Scene builders return nothing and only create objects; prefab builders return the one root
    /// they made. Every call to a prefab builder makes a fresh tree.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Logo", () => Obj("Logo", typeof(LogoCtrl)));
        Engine.RegisterScene("GameScene_0", GameScene);
        Engine.RegisterScene("TestScene", TestScene);
        // Arguments are evaluated first, so "light" is created before "Point" exists and only
        // becomes Point's child inside Obj.
        Engine.RegisterPrefab("Point", () => Obj("Point", "#Point", typeof(PointItem), Sprite, Obj("light", Sprite)));
        // Box and GiftBox have the same components and differ only in their name and the Gift tag.
        Engine.RegisterPrefab("Box", () => Obj("Box", typeof(BoxItem), Sprite, typeof(BoxCollider2D)));
        Engine.RegisterPrefab("GiftBox", () => Obj("GiftBox", "#Gift", typeof(BoxItem), Sprite, typeof(BoxCollider2D)));
        // The Spinner root has no widget, so Player's show lists only Spinner/icon, with its
        // sprite name.
        Engine.RegisterPrefab("Spinner", () => Obj("Spinner", "#Spinner", typeof(SpinnerItem), Obj("icon", Sprite), Obj("particle", typeof(ParticleSystem))));
        Engine.RegisterPrefab("CoinUp", () => Obj("CoinUp", Obj("coin", Sprite), Obj("text", Label)));
        // No On call targets a GoodsBar, so the UIButton on every BuyBtn starts with an empty
        // onClick list.
        Engine.RegisterPrefab("GoodsBar", () => Obj("GoodsBar", typeof(GoodsItem), Sprite, Obj("spinner", Sprite), Obj("price", Label),
            Obj("free", "#Free", Sprite, typeof(FreeBtnClick)), Obj("bg", Sprite), Obj("grybox", Sprite), Obj("lock", Sprite),
            Obj("BuyBtn", "#BuyBtn", Sprite, Button, typeof(BuyBtnClick))));
        Engine.RegisterPrefab("CollectanView", CollectanView);
        Engine.RegisterPrefab("MergeLight", () => Obj("MergeLight", Sprite));
        // star and lightBall carry a plain Renderer rather than a widget, so the show command
        // never prints them.
        Engine.RegisterPrefab("ExpStar", () => Obj("ExpStar", "#ExpStar", typeof(TweenPosition), Sprite, Obj("star", typeof(Renderer)), Obj("lightBall", typeof(Renderer))));
        Engine.RegisterPrefab("HelpHand", HelpHand);
        Engine.RegisterPrefab("DoubleGoldView", () => Obj("DoubleGoldView", Sprite));
        Engine.RegisterPrefab("DoubleClickView", () => Obj("DoubleClickView", Sprite));
    }

    /// <summary>
    /// An object with its parts: a Type adds that component, a GameObject becomes a child, "#Tag"
    /// tags it and false makes it start inactive.
    /// </summary>
    static GameObject Obj(string name, params object[] parts)
    {
        GameObject go = new GameObject(name);
        // Parts are applied in list order. A part of any other type, such as an int, is skipped
        // without error.
        foreach (object part in parts)
        {
            if (part is Type type)
            {
                go.AddComponent(type);
            }
            else if (part is GameObject child)
            {
                // Each child was built as its own object before this call and is moved under go
                // only here.
                child.transform.parent = go.transform;
            }
            else if (part is string tag)
            {
                // Every string part is treated as a tag and loses its first character, so "#Point"
                // sets the tag Point.
                go.tag = tag.Substring(1);
            }
            else if (part is bool active)
            {
                // The object is deactivated when this part is reached. In every list here false
                // comes last, after the components and children are attached.
                go.SetActive(active);
            }
        }
        return go;
    }

    /// <summary>A button under root at path whose tap calls the target.</summary>
    static void On(GameObject root, string path, EventDelegate.Callback target)
    {
        // An empty path means the root itself. transform.Find also reaches inactive children, so
        // buttons that start inactive can still be wired.
        GameObject go = path == "" ? root : root.transform.Find(path).gameObject;
        (go.GetComponent<UIButton>() ?? go.AddComponent<UIButton>()).onClick.Add(new EventDelegate(target));
    }

    static GameObject HelpHand()
    {
        GameObject hand = Obj("HelpHand", typeof(HandCtrl), Sprite, typeof(TweenPosition));
        // The tween is disabled so the hand does not start moving on the first frames. Enabling it
        // later starts it from zero, because OnEnable resets the elapsed time.
        hand.GetComponent<TweenPosition>().enabled = false;
        return hand;
    }

    static GameObject CollectanView()
    {
        GameObject roulette = Obj("roulette");
        // Adds eight children, icon_1 to icon_8, in sibling order under roulette.
        for (int i = 1; i <= 8; i++)
        {
            Obj("icon_" + i, Sprite).transform.parent = roulette.transform;
        }
        GameObject view = Obj("CollectanView", "#CollectanView", typeof(CollectanCtrl), roulette, Obj("icon", Sprite), Obj("ligt1", Sprite, false),
            Obj("CollectanBtn", Sprite, typeof(CloseParent), false), Obj("UpgradeBtn", Sprite));
        // The delegate is bound to the CloseParent instance on this view's own button, so each
        // CollectanView instance closes itself.
        On(view, "CollectanBtn", view.transform.Find("CollectanBtn").GetComponent<CloseParent>().Destroy);
        On(view, "UpgradeBtn", view.GetComponent<CollectanCtrl>().ClickUpgrade);
        return view;
    }

    static GameObject BoxCtrl()
    {
        GameObject box = Obj("boxCtrl", typeof(BoxCtrl), Sprite, Obj("bg", typeof(UISlider), Obj("Label", Label)), Obj("Hand", Sprite));
        // An empty path wires a tap on the boxCtrl root itself. It has no Button part, so On adds
        // the UIButton here.
        On(box, "", box.GetComponent<BoxCtrl>().SubTime);
        return box;
    }

    static GameObject AdButton(string name)
    {
        // Both ad buttons share this shape. Their zhezhao cover starts inactive, and their taps
        // are wired in GameScene.
        return Obj(name, Sprite, Button, typeof(TweenScale), Obj("zhezhao", Sprite, Obj("Label", Label), false));
    }

    static void GameScene()
    {
        Obj("Main Camera", "#MainCamera", typeof(Camera));
        GameObject sdk = Obj("SDK", typeof(SDK), typeof(UnityZenlaliaAdsTest));
        // Stands in for an inspector reference: uaat is pointed at the ads component on the same
        // SDK object.
        sdk.GetComponent<SDK>().uaat = sdk.GetComponent<UnityZenlaliaAdsTest>();
        Purchaser purchaser = Obj("Purchaser", typeof(Purchaser)).GetComponent<Purchaser>();
        Obj("AudioCtrl", typeof(AudioCtrl), Obj("BuyAudio", typeof(AudioSource)), Obj("ClickBoxAudio", typeof(AudioSource)), Obj("CoinAudio", typeof(AudioSource)),
            Obj("CollectanAudio", typeof(AudioSource)), Obj("MergerAudio", typeof(AudioSource)), Obj("NewTopAudio", typeof(AudioSource)));

        GameObject helpView = Obj("HelpView", typeof(HelpCtrl), Obj("View_1", Sprite, Obj("NextBtn", Sprite), Obj("CloseBtn", Sprite, typeof(CloseParent))));
        for (int i = 2; i <= 8; i++)
        {
            // View_2 to View_8 start inactive and follow View_1 in sibling order, so only View_1
            // shows at load.
            Obj("View_" + i, Sprite, false).transform.parent = helpView.transform;
        }
        GameObject game = Obj("GameCtrl", typeof(GameCtrl),
            Obj("LandingPoints", typeof(UIGrid)),
            Obj("animationCurve", typeof(TweenPosition)),
            Obj("Trash", "#Trash", Sprite),
            Obj("Star", "#Star"),
            BoxCtrl(),
            Obj("StoreWindow", typeof(GoodsCtrl), Sprite, Obj("GoodsScrollView", typeof(UIGrid)), Obj("StoreCoinText", Label), Obj("CloseBtn", Sprite), false),
            Obj("StoreBtn", "#StoreBtn", Sprite, Button, typeof(BangMarkCtrl), Obj("BangMark", Sprite)),
            HelpHand(),
            helpView,
            Obj("GainCtrl", typeof(GainCtrl), Obj("GainWindow", Sprite, Obj("Label", Label), Obj("GetBtn", Sprite), Obj("DoubleBtn", Sprite), Obj("CloseBtn", Sprite), false)),
            Obj("SceneCtrl", typeof(SceneCtrl), Obj("SceneBtn", "#SceneBtn",
                Obj("Scene1Btn", Sprite, typeof(BoxCollider2D), typeof(TweenScale), Button),
                Obj("Scene2Btn", Sprite, typeof(BoxCollider2D), typeof(TweenScale), Button), false)),
            Obj("PayCtrl", typeof(PayCtrl), Obj("pay", Sprite),
                Obj("PayView", Sprite, Obj("bgBar1", Sprite, Obj("Buyhei", Sprite, false), Obj("BuyBtn", Sprite)),
                    Obj("bgBar2", Sprite, Obj("Buyhei", Sprite, false), Obj("BuyBtn", Sprite)), Obj("CloseBtn", Sprite), Obj("RestoreBtn", Sprite), false),
                Obj("AcquiredView", Sprite, Obj("icon", Sprite), Obj("CloseBtn", Sprite), false)),
            Obj("CoinBg", Sprite, Obj("CoinText", Label, typeof(TweenScale)), Obj("IncrementLabel", Label, Obj("Addition", Sprite, false))),
            Obj("LevelBar", Obj("bg", Sprite, typeof(UISlider), Obj("fg", Sprite), Obj("LevelText", Label), Obj("Label", Label))),
            Obj("NewtopView", Sprite, Obj("icon", Sprite), Obj("CloseBtn", Sprite, typeof(CloseParent)), false),
            Obj("SorryView", Sprite, Obj("CloseBtn", Sprite, typeof(CloseParent)), false),
            AdButton("VideoBtn"),
            AdButton("AcceleClickinBoxBtn"));

        GameCtrl gameCtrl = game.GetComponent<GameCtrl>();
        gameCtrl.OpenSceneLeve = 10;
        gameCtrl.AdditionTime = 120;
        // Added only to VideoBtn, because AcceleClickinBoxBtn comes from the same AdButton shape
        // without it.
        game.transform.Find("VideoBtn").gameObject.AddComponent<VideoBtnClick>();
        // Disabled so this tween does not run on load.
        game.transform.Find("animationCurve").GetComponent<TweenPosition>().enabled = false;
        UIGrid points = game.transform.Find("LandingPoints").GetComponent<UIGrid>();
        // With three per line, child i goes to column i % 3 and row i / 3. For example, child 4
        // lands at (200, -200) with the default 200-pixel cells.
        points.maxPerLine = 3;
        // One per line stacks the goods vertically: child 2 sits at (0, -400).
        game.transform.Find("StoreWindow/GoodsScrollView").GetComponent<UIGrid>().maxPerLine = 1;

        HelpCtrl help = helpView.GetComponent<HelpCtrl>();
        // These paths must match the names built above, because the components found here become
        // the button targets below.
        GainCtrl gain = game.transform.Find("GainCtrl").GetComponent<GainCtrl>();
        SceneCtrl scene = game.transform.Find("SceneCtrl").GetComponent<SceneCtrl>();
        PayCtrl pay = game.transform.Find("PayCtrl").GetComponent<PayCtrl>();
        On(game, "StoreWindow/CloseBtn", gameCtrl.CloseStore);
        On(game, "StoreBtn", gameCtrl.OpenStore);
        On(game, "HelpView/View_1/NextBtn", help.Help1);
        // HelpView is reached through game because helpView was passed to GameCtrl as a child
        // above.
        On(game, "HelpView/View_1/CloseBtn", helpView.transform.Find("View_1/CloseBtn").GetComponent<CloseParent>().Help1Close);
        On(game, "GainCtrl/GainWindow/GetBtn", gain.AddGainCoin);
        On(game, "GainCtrl/GainWindow/DoubleBtn", gain.AddGainCoinAddition);
        On(game, "GainCtrl/GainWindow/CloseBtn", gain.CloseGain);
        On(game, "SceneCtrl/SceneBtn/Scene1Btn", scene.ChangeTownScene1);
        On(game, "SceneCtrl/SceneBtn/Scene2Btn", scene.ChangeTownScene2);
        On(game, "PayCtrl/pay", pay.OpenPayView);
        // The two BuyBtn objects share a name, so they are told apart only by their bgBar1 or
        // bgBar2 parent.
        On(game, "PayCtrl/PayView/bgBar1/BuyBtn", purchaser.BuyProduct_1);
        On(game, "PayCtrl/PayView/bgBar2/BuyBtn", purchaser.BuyProduct_2);
        On(game, "PayCtrl/PayView/CloseBtn", pay.ClosePayView);
        On(game, "PayCtrl/PayView/RestoreBtn", purchaser.RestorePurchases);
        On(game, "PayCtrl/AcquiredView/CloseBtn", pay.CloseAcquiredView);
        On(game, "NewtopView/CloseBtn", game.transform.Find("NewtopView/CloseBtn").GetComponent<CloseParent>().Close);
        On(game, "SorryView/CloseBtn", game.transform.Find("SorryView/CloseBtn").GetComponent<CloseParent>().Close);
        On(game, "VideoBtn", sdk.GetComponent<SDK>().DoubleAdditionAD);
        On(game, "AcceleClickinBoxBtn", sdk.GetComponent<SDK>().AcceleClickinBoxADPlayingAD);
    }

    /// <summary>GameScene_0's objects with the author's samples beside them.</summary>
    static void TestScene()
    {
        GameScene();
        // GameScene's LandingPoints sits under GameCtrl, so this new root is the one that Player's
        // Find reaches by the plain name LandingPoints.
        GameObject landingPoints = Obj("LandingPoints");
        for (int i = 0; i < 3; i++)
        {
            // Three Point copies are made under the test LandingPoints before it is moved under
            // TestGameCtrl below.
            UnityEngine.Object.Instantiate(Resources.Load<PointItem>("Point"), landingPoints.transform);
        }
        // BoxCtrl() builds a second boxCtrl, so TestScene has one under GameCtrl and another under
        // TestGameCtrl.
        Obj("TestGameCtrl", typeof(TestGameCtrl), landingPoints, BoxCtrl());
        Obj("Button", Sprite, Button, typeof(UIController));
        Obj("Cube", typeof(CubeCtrl), typeof(CubeItem));
        Obj("Light", Sprite, typeof(LightItem));
    }
}

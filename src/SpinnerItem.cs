/*
 * A draggable merge piece on a grid of points. It holds an ID, occupies one PointItem, and every
 * three seconds adds coins to GameCtrl with floating text and a scale bounce. Dropping it on an
 * empty point moves it there; dropping it on a piece with the same ID merges the two into the next
 * ID; dropping it on the trash destroys it; anywhere else it goes back. A point's isHaveItem holds
 * its occupant's ID, or -1 when empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpinnerItem : UIDragDropItem
{
    // Spinner ID
    public int ID;
    // Spinner
    private UISprite icon;
    // Spinner 碰撞线。
    private SphereCollider col;
    // 计时生成金币
    private float timeCoin = 0;
    // 球球占据点
    public PointItem point;
    // 加币飘字
    private Transform objCoinUp;

    // 是否加快动画速度
    private bool isAddSpeed;
    // 三秒产出 作为加金币数值
    public decimal threeSecondOutputDecimal;

    // 动画物体
    SpinnerItem si;
    /// <summary>
    /// The floating coin text is created once as a child and stays hidden until AddCoin first shows
    /// it.
    /// </summary>
    protected override void Awake()
    {
        icon = transform.Find("icon").GetComponent<UISprite>();
        // 加币飘字
        objCoinUp = Instantiate<Transform>(Resources.Load<Transform>("CoinUp"), transform);
        objCoinUp.GetComponentInChildren<UIWidget>().depth = 3;
        objCoinUp.gameObject.SetActive(false);
        base.Awake();
    }

    /// <summary>
    /// 初始化Spinner
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_point"></param>
    public void Init(int _id, PointItem _point)
    {
        SetSpinner(_id);
        SetPoint(_point);
    }

    /// <summary>
    /// 升级Spinner
    /// </summary>
    /// <param name="_level">增加的级别</param>
    public void Upgrade(int _level)
    {
        // Re-runs Init on the same point, which releases and reclaims it so the point records the
        // new ID. For example, ID 3 upgraded by 2 becomes 5.
        Init(ID + _level, point);
    }

    /// <summary>
    /// 初始化ID
    /// </summary>
    /// <param name="_id"></param>
    public void SetSpinner(int _id)
    {
        ID = _id;
        // 初始化金币3秒产出数值
        threeSecondOutputDecimal = ConfigurationFile.threeSecondOutputDecimal[ID];
        // Atlas names count from 1 while SceneNum counts from 0, so scene 0 loads Scene_1.
        icon.atlas = Resources.Load<UIAtlas>("Scene_" + (GameCtrl._instance.SceneNum + 1));
        icon.spriteName = "Spinner_" + ID;
    }

    /// <summary>
    /// 重置占据点
    /// </summary>
    /// <param name="_point"></param>
    private void SetPoint(PointItem _point)
    {
        // 释放点
        if (point != null)
        {
            // Marks the old point empty before the new one is claimed, so a move leaves no stale
            // claim.
            point.SetPointState(-1);
        }
        point = _point;
        point.SetPointState(ID, this);
    }

    protected override void Update()
    {
        // 生成金币
        if (timeCoin > 3f)
        {
            // Each time more than 3 s have built up, one payout happens and the counter resets.
            // The reset comes before this frame's delta is added, so the next cycle already counts
            // that delta.
            AddCoin();
            // 重置位置, but not while a drag moves the item with the pointer.
            if (!mDragging) transform.localPosition = Vector3.zero;
            // 如果商店打开，刷新显示数物品额额度
            if (GameCtrl._instance.isOpenStore)
            {
                GameCtrl._instance.goodsCtrl.RefreshInterface();
            }
            timeCoin = 0;
        }
        timeCoin += Time.deltaTime;

        base.Update();
    }
    /// <summary>
    /// 开启粒子动画
    /// </summary>
    void StartParticleSystem()
    {
        transform.GetComponentInChildren<ParticleSystem>().Play();
    }
    /// <summary>
    /// 让自己生成金币
    /// </summary>
    void AddCoin()
    {
        // 根据延迟产出，计算点击数值，并添加到点击总数值上
        GameCtrl._instance.AddCoin(ConfigurationFile.threeSecondOutputDecimal[ID]);

        #region 打开碎片飘动画
        objCoinUp.gameObject.SetActive(true);
        objCoinUp.localPosition = Vector3.up * 40;

        // The text shows the stored output times GameCtrl.addition, while the coin added above
        // comes from the configuration entry for the current ID.
        GameCtrl._instance.UpdateText(threeSecondOutputDecimal* (decimal)GameCtrl._instance.addition, objCoinUp.GetComponentInChildren<UILabel>());
        #endregion
        objCoinUp.GetComponentInChildren<UISprite>().depth = 3;

        objCoinUp.GetComponentInChildren<UISprite>().color = new Color(1, 1, 1, 1);
        objCoinUp.GetComponentInChildren<UILabel>().color = new Color(1, 0.922f, 0.675f, 1);

        AnimationBigSmall(this);
        // Each payout reuses the same text object: it starts 40 units up, rises to 120 over 0.8 s,
        // and its two children fade out.
        TweenPosition.Begin(objCoinUp.gameObject, 0.8f, Vector3.up * 120);
        TweenAlpha.Begin(objCoinUp.GetChild(0).gameObject, 0.5f, 0, 0.2f);
        TweenAlpha.Begin(objCoinUp.GetChild(1).gameObject, 0.5f, 0, 0.2f);
        Invoke("StartParticleSystem", 1.5f);
    }
    /// <summary>
    /// 动画变大变小（点击抖动）
    /// </summary>
    /// <param name="_si"></param>
    public void AnimationBigSmall(SpinnerItem _si)
    {
        // Invoke cannot pass arguments, so the target is kept in si for TweenScaleOne. The piece
        // scales to 1.2 over 0.1 s and back to 1. A merge calls this on the surviving piece, so
        // the Invoke runs on an object that is not being destroyed.
        si = _si;
        TweenScale.Begin(_si.gameObject, 0.1f, Vector3.one * 1.2f);
        Invoke("TweenScaleOne", 0.1f);
    }
    // 用动画变大物体
    void TweenScaleOne()
    {
        TweenScale.Begin(si.gameObject, 0.1f, Vector3.one);
    }
    
    private void OnDisable()
    {
    }

    #region 拖拽
    protected override void OnDragDropStart()
    {
        transform.Find("icon").GetComponent<UISprite>().depth = 4;

        // 刷新所有格子为空格子颜色。
        for (int a = 0; a < GameCtrl._instance.pointsCtrl.Count; a++)
        {
            // Highlights other points that hold the same ID as merge targets. The point under this
            // piece is left out by comparing IDs with the parent PointItem.
            if (GameCtrl._instance.pointsCtrl[a].isHaveItem == ID && GameCtrl._instance.pointsCtrl[a].ID != transform.parent.GetComponent<PointItem>().ID)
            {
                GameCtrl._instance.pointsCtrl[a].GetComponent<UISprite>().spriteName = "PointBGH_" + (GameCtrl._instance.SceneNum + 1);
            }
        }
        base.OnDragDropStart();
    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        // An occupied Point or an unknown surface sends the piece back. A Spinner surface tries a
        // merge, and Trash frees the point and destroys the piece.
        if (surface.tag.Equals("Point"))
        {
            if (surface.GetComponent<PointItem>().isHaveItem == -1)
            {
                transform.parent = surface.transform;
                transform.localPosition = Vector3.zero;
                SetPoint(surface.GetComponent<PointItem>());
                transform.Find("icon").GetComponent<UISprite>().depth = 2;
            }
            else
            {
                Recover();
            }
        }
        else if (surface.tag.Equals("Spinner"))
        {
            DrogToSpinner(surface.GetComponent<SpinnerItem>());
        }
        else if (surface.tag.Equals("Trash"))
        {
            Debug.Log("Trash");
            point.SetPointState(-1);
            Destroy(gameObject);
        }
        else
        {
            Recover();
        }
        // 刷新所有格子为空格子颜色。
        for (int a = 0; a < GameCtrl._instance.pointsCtrl.Count; a++)
        {
            // Whatever the outcome, every point gets its normal sprite back, which clears the
            // highlights set when the drag started.
            GameCtrl._instance.pointsCtrl[a].GetComponent<UISprite>().spriteName = "PointBG_" + (GameCtrl._instance.SceneNum + 1);

        }
        base.OnDragDropRelease(surface);
    }

    // 完成拖拽时(无论放在哪里)。
    protected override void OnDragDropEnd()
    {
        base.OnDragDropEnd();
        transform.parent = point.transform;
        transform.Find("icon").GetComponent<UISprite>().depth = 2;
    }
    /// <summary>
    /// 合成动画
    /// </summary>
    /// <returns></returns>
    IEnumerator MergeAnimation()
    {
        UISprite uis = Instantiate<UISprite>(Resources.Load<UISprite>("MergeLight"), transform);
        UISprite uis2 = Instantiate<UISprite>(Resources.Load<UISprite>("MergeLight"), transform);
        int i = 2;
        float f = 0;
        while (true)
        {
            f += Time.deltaTime;
            if (f > 0.1f)
            {
                f = 0;
                // i * 0.5 is a double, so the names run qiuguang_1, qiuguang_1.5, qiuguang_2 and
                // so on as i steps up from 2. The loop stops once i passes 6.
                uis2.spriteName = "qiuguang_" + i * 0.5;
                uis2.MakePixelPerfect();
                uis2.depth = 4;
                icon.depth = 3;
                uis.spriteName = "MergeLight_" + i;
                uis.MakePixelPerfect();
                uis.depth = 2;
                i++;
                if (i > 6)
                {
                    icon.depth = 2;
                    Destroy(uis.gameObject);
                    Destroy(uis2.gameObject);
                    break;
                }
            }
            yield return null;
        }
    }

    // 东西拖拽到相同的东西上时合成。
    void DrogToSpinner(SpinnerItem _Spinner)
    {
        if (ID == _Spinner.ID)
        {
            // ID += 1 raises this piece's own ID before passing it on, so the code below,
            // including the MaxID and experience steps, uses the merged ID. For example, two 4s
            // give a 5.
            _Spinner.SetSpinner(ID += 1);
            _Spinner.point.isHaveItem = ID;
            // The target's point records the new ID, and this piece's point is freed directly
            // rather than through SetPoint.
            point.isHaveItem = -1;

            // 球球飞到点击位置
            transform.position = _Spinner.transform.position;
            // 开启合成动画
            _Spinner.StartCoroutine("MergeAnimation");
            // 销毁旧的
            Destroy(gameObject);

            // 播放合成声音
            AudioCtrl._instance.PlayMergerAudio();

            // Destroy is deferred to the end of the frame, so this method still finishes. A new
            // maximum is saved per scene under MaxID plus SceneNum.
            if (ID > GameCtrl._instance.MaxID)
            {
                GameCtrl._instance.transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
                GameCtrl._instance.MaxID = ID;
                PlayerPrefs.SetInt("MaxID" + GameCtrl._instance.SceneNum, GameCtrl._instance.MaxID);
                GameCtrl._instance.OpenNewtopView();
                // Unlocks scene switching when the first scene's saved record reaches the unlock
                // level and the button is still hidden, then sets tutorial step 8.
                if (PlayerPrefs.GetInt("MaxID0") >= GameCtrl._instance.OpenSceneLeve && !GameCtrl._instance.sceneCtrl.transform.Find("SceneBtn").gameObject.activeSelf)
                {
                    GameCtrl._instance.handCtrl = Instantiate<HandCtrl>(Resources.Load<HandCtrl>("HelpHand"), GameCtrl._instance.transform);
                    GameCtrl._instance.sceneCtrl.OpenSceneBtn();
                    GameCtrl._instance.isHelp = 8;
                }
            }

            GameCtrl._instance.AddExperience(ID);

            // 获得恒星
            GameObject objStar = GameObject.FindGameObjectWithTag("Star");
            
            TweenPosition tp = Instantiate<TweenPosition>(Resources.Load<TweenPosition>("ExpStar"), objStar.transform);


            tp.GetComponent<UISprite>().spriteName = "ExpStar_" + (GameCtrl._instance.SceneNum + 1);
            tp.transform.Find("star").GetComponent<Renderer>().material = Resources.Load<Material>("Material/star_" + (GameCtrl._instance.SceneNum + 1));
            tp.transform.Find("lightBall").GetComponent<Renderer>().material = Resources.Load<Material>("Material/LigtBall_" + (GameCtrl._instance.SceneNum + 1));

            // 让球变大，产生合成辨析
            _Spinner.AnimationBigSmall(_Spinner);
            // 让星星飞向此物体

            tp.from = _Spinner.transform.parent.transform.localPosition - objStar.transform.localPosition;
            // The star starts at the target point's offset from the Star object and is destroyed
            // after 1.6 s.
            tp.enabled = true;
            Destroy(tp.gameObject, 1.6f);


            // 合成第一个Spinner 的教学
            if (GameCtrl._instance.isHelp == 4)
            {
                // The first-merge tutorial moves from step 4 to step 5, both in memory and in
                // PlayerPrefs.
                GameCtrl._instance.isHelp = 5;
                PlayerPrefs.SetInt("isHelp", 5);
                GameCtrl._instance.handCtrl.GetComponent<UISprite>().enabled = false;
                GameCtrl._instance.handCtrl.GetComponent<TweenPosition>().enabled = false;
                GameCtrl._instance.helpCtrl.transform.Find("View_4").gameObject.SetActive(false);
            }
        }
        else
        {
            Recover();
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    private void Recover()
    {
        transform.Find("icon").GetComponent<UISprite>().depth = 2;
        transform.parent = point.transform;
        transform.localPosition = Vector3.zero;
    }
    #endregion
}

/*
 * Runs one game scene: it loads that scene's saved progress from PlayerPrefs, builds the grid of
 * landing points and finds the child controllers it drives, then refreshes the coin gain display
 * every half second. Coins, level, experience and the pointsCtrl list are shared state that store
 * purchases, free goods, timed boosts and the level bar all read and change. Awake must run before
 * Start, because Start initializes the box and goods controllers only after Awake has found them
 * and built the base points. Progress is written back on disable and on application pause, keyed
 * by scene number.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;



public class GameCtrl : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake before anything else, so other components reach this controller through
    /// GameCtrl._instance; if two instances exist, the last one to wake wins.
    /// </summary>
    public static GameCtrl _instance;
    public float rotateSpeed = 1f;          //地球自转速度
    /// <summary>
    /// Saved per scene under "level" plus SceneNum, with a default of 1; Awake replays AddPoints
    /// for every level above 1.
    /// </summary>
    private int level = 1;
    public int MaxID = 1;
    /// <summary>
    /// Every landing point, in the order it was added; AddPoints opens hidden points by fixed
    /// index, so those indexes hold only if points are added in ascending id order, each id once.
    /// </summary>
    public List<PointItem> pointsCtrl = new List<PointItem>();
    public BoxCtrl boxCtrl;
    public GoodsCtrl goodsCtrl;
    public HandCtrl handCtrl;
    public HelpCtrl helpCtrl;
    public GainCtrl gainCtrl;
    public SceneCtrl sceneCtrl;
    public PayCtrl payCtrl;
    /// <summary>
    /// Experience toward the next level; it is reset to 0 on level-up, so any surplus is dropped.
    /// </summary>
    int experience = 0;
    /// <summary>
    /// First holds the six prefabs made in Awake, then is replaced by the children found under
    /// LandingPoints, so the array follows hierarchy order.
    /// </summary>
    public PointItem[] points;              // 物体显示位置（相对原始位置）

    /// <summary>
    /// Kept as decimal and saved as a string, because PlayerPrefs has no decimal setter.
    /// </summary>
    public decimal numCoin = 0;

    public int SceneNum = 0;                 //场景数
    public int OpenSceneLeve;                //打开下一个场景等级

    public int numberPoints;
    /// <summary>
    /// Coin multiplier: 1 normally, 2 while the Addition boost runs.
    /// </summary>
    public float addition = 1;
    /// <summary>
    /// Length in seconds of both timed boosts, the double-coin one and the faster-box one.
    /// </summary>
    public float AdditionTime;


    /// <summary>
    /// Offset subtracted from every id threshold in AddPoints, so the same layout steps can start
    /// at a lower id.
    /// </summary>
    public int tempoffid = 0;

    private int testI = 1;

    public UILabel objCoinText, objStoreCoinText, objIncrementText;
    /// <summary>
    /// Last label passed to UpdateText; StopTextAnim resets its tween, so UpdateText must have run
    /// first or that call has no label to use.
    /// </summary>
    private UILabel tempUIlabel;
    private Transform objStore;
    /// <summary>
    /// Replaced by the new instance on each OpenCollectView call; both spinner coroutines work on
    /// whichever instance it holds.
    /// </summary>
    private Transform objCollectan;
    private Transform objNewtop;
    private Transform objSorry;

    public bool isRewardedADOK, isInterstitialADOK;
    public bool isOpenStore;
    public bool isBig;
    public bool isHandClickLowBox=true;
    public bool isGoodsFreeBtnHaveOne;
    public bool isGoodsAD = false;
    public bool isPlayingAD = false;
    //0 不用帮助，2第一次打开，6介绍六个点及get双倍金币，7点击玩家拥有的最高等级商品
    public int isHelp;

    public Texture2D crosshairTexture;                //准心贴图

    private AudioSource audioSource;

    /// <summary>
    /// Time accumulated since the last gain tick in Update.
    /// </summary>
    private float t = 0.0f;

    /// <summary>
    /// Kept so the spinner coroutines can pick the "Spinner_" sprite after OpenCollectView returns.
    /// </summary>
    public int OpenCollectView_id;

    private void OnGUI()
    {

    }
    void Awake()
    {
        _instance = this;
        // This runs before any points exist, so the UpdateLevelBay call inside LoadData can only
        // draw the bar and cannot level up.
        LoadData();
        points = new PointItem[6];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
        }
        // Enabling the NGUI grid lets it lay out the newly added children.
        transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;

        // Reread from the hierarchy so that ids 1 to 6 follow the order the grid shows.
        points = transform.Find("LandingPoints").GetComponentsInChildren <PointItem>();

        for (int i = 0; i < points.Length; i++)
        {
            points[i].Init(i + 1);
            pointsCtrl.Add(points[i]);
        }
        boxCtrl = transform.Find("boxCtrl").GetComponent<BoxCtrl>();
        goodsCtrl = transform.Find("StoreWindow").GetComponent<GoodsCtrl>();
        handCtrl = transform.Find("HelpHand").GetComponent<HandCtrl>();
        helpCtrl = transform.Find("HelpView").GetComponent<HelpCtrl>();
        gainCtrl = transform.Find("GainCtrl").GetComponent<GainCtrl>();
        sceneCtrl = transform.Find("SceneCtrl").GetComponent<SceneCtrl>();
        payCtrl = transform.Find("PayCtrl").GetComponent<PayCtrl>();
        objCoinText = transform.Find("CoinBg").Find("CoinText").GetComponent<UILabel>();
        objIncrementText = transform.Find("CoinBg").Find("IncrementLabel").GetComponent<UILabel>();
        objStore = transform.Find("StoreWindow");
        objNewtop = transform.Find("NewtopView");
        objSorry = transform.Find("SorryView");

        // Level bar art follows the scene: SceneNum 0 uses "ExpBarBG_1" and "ExpBar_1".
        UISprite uis = transform.Find("LevelBar").Find("bg").GetComponent<UISprite>();
        uis.spriteName = "ExpBarBG_" + (SceneNum + 1);
        uis.MakePixelPerfect();
        UISprite ufg = transform.Find("LevelBar").Find("bg").Find("fg").GetComponent<UISprite>();
        ufg.spriteName = "ExpBar_" + (SceneNum + 1);
        ufg.MakePixelPerfect();

        if (SceneNum == 0) Camera.main.backgroundColor = HexToColor("91a22fff");
        else Camera.main.backgroundColor = HexToColor("aa9f4dff");
        // Replays AddPoints for each level reached. A saved level of 8 calls AddPoints(2) through
        // AddPoints(8); with tempoffid 0, ids below 7 change nothing.
        for (int i = 1; i < level; i++)
        {    
            AddPoints(i + 1);
            transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
        }
        // Called again now that points exist, so saved experience at or above the requirement can
        // level up here.
        UpdateLevelBay();
    }
    void Start () {
        boxCtrl.Init();
        goodsCtrl.Init();
        // Tutorial view 1 stays visible only on first open, when isHelp is 2.
        if (isHelp != 2) transform.Find("HelpView").Find("View_1").gameObject.SetActive(false);
        handCtrl.ShowHand();
        UpdateText(numCoin, objCoinText.GetComponent<UILabel>());
        
    }

    private void Update()
    {
        // Throttles the gain update to about twice a second. The timer resets to 0 and not to t
        // minus 0.5, so the overshoot is dropped.
        t = t + Time.deltaTime;
        if(t > 0.5f)
        {
            t = 0.0f;
            gainCtrl.CalculateGainCoin();
            if (addition == 1)
            {
                objIncrementText.transform.Find("Addition").gameObject.SetActive(false);
                UpdateTextDonTMove(gainCtrl.increment, "", objIncrementText);
            }
            // With doubling on, the label shows half of gainCtrl.increment and reveals the
            // Addition marker; an increment of 200 displays as "100.00".
            if (addition == 2)
            {
                objIncrementText.transform.Find("Addition").gameObject.SetActive(true);
                UpdateTextDonTMove(gainCtrl.increment * 0.5m, "", objIncrementText);
            }
        }
  
    }

    //将需要保存的数据存入
    public void SaveData()
    {
        // isHelp is global, and every other key carries SceneNum, so each scene keeps its own
        // level, experience, MaxID and coins; SceneNum itself is not written here.
        PlayerPrefs.SetInt("isHelp", isHelp);
        PlayerPrefs.SetInt("level" + SceneNum, level);
        PlayerPrefs.SetInt("experience" + SceneNum, experience);
        PlayerPrefs.SetInt("MaxID" + SceneNum, MaxID);
        PlayerPrefs.SetString("numCoin" + SceneNum, numCoin.ToString());
    }
   public void LoadData()
    {
        // SceneNum must be read first because every per-scene key is built from it; a missing key
        // gives 0.
        SceneNum = PlayerPrefs.GetInt("SceneNum");
        // A default of 2 starts the tutorial on a first run.
        isHelp = PlayerPrefs.GetInt("isHelp", 2);
        level = PlayerPrefs.GetInt("level" + SceneNum, 1);
        experience = PlayerPrefs.GetInt("experience" + SceneNum);
        UpdateLevelBay();
        MaxID = PlayerPrefs.GetInt("MaxID" + SceneNum);
        // When no coins are saved, numCoin keeps its current value.
        if (PlayerPrefs.GetString("numCoin" + SceneNum) != string.Empty) numCoin = decimal.Parse(PlayerPrefs.GetString("numCoin" + SceneNum));

    }
    void OnDisable()
    {
        SaveData();
    }

    /// <summary>
    /// Scales each 0–1 channel to 0–255 and writes two uppercase hex digits in RGBA order; Color(1,
    /// 0, 0, 1) becomes "FF0000FF".
    /// </summary>
    public static string ColorToHex(Color color)
    {
        int r = Mathf.RoundToInt(color.r * 255f);
        int g = Mathf.RoundToInt(color.g * 255f);
        int b = Mathf.RoundToInt(color.b * 255f);
        int a = Mathf.RoundToInt(color.a * 255f);
        return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", r, g, b, a);
    }

    /// <summary>
    /// Reverses ColorToHex. It needs at least eight hex characters, RRGGBBAA: Substring throws on a
    /// shorter string and byte.Parse throws on non-hex digits. "FF000080" gives red at about 0.502
    /// alpha.
    /// </summary>
    public Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2),System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        byte a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }
    /// <summary>
    /// Started by its name through StartCoroutine, so renaming it breaks OpenCollectView. When the
    /// spin ends it shows the chosen icon and chains into ShowRandomLigt.
    /// </summary>
    private IEnumerator RandomSpinner()
    {
        float speed = 2f;
        float t = 0f;
        float sT = 1.954f;
        while (true)
        {
            t += Time.deltaTime;
            // Speed falls linearly from two turns per second to zero over sT seconds, so the wheel
            // turns about 720 × 1.954 / 2 ≈ 703 degrees in total.
            objCollectan.Find("roulette").transform.Rotate(Vector3.forward * Time.deltaTime * speed * 360f * (1-t/ sT));
            if (t > sT)
            {
                objCollectan.Find("icon").GetComponent<UISprite>().spriteName = "Spinner_" + OpenCollectView_id;
                objCollectan.Find("icon").gameObject.SetActive(true);
                objCollectan.Find("roulette").Find("icon_1").gameObject.SetActive(false);
                StartCoroutine("ShowRandomLigt");
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// Steps the light sprite through "guang_1" to "guang_4" at 0.1 second intervals, then hides it
    /// and brings in the collect button.
    /// </summary>
    private IEnumerator ShowRandomLigt()
    {
        int i = 1;
        float t = 0f;
        objCollectan.Find("ligt1").gameObject.SetActive(true);
        while (true)
        {
            t += Time.deltaTime;
            if (t > 0.1f)
            {
                objCollectan.Find("ligt1").GetComponent<UISprite>().spriteName = "guang_" + i;
                t = 0f;
                i++;
            }
            // i passes 4 once the fourth frame has been set, about 0.4 seconds in, and the loop
            // ends in that same frame.
            if (i > 4)
            {
                objCollectan.Find("ligt1").gameObject.SetActive(false);
                objCollectan.Find("icon").gameObject.SetActive(true);
                objCollectan.Find("icon").GetComponent<UISprite>().spriteName = "Spinner_" + OpenCollectView_id;
                objCollectan.Find("CollectanBtn").gameObject.SetActive(true);
                objCollectan.Find("CollectanBtn").gameObject.GetComponent<UISprite>().alpha = 0f;
                TweenAlpha.Begin(objCollectan.Find("CollectanBtn").gameObject, 0.2f, 1f, 0f);
                objCollectan.Find("CollectanBtn").gameObject.GetComponent<UISprite>().alpha = 1f;
                break;
            }
            yield return null;
        }
    }
    public void OpenCollectView(int _id)
    {
        OpenCollectView_id = _id;
        // Each call creates a new CollectanView under this object, using the same scene atlas for
        // its icon.
        CollectanCtrl cc = Instantiate(Resources.Load<CollectanCtrl>("CollectanView"), transform);
        cc.Init(_id);
        objCollectan = cc.transform;
        objCollectan.transform.Find("icon").GetComponent<UISprite>().atlas = Resources.Load<UIAtlas>("Scene_" + (_instance.SceneNum + 1));
        objCollectan.gameObject.SetActive(true);
        StartCoroutine("RandomSpinner");
        AudioCtrl._instance.PlayCollectanAudio();
    }
    public void OpenNewtopView()
    {
        AudioCtrl._instance.PlayNewTopAudio();
        objNewtop.Find("icon").GetComponent<UISprite>().atlas = Resources.Load<UIAtlas>("Scene_" + (_instance.SceneNum + 1));
        // The icon shows the item numbered by MaxID, drawn from the current scene's atlas.
        objNewtop.Find("icon").GetComponent<UISprite>().spriteName = "Spinner_" + MaxID;
        objNewtop.gameObject.SetActive(true);
    }
    public void OpenSorryView()
    {
        objSorry.gameObject.SetActive(true);
    }
    public void OpenStore()
    {
        // Every object tagged ExpStar is destroyed before the store opens.
        GameObject[] objExpStar = GameObject.FindGameObjectsWithTag("ExpStar");
        foreach (var i in objExpStar) Destroy(i);
        // During help step 6 with more than 1000 coins, the first tap moves the tutorial to step 7
        // and opens the store, with no interstitial. The store refreshes below in both cases.
        if (isHelp == 6 && numCoin > 1000)
        {
            objStore.gameObject.SetActive(true);
            isOpenStore = true;
            isHelp = 7;
            handCtrl.GetComponent<UISprite>().enabled = false;
            _instance.helpCtrl.transform.Find("View_6").gameObject.SetActive(false);
        }
        else
        {
            objStore.gameObject.SetActive(true);
            isOpenStore = true;
            SDK._instance.OpenStoreAD();
        }

        goodsCtrl.RefreshInterface();
    }
    public void CloseStore()
    {

        objStore.gameObject.SetActive(false);
        isOpenStore = false;
    }
    /// <summary>
    /// Any purchase attempt during tutorial step 7 ends the tutorial and saves isHelp at once,
    /// whether or not the purchase succeeds.
    /// </summary>
    public void BuyGoods(int _id)
    {
        if (isHelp == 7)
        {
            isHelp = 0;
            _instance.helpCtrl.transform.Find("View_7").gameObject.SetActive(false);
            handCtrl.DestroySelf();
            PlayerPrefs.SetInt("isHelp", 0);
        }
        // goodsItem is indexed from id 2, so id 2 maps to slot 0. A purchase needs enough coins
        // and at least one free, active point; otherwise the sorry view replaces the store.
        if (numCoin >= goodsCtrl.goodsItem[_id - 2].price && GetRandmPoint()!=null)
        {
            AudioCtrl._instance.PlayBuyAudio();
            numCoin -= goodsCtrl.goodsItem[_id - 2].price;
            // This is a new random pick among the free points, not necessarily the one the check
            // above found.
            BoxCtrl.CreateBox(_id, GetRandmPoint());
            goodsCtrl.goodsItem[_id - 2].BuyNum++;
            // The key joins the scene number and the id: scene 0, id 3 gives "0BuyNum_3".
            PlayerPrefs.SetInt(_instance.SceneNum + "BuyNum_" + _id, goodsCtrl.goodsItem[_id - 2].BuyNum);
            goodsCtrl.goodsItem[_id - 2].ChangePrice();
        }
        else
        {
            objSorry.gameObject.SetActive(true);
            objStore.gameObject.SetActive(false);
        }
        goodsCtrl.RefreshInterface();
        // Coins are saved right away, after both a success and a refusal.
        PlayerPrefs.SetString("numCoin" + _instance.SceneNum, numCoin.ToString());
    }
    /// <summary>
    /// Places an item without spending coins, if a point is free, hides the object tagged Free, and
    /// after 180 seconds clears isGoodsFreeBtnHaveOne through OpenGoodsAD.
    /// </summary>
    public void FreeGoods(int _id)
    {
        Debug.Log("isGoodsAD" + isGoodsAD);
        
        if (GetRandmPoint() != null)
        {
            goodsCtrl.goodsItem[_id - 2].isAD = false;
            BoxCtrl.CreateBox(_id, GetRandmPoint());
            GameObject.FindGameObjectWithTag("Free").transform.gameObject.SetActive(false);
            Invoke("OpenGoodsAD", 180);
        }
        else
        {
            objSorry.gameObject.SetActive(true);
            goodsCtrl.transform.gameObject.SetActive(false);
        }
    }

    private void OpenGoodsAD()
    {
        isGoodsFreeBtnHaveOne = false;
    }

    public void AddCoin(decimal n)
    {
        // The amount is scaled by the multiplier: 50 becomes 100 while the double boost is on.
        numCoin += n*(decimal)addition;
        UpdateText(numCoin, objCoinText.GetComponent<UILabel>());
        AudioCtrl._instance.PlayCoinAudio();
    }
    //加钱，金币飞溅效果
    public void UpdateText(decimal _coin,UILabel _uiLabel)
    {
        tempUIlabel = _uiLabel;
        if (tempUIlabel.transform.GetComponent<TweenScale>() != null)
        {
            tempUIlabel.transform.GetComponent<TweenScale>().to = new Vector3(1.03f, 1.03f, 1.03f);
            tempUIlabel.transform.GetComponent<TweenScale>().duration = 0.1f;
        }
        if (_uiLabel.transform.GetComponent<TweenScale>() != null)
        {
            _uiLabel.transform.GetComponent<TweenScale>().enabled = true;
        }
        // The tests are strict: 1000 prints "1000.00", 1500 prints "1.50K" and 2,500,000 prints
        // "2.50M".
        if (_coin> 1000000000)
        {
            _uiLabel.GetComponent<UILabel>().text = (_coin/ 1000000000).ToString("f2") + "G";
        }
        else if (_coin > 1000000)
        {
            _uiLabel.GetComponent<UILabel>().text = (_coin / 1000000).ToString("f2") + "M";
        }
        else if (_coin > 1000)
        {
            _uiLabel.GetComponent<UILabel>().text = (_coin / 1000).ToString("f2") + "K";
        }
        else
        {
            _uiLabel.GetComponent<UILabel>().text = _coin.ToString("f2");
        }
    }
    /// <summary>
    /// Uses the same thresholds as UpdateText but starts no tween, and adds _laterString after the
    /// unit letter.
    /// </summary>
    public void UpdateTextDonTMove(decimal _coin,string _laterString, UILabel _uiLabel)
    {
        if (_coin > 1000000000)
        {
           _uiLabel.GetComponent<UILabel>().text = (_coin / 1000000000).ToString("f2") + "G" + _laterString;
        }
        else if (_coin > 1000000)
        {
            _uiLabel.GetComponent<UILabel>().text = (_coin / 1000000).ToString("f2") + "M" + _laterString;
        }
        else if (_coin > 1000)
        {
            _uiLabel.GetComponent<UILabel>().text = (_coin / 1000).ToString("f2") + "K" + _laterString;
        }
        else
        {
            _uiLabel.GetComponent<UILabel>().text = _coin.ToString("f2")+ _laterString;
        }
    }
    public void StopTextAnim()
    {
        if (tempUIlabel.transform.GetComponent<TweenScale>() != null)
        {
            tempUIlabel.transform.GetComponent<TweenScale>().to = new Vector3(1f, 1f, 1f);
            tempUIlabel.transform.GetComponent<TweenScale>().enabled = true;
        }
    }

    /// <summary>
    /// Doubles coin gain for AdditionTime seconds. The DoubleGoldView popup is destroyed after one
    /// second, and VideoBtn is greyed and disabled until the countdown restores it.
    /// </summary>
    public void Addition()
    {
        addition = 2;
        UnityEngine.Object ss = Instantiate(Resources.Load("DoubleGoldView"), transform);
        Destroy(ss, 1);
        transform.Find("VideoBtn").Find("zhezhao").gameObject.SetActive(true);
        transform.Find("VideoBtn").GetComponent<TweenScale>().enabled = false;
        transform.Find("VideoBtn").GetComponent<UIButton>().enabled = false;
        transform.Find("VideoBtn").GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
        StartCoroutine("ShowAdditionTime");
    }

    private IEnumerator ShowAdditionTime()
    {
        float t = 0f;//用于累积和计算
        float showT = 0f;//用于显示剩余倒数时间
        UILabel uil = this.transform.Find("VideoBtn").Find("zhezhao").Find("Label").GetComponent<UILabel>();
        while (true)
        {
            t += Time.deltaTime;
            showT = AdditionTime - t;
            // Shows minutes and seconds with no zero padding: 125.7 seconds left displays as
            // "2:5".
            uil.text = ((int)showT / 60) + ":" + ((int)showT % 60);
            // When time is up, the multiplier returns to 1 and the button is restored.
            if (t >= AdditionTime)
            {
                addition = 1;
                this.transform.Find("VideoBtn").Find("zhezhao").gameObject.SetActive(false);
                this.transform.Find("VideoBtn").GetComponent<TweenScale>().enabled = true;
                this.transform.Find("VideoBtn").GetComponent<UIButton>().enabled = true;
                this.transform.Find("VideoBtn").GetComponent<UISprite>().color = Color.white;
                break;
            }
            yield return null;
        }
    }

    public void AcceleClickinBoxADSuccessful()
    {
        // Sets the box timeSize to 5 for AdditionTime seconds, greying the button the same way as
        // Addition.
        boxCtrl.timeSize = 5;
        UnityEngine.Object ss = Instantiate(Resources.Load("DoubleClickView"), transform);
        Destroy(ss, 1);
        transform.Find("AcceleClickinBoxBtn").Find("zhezhao").gameObject.SetActive(true);
        transform.Find("AcceleClickinBoxBtn").GetComponent<TweenScale>().enabled = false;
        transform.Find("AcceleClickinBoxBtn").GetComponent<UIButton>().enabled = false;
        transform.Find("AcceleClickinBoxBtn").GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
        StartCoroutine("AcceleClickinBoxTime");
    }

    private IEnumerator AcceleClickinBoxTime()
    {
        float t = 0f;//用于累积和计算
        float showT = 0f;//用于显示剩余倒数时间
        UILabel uil = this.transform.Find("AcceleClickinBoxBtn").Find("zhezhao").Find("Label").GetComponent<UILabel>();
        while (true)
        {
            t += Time.deltaTime;
            showT = AdditionTime - t;
            uil.text = ((int)showT / 60) + ":" + ((int)showT % 60);
            if (t >= AdditionTime)
            {
                // GetFloat returns 0 when the key is missing. Unless the saved "timeSize" is 5,
                // timeSize returns to 10 and the button comes back; if it is 5, timeSize stays 5
                // and the button is hidden.
                if (PlayerPrefs.GetFloat("timeSize") != 5)
                {
                    boxCtrl.timeSize = 10;
                    this.transform.Find("AcceleClickinBoxBtn").Find("zhezhao").gameObject.SetActive(false);
                    this.transform.Find("AcceleClickinBoxBtn").GetComponent<TweenScale>().enabled = true;
                    this.transform.Find("AcceleClickinBoxBtn").GetComponent<UIButton>().enabled = true;
                    this.transform.Find("AcceleClickinBoxBtn").GetComponent<UISprite>().color = UnityEngine.Color.white;
                }
                else 
                {
                    this.transform.Find("AcceleClickinBoxBtn").gameObject.SetActive(false);
                }
                    break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Each call adds the point for the next id, starting from 1, and saves MaxID as that same id.
    /// </summary>
    public void TestAddPoints()
    {
        AddPoints(testI);
        transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
        MaxID = testI;
        PlayerPrefs.SetInt("MaxID" + SceneNum, MaxID);
        testI++;
    }

    float scF = 0.75f;
    /// <summary>
    /// With tempoffid 0, each threshold id either builds new points, some of them hidden, or opens
    /// a hidden point by its index in pointsCtrl. Levels 7–9 make points 7, 8 and 9 visible in the
    /// order 8, 9, 7.
    /// </summary>
    public void AddPoints(int id) //用于添加第id个点
    {

        // The grid cells shrink to 0.75 height and 0.9 width. Each new point is moved to the
        // front, so the hierarchy order becomes 9, 8, 7, then 1 to 6; only point 8 starts visible.
        if (id == 7 - tempoffid)
        {
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellHeight *= scF;
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellWidth *= scF*1.2f;
            PointItem temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(7);
            temp.transform.SetSiblingIndex(0);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(8);
            temp.transform.SetSiblingIndex(0);
            pointsCtrl.Add(temp);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(9);
            temp.transform.SetSiblingIndex(0);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            for (int i = 0; i < pointsCtrl.Count; i++)
            {
                // Sizes are computed from each PointItem's own width and height fields times
                // 0.975, so every point, old and new, is resized.
                pointsCtrl[i].transform.GetComponent<UISprite>().width = (int)(pointsCtrl[i].width * scF*1.3f);
                pointsCtrl[i].transform.GetComponent<UISprite>().height = (int)(pointsCtrl[i].height * scF* 1.3f);
            }
        }
        if (id == 8 - tempoffid)
        {
            // pointsCtrl[8] is point 9, since points 7 to 9 took indexes 6 to 8.
            pointsCtrl[8].OpenPoint();
        }
        if (id == 9 - tempoffid)
        {
            // pointsCtrl[6] is point 7, the last of the three to open.
            pointsCtrl[6].OpenPoint();
        }

        // Ids 10 to 12 each add one visible point at the same 0.975 size.
        if (id >= 10 - tempoffid && id <= 12 - tempoffid)
        {
            PointItem temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + tempoffid);
            temp.transform.GetComponent<UISprite>().width = (int)(temp.width * scF * 1.3f);
            temp.transform.GetComponent<UISprite>().height = (int)(temp.height * scF * 1.3f);
            pointsCtrl.Add(temp);
        }

        // The grid becomes four per line, and points 13 to 16 go in at sibling positions 3, 7, 11
        // and 15, with only 13 visible. Every point is then resized to 0.75 of its PointItem size.
        if (id == 13 - tempoffid)
        {
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellHeight *= 0.8f;
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellWidth *= 0.85f;
            transform.Find("LandingPoints").GetComponent<UIGrid>().maxPerLine = 4;
            transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
            PointItem temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + tempoffid);
            temp.transform.SetSiblingIndex(3);
            pointsCtrl.Add(temp);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + 1 + tempoffid);
            temp.transform.SetSiblingIndex(7);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + 2 + tempoffid);
            temp.transform.SetSiblingIndex(11);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + 3 + tempoffid);
            temp.transform.SetSiblingIndex(15);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);

            for (int i = 0; i < pointsCtrl.Count; i++)
            {
                pointsCtrl[i].transform.GetComponent<UISprite>().width = (int)(pointsCtrl[i].width * scF);
                pointsCtrl[i].transform.GetComponent<UISprite>().height = (int)(pointsCtrl[i].height * scF);
            }
        }
        if (id == 14 - tempoffid)
        {
            // Indexes 12 to 15 hold points 13 to 16, so ids 14, 15 and 16 open points 14, 15 and
            // 16.
            pointsCtrl[13].OpenPoint();
        }
        if (id == 15 - tempoffid)
        {
            pointsCtrl[14].OpenPoint();
        }
        if (id == 16 - tempoffid)
        {
            pointsCtrl[15].OpenPoint();
        }
        // Points 17 to 20 take sibling positions 0 to 3 and pointsCtrl indexes 16 to 19, with only
        // 17 visible; ids 18 to 20 open the other three.
        if (id == 17 - tempoffid)
        {
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellHeight *= 0.9f;
            transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
            PointItem temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + tempoffid);
            temp.transform.SetSiblingIndex(0);
            pointsCtrl.Add(temp);
            temp.transform.GetComponent<UISprite>().width = (int)(temp.width * scF);
            temp.transform.GetComponent<UISprite>().height = (int)(temp.height * scF);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + 1 + tempoffid);
            temp.transform.SetSiblingIndex(1);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            temp.transform.GetComponent<UISprite>().width = (int)(temp.width * scF);
            temp.transform.GetComponent<UISprite>().height = (int)(temp.height * scF);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + 2 + tempoffid);
            temp.transform.SetSiblingIndex(2);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            temp.transform.GetComponent<UISprite>().width = (int)(temp.width * scF);
            temp.transform.GetComponent<UISprite>().height = (int)(temp.height * scF);
            temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + 3 + tempoffid);
            temp.transform.SetSiblingIndex(3);
            temp.gameObject.SetActive(false);
            pointsCtrl.Add(temp);
            temp.transform.GetComponent<UISprite>().width = (int)(temp.width * scF);
            temp.transform.GetComponent<UISprite>().height = (int)(temp.height * scF);
        }
        if (id == 18 - tempoffid)
        {
            pointsCtrl[17].OpenPoint();
        }
        if (id == 19 - tempoffid)
        {
            pointsCtrl[18].OpenPoint();
        }
        if (id == 20 - tempoffid)
        {
            pointsCtrl[19].OpenPoint();
        }
        // Ids 21 to 24 each add one visible point at 0.75 size.
        if (id >= 21 - tempoffid && id <= 24 - tempoffid)
        {
            PointItem temp = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            temp.Init(id + tempoffid);
            temp.transform.GetComponent<UISprite>().width = (int)(temp.width * scF);
            temp.transform.GetComponent<UISprite>().height = (int)(temp.height * scF);
            pointsCtrl.Add(temp);
        }
        // The grid is enabled again so it lays out whatever changed.
        transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
    }

    //增加人的经验
    public void AddExperience(int _e)
    {
        experience += _e;
        Invoke("UpdateLevelBay", 1.2f);
    }
    //更改人物等级条
    public void UpdateLevelBay()
    {
        // The requirement for level L above 1 is 10 + 15L + Σ(4 + i)(L − i) for i from 0 to L − 2.
        // Level 2 needs 40 + 8 = 48, and level 3 needs 55 + 12 + 10 = 77; level 1 needs 40.
        float buM = 0f;
        if(level == 1)buM = 40f;
        else
        {
            buM = 10 + 15 * level;

            for (int i = 0; level-i > 1; i++)
            {
                buM = buM +(5 + i - 1) * (level - i);

            }
        }

        transform.Find("LevelBar").Find("bg").GetComponent<UISlider>().value = experience / buM;
        transform.Find("LevelBar").Find("bg").Find("LevelText").GetComponent<UILabel>().text = experience + "/" + buM;
        // Leveling needs experience to reach the requirement and the base points to exist, so the
        // call in LoadData only shows the bar. The extra experience is dropped, one new level's
        // points are added, and the method runs again for the new requirement.
        if (experience / buM >= 1 && pointsCtrl.Count > 0)
        {
            level = level + 1;
            experience = 0;
            _instance.AddPoints(level);
            // Experience is now 0 and every requirement is at least 40, so this recursive call
            // only redraws the bar; each outside call raises the level at most once.
            UpdateLevelBay();
        }
        transform.Find("LevelBar").Find("bg").Find("Label").GetComponent<UILabel>().text =""+ level;
    }

    /// <summary>
    /// A point is free when its isHaveItem is -1 and its object is active. One free point is picked
    /// at random with equal odds (Random.Range excludes its upper bound), and null comes back when
    /// none is free.
    /// </summary>
    public PointItem GetRandmPoint()
    {
        List<PointItem> pointX = new List<PointItem>();
        for(int i = 0; i < pointsCtrl.Count; i++)
        {
            if (pointsCtrl[i].isHaveItem == -1 && pointsCtrl[i].gameObject.activeSelf)
            {
                pointX.Add(pointsCtrl[i]);
            }
        }
        if (pointX.Count == 0) return null;
        else return pointX[UnityEngine.Random.Range(0, pointX.Count)];
    }

    /// <summary>
    /// isPause is ignored, so progress is saved both when the app pauses and when it resumes.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        SaveData();
    }
}

/*
 * Drives the timed spawning of boxes onto free points. A coroutine started by Init fills a slider
 * over timeSize seconds, and each fill drops a normal box; every (luckyNumber+1)th fill tries a
 * gift box whose level comes from GameCtrl's MaxID. Clicks through SubTime push the slider
 * forward, and a hint hand reappears after 3 seconds without a click during some tutorial steps.
 * Two purchases lower timeSize and luckyNumber to 5 and save them in PlayerPrefs. On Start the
 * saved values hide the matching pay buttons, or the whole pay panel when both are bought.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxCtrl : MonoBehaviour
{
    private UISlider slider;
    private UILabel num;
    /// <summary>
    /// Counts fills since the last gift turn; it resets to 0 once it passes luckyNumber.
    /// </summary>
    private int CreateNumber;

    private UISprite hand;

    /// <summary>
    /// Seconds since the last SubTime click; Update shows the hand again once it passes 3.
    /// </summary>
    private float t;

    public float timeSize=10;
    public int luckyNumber=10;

    private void Awake()
    {
        slider = transform.Find("bg").GetComponent<UISlider>();
        num = transform.Find("bg").Find("Label").GetComponent<UILabel>();

        hand = transform.Find("Hand").GetComponent<UISprite>();
    }
    // Start is called before the first frame update
    void Start()
    {

        LoadData();


        // A value of 5 marks the normal-box purchase as done, so the paid button is hidden and
        // VideoBtn and the box panel are moved into new positions.
        if (timeSize==5)
        {
            GameCtrl._instance.payCtrl.CloseBtn1();
            GameCtrl._instance.transform.Find("AcceleClickinBoxBtn").gameObject.SetActive(false);

            GameCtrl._instance.transform.Find("VideoBtn").transform.localPosition= new Vector3(GameCtrl._instance.transform.Find("VideoBtn").transform.localPosition.x+13f, GameCtrl._instance.transform.Find("StoreBtn").transform.localPosition.y+8f, GameCtrl._instance.transform.Find("VideoBtn").transform.localPosition.z);
            GameCtrl._instance.boxCtrl.transform.localPosition = new Vector3(0,GameCtrl._instance.boxCtrl.transform.localPosition.y, GameCtrl._instance.boxCtrl.transform.localPosition.z);
        }
        if (luckyNumber==5)
        {
            GameCtrl._instance.payCtrl.CloseBtn2();
        }
        if (timeSize==5 &&  luckyNumber==5)
        {
            GameCtrl._instance.transform.Find("PayCtrl").Find("pay").gameObject.SetActive(false);
        }


    }
    public void Init()
    {
        StartCoroutine("CreateBoxCtrl");
    }
    public void SuccessPayAddNormalBox()
    {
        timeSize = 5;
        PlayerPrefs.SetFloat("timeSize" , timeSize);
        Debug.Log("PayAddNormalBox");
        if (luckyNumber == 5)
        {
            GameCtrl._instance.transform.Find("PayCtrl").Find("pay").gameObject.SetActive(false);
        }
    }
    public void SuccessPayAddLuckyBox()
    {
        luckyNumber = 5;
        PlayerPrefs.SetInt("luckyNumber", luckyNumber);
        Debug.Log("PayAddLuckyBox");
        if (timeSize == 5)
        {
            GameCtrl._instance.transform.Find("PayCtrl").Find("pay").gameObject.SetActive(false);
        }
    }
    public void LoadData()
    {
        // Falls back to 10 when nothing is saved, while luckyNumber falls back to its current
        // field value.
        timeSize = PlayerPrefs.GetFloat("timeSize", 10);
        luckyNumber = PlayerPrefs.GetInt("luckyNumber", luckyNumber);
        Debug.Log("LoadDatatimeSize----" + timeSize + "luckyNumber----" + luckyNumber);
    }
    public void SaveData()
    {
        Debug.Log("SaveDatatimeSize--" + timeSize + "luckyNumber---" + luckyNumber);
        PlayerPrefs.SetFloat("timeSize" , timeSize) ;
        PlayerPrefs.SetInt("luckyNumber", luckyNumber);
    }
    IEnumerator CreateBoxCtrl()
    {
        slider.value=0;
        while (true)
        {
            // A null point means there is no free spot, so the slider stops and the label shows
            // Full.
            if (GameCtrl._instance.GetRandmPoint() != null)
            {
                if (slider.value < 1)
                {
                    // While isHelp is 1 to 4, the slider does not advance on its own.
                    if (GameCtrl._instance.isHelp < 1 || GameCtrl._instance.isHelp > 4)
                    {
                        // Fills at 1/timeSize per second, so timeSize 10 takes about 10 seconds
                        // per box and timeSize 5 takes about 5.
                        slider.value += Time.deltaTime / (timeSize);
                    }
                }
                else
                {
                    slider.value = 0;
                    CreateNumber++;
                    // With luckyNumber 10, fills 1 to 10 create normal boxes and the 11th resets
                    // the counter and takes the gift branch, so this happens once in 11 fills.
                    if (CreateNumber > luckyNumber)
                    {
                        CreateNumber = 0;
                        // When MaxID is 5 or less, the gift turn drops a normal level-1 box
                        // instead.
                        if (GameCtrl._instance.MaxID>5)
                        {

                            if (GameCtrl._instance.MaxID > 10)
                            {
                                float q = Random.Range(0f, 1f);
                                // About 10% of gifts get level MaxID-4 and the rest get MaxID-5 to
                                // MaxID-8. For example, MaxID 14 gives 10, or else 6 to 9.
                                if (q > 0.9f)
                                {
                                    CreateGiftBox(GameCtrl._instance.MaxID - 4, GameCtrl._instance.GetRandmPoint());
                                }
                                else
                                {

                                    CreateGiftBox(GameCtrl._instance.MaxID - Random.Range(1, 5) - 4, GameCtrl._instance.GetRandmPoint());
                                }

                            }
                            else
                            {
                                // The int Range excludes its upper bound, so MaxID 10 gives 2 to 5
                                // and MaxID 7 gives only 2.
                                CreateGiftBox(Random.Range(2, GameCtrl._instance.MaxID-4), GameCtrl._instance.GetRandmPoint());
                            }

                        }
                        else
                        {
                            CreateBox(1,GameCtrl._instance.GetRandmPoint());
                        }

                    }
                    else
                    {
                        CreateBox(1, GameCtrl._instance.GetRandmPoint());
                    }
                }
                // Shows the whole seconds left. For example, timeSize 10 and a value of 0.35 give
                // 10 - 3 = 7.
                num.text = (timeSize - (int)(slider.value * timeSize)).ToString();
            }
            else
            {
                num.text = "Full";
            }
            yield return null;
        }
    }
    public void SubTime()
    {
        // Each click adds one second's worth of fill. A full slider becomes a box on the
        // coroutine's next frame if a point is free.
        slider.value += (1/timeSize);
        AudioCtrl._instance.PlayClickBoxAudio();
        hand.enabled = false;
        t = 0;
        // A click in tutorial step 5 moves the tutorial on to step 6.
        if (GameCtrl._instance.isHelp == 5)
        {
            GameCtrl._instance.isHelp = 6;
        }
    }
    private void Update()
    {
        t += Time.deltaTime;
        // Only tutorial steps 0, 5, 6 and 7 bring the hand back. t keeps growing in the other
        // steps, so the hand can show right away on entering one of these.
        if (GameCtrl._instance.isHelp == 0 || GameCtrl._instance.isHelp == 5 || GameCtrl._instance.isHelp == 6|| GameCtrl._instance.isHelp == 7)
        {
            if (t > 3)
            {
                t = 0;
                hand.enabled = true;
            }
        }
    }
    /// <summary>
    /// 生成正常盒子
    /// </summary>
    /// <param name="_point"></param>
    static void CreateBox(PointItem _point)
    {
        // The level comes from BoxItem's one-argument Init, which uses MaxID-12 with a floor of 1.
        Instantiate(Resources.Load<BoxItem>("Box"), _point.transform).Init(_point);
    }
    public static void CreateBox(int _sl, PointItem _point)
    {
        Instantiate(Resources.Load<BoxItem>("Box"), _point.transform).Init(_sl, _point);
    }

    /// <summary>
    /// 生成福利盒子
    /// </summary>
    /// <param name="_sl"></param>
    /// <param name="_point"></param>
    public void CreateGiftBox(int _sl, PointItem _point)
    {
        // Keeps the level at least MaxID-9 and then at least 1. For example, MaxID 20 lifts 8 to
        // 11, and the floor of 1 decides whenever MaxID is below 10.
        if (_sl < GameCtrl._instance.MaxID - 9)
        {
            _sl = GameCtrl._instance.MaxID - 9;
        }
        if (_sl < 1)
        {
            _sl = 1;
        }
        Instantiate(Resources.Load<BoxItem>("GiftBox"), _point.transform).Init(_sl, _point);
    }
}

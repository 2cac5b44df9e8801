/*
 * Computes coin earnings for the time the player was away. The leave time is saved per scene on
 * disable and on pause. Each time the object is enabled, ShowGain runs 0.3 s later: it reads the
 * saved time, caps the gap at 10800 seconds, and pays half of the current per-second output of all
 * filled points, scaled by addition. A nonzero gain opens the window, hides other views and counts
 * the label up over 2 seconds. Outside tutorial steps 1 to 4, one level-1 box is dropped for every
 * 10 seconds away while points remain free.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GainCtrl : MonoBehaviour
{
    public decimal GainCoin;
    public decimal LastCoin;
    public decimal increment;
    public UILabel textCoin;
    public System.TimeSpan timeLong;
    public System.DateTime leaveTime;

    private decimal leaveMinute;
    private double leaveSecond;

    private void Awake()
    {
        textCoin= transform.Find("GainWindow").Find("Label").GetComponent<UILabel>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Init()
    {
        CalculateGainCoin();
        if (GainCoin!=0)
        {
            GameCtrl._instance.UpdateText(GainCoin, textCoin);
        }
    }
    /// <summary>
    /// 计算收益
    /// </summary>
    public void CalculateGainCoin()
    {
        increment = 0;
        for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
        {
            if (GameCtrl._instance.pointsCtrl[i].isHaveItem > 0)
            {
               // Dividing threeSecondOutputDecimal by 3 turns each spinner's three-second yield
               // into a per-second rate.
               increment += GameCtrl._instance.pointsCtrl[i].spinner.threeSecondOutputDecimal / 3 * (decimal)GameCtrl._instance.addition;
            }
        }

        // For example, 2 coins per second over the capped 10800 s gives 2 * 10800 * 0.5 = 10800
        // coins.
        GainCoin = increment * (decimal)leaveSecond * 0.5m;

    }
    /// <summary>
    /// 隐藏自己时记录时间
    /// </summary>
    private void OnDisable()
    {
        PlayerPrefs.SetString("leaveTime" + GameCtrl._instance.SceneNum, System.DateTime.Now.ToString());
    }
    public void ShowGain()
    {
        // With no saved time it falls back to now, so the gap is close to zero.
        leaveTime = System.DateTime.Parse(PlayerPrefs.GetString("leaveTime" + GameCtrl._instance.SceneNum, System.DateTime.Now.ToString()));
         timeLong = System.DateTime.Now.Subtract (leaveTime);
        if (timeLong.TotalSeconds>(10800))
        {
            leaveSecond = 10800;

        }
        else
        {
            leaveSecond = timeLong.TotalSeconds;
        }
        CalculateGainCoin();
        if (GainCoin!=0)
        {
            transform.Find("GainWindow").gameObject.SetActive(true);
            GameCtrl._instance.transform.Find("StoreWindow").gameObject.SetActive(false);
            GameCtrl._instance.transform.Find("NewtopView").gameObject.SetActive(false);
            GameCtrl._instance.transform.Find("SorryView").gameObject.SetActive(false);
            StartCoroutine("ShowGainTimer");
        }
        if (GameCtrl._instance.isHelp<1 || GameCtrl._instance.isHelp>4)
        {
            // For example, 95 s away gives 9 tries, and a try with no free point creates nothing.
            int size = (int)leaveSecond / 10;
            for (int i = 0; i < size; i++)
            {
                if (GameCtrl._instance.GetRandmPoint() != null)
                {
                    BoxCtrl.CreateBox(1, GameCtrl._instance.GetRandmPoint());
                }
            }
        }
    }
    IEnumerator ShowGainTimer()
    {
        float t = 0;
        float tSize = 2;
        while (true)
        {
            t += Time.deltaTime;
            if (t <= tSize)
            {
                // The label grows linearly from 0 to GainCoin over tSize seconds, then is set to
                // the exact value.
                GameCtrl._instance.UpdateText(GainCoin * (decimal)(t / tSize), textCoin);
            }
            else
            {
                GameCtrl._instance.UpdateText(GainCoin, textCoin);
                break;
            }

            yield return null;
        }

    }
    private void OnEnable()
    {

        Invoke("ShowGain", 0.3f);
    }

    private void OnApplicationFocus(bool isFocus)
    {
    }
    private void OnApplicationPause(bool isPause)
    {
        if (isPause== true)
        {
           
            PlayerPrefs.SetString("leaveTime" + GameCtrl._instance.SceneNum, System.DateTime.Now.ToString());
        }
    }
    public void CloseGain()
    {
        transform.Find("GainWindow").gameObject.SetActive(false);
    }
    public void AddGainCoin()
    {
        GameCtrl._instance.AddCoin(GainCoin);
        CloseGain();
    }
    public void AddGainCoinAddition()
    {
        SDK._instance.LoginAD();
    }
    public void RewardAddGainCoinAddition()
    {
        // Pays twice the computed gain and closes the window.
        GameCtrl._instance.AddCoin(GainCoin*2);
        CloseGain();
    }
    public void RefreshInterface()
    {

    }
}

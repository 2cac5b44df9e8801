/*
 * A box that drops onto a point and becomes a spinner when clicked. Either Init sets the level,
 * marks the point with SetPointState(0), starts a one-second fall from y 720, and draws the box
 * above the others for its first second. A click plays a ten-frame open animation, destroys the
 * box after 0.5 s, and spawns a Spinner of that level under the same parent. Boxes tagged Gift
 * also open the collection view and hand it the new spinner. Clicks during tutorial steps 2 and 3
 * move the tutorial forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxItem : MonoBehaviour
{
    public PointItem point;
    public int spinnerLevel = 1;
    private void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OpenBox;
    }
    public void Init(PointItem _point)
    {
        // The level trails the top level by 12 and never drops below 1. For example, MaxID 15
        // gives 3.
        spinnerLevel = GameCtrl._instance.MaxID-12;
        if(spinnerLevel<1)
        {
            spinnerLevel = 1;
        }
        transform.localPosition = new Vector3(0, 720, 0);
        TweenMove();
        point = _point;
        _point.SetPointState(0);
        transform.GetComponent<UISprite>().depth = 3;
        // Depth 3 while falling; ChangeDepthTimer lowers it to 2 after about one second, the same
        // length as the fall tween.
        StartCoroutine("ChangeDepthTimer");
    }
    public void Init(int _sl,PointItem _point)
    {
        spinnerLevel = _sl;
        transform.localPosition = new Vector3(0, 720, 0);
        TweenMove();
        point = _point;
        _point.SetPointState(0);
        transform.GetComponent<UISprite>().depth = 3;
        StartCoroutine("ChangeDepthTimer");
    }
    IEnumerator ChangeDepthTimer()
    {
        float t = 0;
        while (true)
        {
            t += Time.deltaTime;
            if (t > 1)
            {
                transform.GetComponent<UISprite>().depth = 2;
                break;
            }
            yield return null;
        }
    }
    /// <summary>
    /// 下落动画
    /// </summary>
    public void TweenMove()
    {
        if (tag=="Gift")
        {
            // Gift boxes land at y 20 and normal ones at y 10. Both falls last one second and
            // share the curve from the animationCurve object.
            TweenPosition.Begin(gameObject, 1, new Vector3(0, 20, 0)).animationCurve = GameCtrl._instance.transform.Find("animationCurve").GetComponent<TweenPosition>().animationCurve;
        }
        else
        {
            TweenPosition.Begin(gameObject, 1, new Vector3(0, 10, 0)).animationCurve = GameCtrl._instance.transform.Find("animationCurve").GetComponent<TweenPosition>().animationCurve;
        }
    }
    void OpenBox(GameObject go)
    {
        StartCoroutine("OpenBoxAnim");
        // The 0.5 s delay leaves time for OpenBoxAnim's ten frames, one every 0.05 s.
        Destroy(gameObject, 0.5f);
        AudioCtrl._instance.PlayClickBoxAudio();
        if (transform.tag=="Gift")
        {
            GameCtrl._instance.OpenCollectView(spinnerLevel);
            SpinnerItem spinner= Instantiate(Resources.Load<SpinnerItem>("Spinner"),transform.parent);
            spinner.Init(spinnerLevel,point);
            GameObject.FindGameObjectWithTag("CollectanView").transform.GetComponent<CollectanCtrl>().spinner = spinner;
        }
        else
        {
            Instantiate(Resources.Load<SpinnerItem>("Spinner"), transform.parent).Init(spinnerLevel,point);
        }
        if(GameCtrl._instance.isHelp==2)
        {
            GameCtrl._instance.isHelp = 3;
            // Step 2 moves the tutorial to step 3 and drops a new level-1 box on point index 2.
            BoxCtrl.CreateBox(1, GameCtrl._instance.pointsCtrl[2]);
            GameCtrl._instance.helpCtrl.transform.Find("View_2").gameObject.SetActive(false);
            GameCtrl._instance.helpCtrl.transform.Find("View_3").gameObject.SetActive(true);
            GameCtrl._instance.handCtrl.GetComponent<UISprite>().enabled = false;
        }
        else if (GameCtrl._instance.isHelp == 3)
        {
            GameCtrl._instance.isHelp = 4;
            GameCtrl._instance.handCtrl.GetComponent<UISprite>().enabled = false;
            GameCtrl._instance.helpCtrl.transform.Find("View_3").gameObject.SetActive(false);
            GameCtrl._instance.helpCtrl.transform.Find("View_4").gameObject.SetActive(true);
        }
    }
    IEnumerator OpenBoxAnim()
    {
        UISprite uis = transform.GetComponent<UISprite>();
        // Turning off the collider blocks a second click while the animation plays.
        transform.GetComponent<BoxCollider2D>().enabled = false;
        float t = 0;
        int i = 1;
        while (true)
        {
            t += Time.deltaTime;
            if (t > 0.05f)
            {
                t = 0;
                uis.spriteName = "openbox_" + i;
                uis.MakePixelPerfect();

                i++;
                if (i > 10)
                {
                    break;
                }
            }
            yield return null;
        }
    }
}

/*
 * Moves a tutorial pointer sprite according to GameCtrl.isHelp, the current tutorial step. While
 * the step is nonzero, Update re-runs ShowHand every half second, so the hand follows targets that
 * appear or move later. Several steps also toggle the View_N panels under helpCtrl. Step 0 is
 * handled only when ShowHand is called directly: it puts the hand back under GameCtrl and hides
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 手的显示控制 </summary>
public class HandCtrl : MonoBehaviour
{
    /// <summary>
    /// Seconds accumulated since the last ShowHand call.
    /// </summary>
    private float t;

    // Use this for initialization
    private void Start()
    {
    }

    public void DestroySelf()
    {
        Destroy(transform.gameObject);
    }

    // Update is called once per frame
    private void Update()
    {
        if (GameCtrl._instance.isHelp != 0)
        {
            t += Time.deltaTime;
            // At 60 frames per second, this fires about every 31 frames.
            if (t > 0.5f)
            {
                ShowHand();
                t = 0;
            }
        }
    }

    public void ShowHand()
    {
        switch (GameCtrl._instance.isHelp)
        {
            case 0:
                /** 点击界面任意位置继续游戏*/
                transform.parent = GameCtrl._instance.transform;
                transform.GetComponent<UISprite>().enabled = false;
                break;

            case 1:
                /** 点击开箱子按钮*/
                transform.position = GameCtrl._instance.transform.Find("boxCtrl").transform.position;
                break;

            case 2:
                /** 放入到指定未占领的格子中*/
                for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
                {
                    // The loop does not stop at the first match, so the hand ends on the last
                    // empty slot. With no empty slot, neither the position nor the visibility
                    // changes.
                    if (GameCtrl._instance.pointsCtrl[i].isHaveItem == 0)
                    {
                        transform.GetComponent<UISprite>().enabled = true;
                        transform.position = GameCtrl._instance.pointsCtrl[i].transform.position;
                    }
                }
                break;

            case 3:
                /** 再次点击开箱子按钮*/
                transform.GetComponent<UISprite>().enabled = true;
                // Uses a fixed slot index, so at least three slots must exist.
                transform.position = GameCtrl._instance.pointsCtrl[2].transform.position;
                break;

            case 4:
                /** 将两个相同的物品拖到一起*/
                List<PointItem> point4 = new List<PointItem>();
                for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
                {
                    if (GameCtrl._instance.pointsCtrl[i].isHaveItem == 1)
                    {
                        point4.Add(GameCtrl._instance.pointsCtrl[i]);
                    }
                }
                // Animates in local coordinates from the second occupied slot to the first. The
                // tween is re-enabled on every tick.
                if (point4.Count >= 2)
                {
                    TweenPosition t = GetComponent<UISprite>().transform.GetComponent<TweenPosition>();
                    t.to = point4[0].transform.localPosition;
                    t.from = point4[1].transform.localPosition;
                    GetComponent<UISprite>().enabled = true;
                    t.enabled = true;
                }
                break;

            case 5:
                /** 点击开箱子广告*/
                GameCtrl._instance.helpCtrl.transform.Find("View_5").gameObject.SetActive(true);
                transform.position = GameCtrl._instance.transform.Find("boxCtrl").transform.position;
                break;

            case 6:
                /** 通知点击"商店"按钮*/
                GameCtrl._instance.helpCtrl.transform.Find("View_5").gameObject.SetActive(false);
                GameCtrl._instance.helpCtrl.transform.Find("View_1").gameObject.SetActive(false);
                // With 1000 coins or fewer, only the two panels are hidden, and the check repeats
                // on later ticks.
                if (GameCtrl._instance.numCoin > 1000)
                {
                    GameCtrl._instance.helpCtrl.transform.Find("View_6").gameObject.SetActive(true);
                    transform.position = GameObject.FindGameObjectWithTag("StoreBtn").transform.position;
                    transform.GetComponent<UISprite>().enabled = true;
                }
                break;

            case 7:
                /** 提示点击商店中的商品按钮*/
                GameCtrl._instance.helpCtrl.transform.Find("View_7").gameObject.SetActive(true);
                // The lookup returns null while no active object carries the tag, for example
                // before the store opens. The step is then retried next tick.
                GameObject buy = GameObject.FindGameObjectWithTag("BuyBtn");
                if (buy != null)
                {
                    // Parenting the hand to the button makes it move with the scrolling list.
                    // Depth 9 draws it above the bar.
                    transform.parent = buy.transform;
                    transform.GetComponent<UISprite>().enabled = false;
                    transform.GetComponent<UISprite>().enabled = true;
                    transform.GetComponent<UISprite>().depth = 9;
                    transform.position = buy.transform.position;
                }
                break;

            case 8:
                /** 提示点击场景按钮*/
                GameObject scene = GameObject.FindGameObjectWithTag("SceneBtn");
                if (scene != null)
                {
                    // Moves the hand back under GameCtrl at depth 4, out of the store list.
                    transform.parent = GameCtrl._instance.transform;
                    transform.GetComponent<UISprite>().enabled = true;
                    transform.GetComponent<UISprite>().depth = 4;
                    transform.position = scene.transform.position;
                    GameCtrl._instance.helpCtrl.transform.Find("View_8").gameObject.SetActive(true);
                }
                break;

            default:
                break;
        }
    }
}

/*
 * Fills the collection view's roulette and handles its upgrade. Init sets the first sprite to the
 * won level and the others to random levels from 1 to MaxID, all taken from the current scene's
 * atlas. ClickUpgrade asks the SDK for an ad. UpdateSuccessful raises the shown level by one and
 * upgrades the spinner that BoxItem stored in this view.
 */
using System;
using UnityEngine;

public class CollectanCtrl : MonoBehaviour
{
    public static CollectanCtrl _instance;
    public UISprite[] uis;

    public SpinnerItem spinner;

    // Start is called before the first frame update
    void Start()
    {
        _instance = this;
    }
    public void Init(int _id)
    {
        uis = transform.Find("roulette").GetComponentsInChildren<UISprite>();
        uis[0].atlas = Resources.Load<UIAtlas>("Scene_"+(GameCtrl._instance.SceneNum+1));
        uis[0].spriteName = "Spinner_" + _id;
        for (int i = 1; i < uis.Length; i++)
        {
            uis[i].atlas = Resources.Load<UIAtlas>("Scene_" + (GameCtrl._instance.SceneNum + 1));
            uis[i].spriteName = "Spinner_" + UnityEngine.Random.Range(1,GameCtrl._instance.MaxID+1);
        }
    }
    /// <summary>
    /// 合成升级
    /// </summary>
    public void ClickUpgrade()
    {
        SDK._instance.UpgradeTownAD();
    }
    /// <summary>
    /// 播放视频成功
    /// </summary>
    public void UpdateSuccessful()
    {
        GameCtrl._instance.OpenCollectView_id++;
        transform.Find("icon").GetComponent<UISprite>().spriteName = "Spinner_" + GameCtrl._instance.OpenCollectView_id;
        spinner.Upgrade(1);
        transform.Find("UpgradeBtn").gameObject.SetActive(false);
    }
   
}

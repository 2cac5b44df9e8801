/*
 * Shows and hides the pay panel and the purchase-result panel, both looked up once in Start, so
 * Start must run before any other call. Purchaser.ProcessPurchase calls one of the two success
 * methods. Each success method grants the reward through boxCtrl, shows the Buyhei overlay on its
 * bar, shows the acquired panel with a matching icon, and closes the pay panel.
 */
using UnityEngine;
/// <summary>
/// 处理商店中付费所有内容和操作
/// </summary>
public class PayCtrl : MonoBehaviour
{
    /// <summary> 付费视窗 </summary>
    private Transform payView;
    /// <summary> 购买成功界面</summary>
    private Transform acquiredView;

    // Use this for initialization
    private void Start()
    {
        payView = transform.Find("PayView").transform;
        acquiredView = transform.Find("AcquiredView").transform;
    }

    /// <summary>
    /// 开启付费界面
    /// </summary>
    public void OpenPayView()
    {
        payView.gameObject.SetActive(true);
    }

    public void ClosePayView()
    {
        payView.gameObject.SetActive(false);
    }

    public void CloseAcquiredView()
    {
        acquiredView.gameObject.SetActive(false);
    }

    /// <summary>
    /// 在购买的界面点击了关闭按钮
    /// </summary>
    public void CloseBtn1()
    {
        // The close buttons don't hide the pay panel; they show the Buyhei overlay on their own
        // bar.
        transform.Find("PayView").Find("bgBar1").Find("Buyhei").gameObject.SetActive(true);
    }

    public void CloseBtn2()
    {
        transform.Find("PayView").Find("bgBar2").Find("Buyhei").gameObject.SetActive(true);
    }

    public void OpenAcquiredView1()
    {
        acquiredView.gameObject.SetActive(true);
        // The icon is chosen by sprite name, one per purchasable product.
        transform.Find("AcquiredView").Find("icon").GetComponent<UISprite>().spriteName = "DobleSpeed";
    }

    public void OpenAcquiredView2()
    {
        acquiredView.gameObject.SetActive(true);
        transform.Find("AcquiredView").Find("icon").GetComponent<UISprite>().spriteName = "DobleGift";
    }

    /// <summary>
    /// 购买开箱子次数成功，将购买次数返还
    /// </summary>
    public void SuccessPayAddNormalBox()
    {
        GameCtrl._instance.boxCtrl.SuccessPayAddNormalBox();
        transform.Find("PayView").Find("bgBar1").Find("Buyhei").gameObject.SetActive(true);
        // Only the normal-box purchase also hides the AcceleClickinBoxBtn button.
        GameCtrl._instance.transform.Find("AcceleClickinBoxBtn").gameObject.SetActive(false);
        // The acquired panel opens before the pay panel closes, so the result shows in the same
        // call.
        OpenAcquiredView1();
        ClosePayView();
    }

    /// <summary>
    /// 购买幸运开箱子次数成功，将购买次数返还
    /// </summary>
    public void SuccessPayAddLuckyBox()
    {
        GameCtrl._instance.boxCtrl.SuccessPayAddLuckyBox();
        transform.Find("PayView").Find("bgBar2").Find("Buyhei").gameObject.SetActive(true);
        OpenAcquiredView2();
        ClosePayView();
    }

    // Update is called once per frame
    private void Update()
    {
    }
}

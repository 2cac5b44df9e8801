/*
 * Drives one store bar. Init reads its purchase count from PlayerPrefs and derives the price as
 * the base price times 1.15 raised to that count. RefreshInterface then sets the lock state from
 * GameCtrl.MaxID, switches the child objects to match, and enables buying only when coins cover
 * the price. GoodsCtrl sets isAD and isLock from outside before calling RefreshInterface.
 */
using UnityEngine;

public class GoodsItem : MonoBehaviour
{
    /// <summary> 商品模型 </summary>
    public UISprite icon;
    /// <summary> 商品名字 </summary>
    public string nameGoods;
    /// <summary> 商品价格 </summary>
    public decimal price;
    /// <summary> 商品基准价格 </summary>
    public decimal priceBasic;

    /// <summary> 模型的索引ID </summary>
    public int ID;

    public int BuyNum = 0;

    public bool isAD = false;
    public UILabel pText;
    public bool isLock = true;

    // Use this for initialization
    private void Start()
    {
    }

    public void TestDebug()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_id">初始化预制商品的ID</param>
    public void Init(int _id)
    {
        ID = _id;
        nameGoods = "Goods_" + ID;
        // The key joins the scene number and the id, for example "0BuyNum_5"; a missing key reads
        // as 0 purchases.
        BuyNum = PlayerPrefs.GetInt(GameCtrl._instance.SceneNum + "BuyNum_" + ID);
        // Ids start at 2, so the table is read from index 1. Id 40 reads index 39.
        priceBasic = ConfigurationFile.priceBasicDecimal[ID - 1] * 1000;
        // Example: a base of 2000 with BuyNum 2 gives 2000 × 1.3225 = 2645. The power is computed
        // in float, then converted to decimal.
        price = priceBasic * (decimal)Mathf.Pow(1.15f, BuyNum);
        RefreshInterface();
    }

    /// <summary>
    /// 刷新界面内容
    /// </summary>
    public void RefreshInterface()
    {
        gameObject.name = nameGoods;
        // A bar unlocks once MaxID reaches ID + 4; id 5 needs MaxID 9.
        if (GameCtrl._instance.MaxID >= ID + 4)
        {
            isLock = false;
        }
        else if (ID == 2 && GameCtrl._instance.isGoodsFreeBtnHaveOne == false)
        {
            isLock = false;
        }
        else
        {
            isLock = true;
        }
        // Overrides the branches above, so id 2 is never locked.
        if (ID == 2)
        {
            isLock = false;
        }
        icon = transform.Find("spinner").GetComponent<UISprite>();
        // The atlas follows the scene: SceneNum 0 loads "Scene_1".
        icon.atlas = Resources.Load<UIAtlas>("Scene_" + (GameCtrl._instance.SceneNum + 1));
        icon.spriteName = "Spinner_" + ID;
        icon.MakePixelPerfect();
        pText = transform.Find("price").GetComponent<UILabel>();
        if (isAD == true)
        {
            transform.Find("free").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("free").gameObject.SetActive(false);
        }
        if (isLock == false)
        {
            icon.gameObject.SetActive(true);
            GameCtrl._instance.UpdateTextDonTMove(price, "", pText);
            pText.gameObject.SetActive(true);
            transform.Find("bg").gameObject.SetActive(true);
            transform.Find("grybox").gameObject.SetActive(false);
            transform.Find("lock").gameObject.SetActive(false);
            GetComponent<UISprite>().depth = 7;
            transform.Find("BuyBtn").gameObject.SetActive(true);
            // The button state is rechecked on each refresh. A bar disabled as "LackBtn" is
            // re-enabled only by a later RefreshInterface after coins rise.
            if (GameCtrl._instance.numCoin < price)
            {
                transform.Find("BuyBtn").GetComponent<UISprite>().spriteName = "LackBtn";
                transform.Find("BuyBtn").GetComponent<UIButton>().enabled = false;
            }
            else
            {
                transform.Find("BuyBtn").GetComponent<UISprite>().spriteName = "buy";
                transform.Find("BuyBtn").GetComponent<UIButton>().enabled = true;
            }
        }
        else
        {
            icon.gameObject.SetActive(false);
            pText.gameObject.SetActive(false);
            transform.Find("grybox").gameObject.SetActive(true);
            transform.Find("lock").gameObject.SetActive(true);
            transform.Find("BuyBtn").gameObject.SetActive(false);
        }
    }

    /// <summary> 更改价格 </summary>
    public void ChangePrice()
    {
        // A price of exactly 1000 jumps to 1500; any other price is scaled, for example 2000
        // becomes about 2300.
        if (price == 1000)
        {
            price = 1500;
        }
        else
        {
            price = price * 1.14999997615814m;
        }
        // Only the label changes here. The buy button's enabled state waits for the next
        // RefreshInterface.
        GameCtrl._instance.UpdateTextDonTMove(price, "", pText);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}

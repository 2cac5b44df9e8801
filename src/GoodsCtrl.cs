/*
 * Builds the store list of 39 goods bars, shows the player's coin total in short form while the
 * store is open, and marks one bar as free in exchange for an ad. Init must run before
 * RefreshInterface, because it fills goodsItem. ClickFree records the chosen id and starts the ad,
 * and RewardFreeGoods later hands that stored freeID to GameCtrl.FreeGoods, so the two calls must
 * come in that order.
 */
using UnityEngine;
public class GoodsCtrl : MonoBehaviour
{
    /// <summary> 所有商品信息数据 </summary>
    public GoodsItem[] goodsItem;

    /// <summary> 免费商群中的商品ID </summary>
    private int freeID;//免费商品选项

    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
    }

    public void Init()
    {
        goodsItem = new GoodsItem[39];
        for (int i = 0; i < goodsItem.Length; i++)
        {
            // Each bar is a new instance of the "GoodsBar" resource placed under GoodsScrollView.
            // Init(i + 2) gives ids 2 to 40, so bar index j always holds goods id j + 2.
            goodsItem[i] = Instantiate(Resources.Load<GoodsItem>("GoodsBar"), transform.Find("GoodsScrollView").transform);
            goodsItem[i].Init(i + 2);
        }
        transform.Find("GoodsScrollView").GetComponent<UIGrid>().enabled = true;
    }

    // Update is called once per frame
    private void Update()
    {
        if (GameCtrl._instance.isOpenStore == true)
        {
            if (GameCtrl._instance.numCoin > 1000000000)
            {
                // Thresholds are strict: 2,500,000 coins shows "2.50M", while exactly 1000 falls
                // through to "1000.00".
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = (GameCtrl._instance.numCoin / 1000000000).ToString("f2") + "G";
            }
            else if (GameCtrl._instance.numCoin > 1000000)
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = (GameCtrl._instance.numCoin / 1000000).ToString("f2") + "M";
            }
            else if (GameCtrl._instance.numCoin > 1000)
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = (GameCtrl._instance.numCoin / 1000).ToString("f2") + "K";
            }
            else
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = GameCtrl._instance.numCoin.ToString("f2");
            }
        }
    }

    public void RewardFreeGoods()
    {
        GameCtrl._instance.FreeGoods(freeID);
    }

    /// <summary>
    /// 点击了免费商品按钮
    /// </summary>
    public void ClickFree(int _id)
    {
        SDK._instance.StoreFreeAD();
        freeID = _id;
    }

    /// <summary>
    /// 刷新商品界面
    /// </summary>
    public void RefreshInterface()
    {
        // i is the distance below MaxID of the goods offered free. Below MaxID 9 it is fixed at 4.
        int i = RandomAD();
        if (GameCtrl._instance.MaxID < 9)
        {
            i = 4;
        }
        // For early progress the free offer always goes on the first bar (id 2). Setting
        // isGoodsFreeBtnHaveOne stops a second free bar from being marked.
        if (GameCtrl._instance.MaxID < 6 && GameCtrl._instance.isGoodsFreeBtnHaveOne == false)
        {
            goodsItem[0].isAD = true;
            goodsItem[0].isLock = false;
            GameCtrl._instance.isGoodsFreeBtnHaveOne = true;
            goodsItem[0].RefreshInterface();
        }
        if (GameCtrl._instance.MaxID >= 6)
        {
            for (int j = 0; j < goodsItem.Length; j++)
            {
                // The target index j = MaxID - i - 2 maps to goods id MaxID - i. For example,
                // MaxID 10 and i 5 give j 3 and id 5. GoodsItem unlocks ids up to MaxID - 4, so
                // the chosen bar is always unlocked.
                if (GameCtrl._instance.MaxID - i - 2 == j && GameCtrl._instance.isGoodsFreeBtnHaveOne == false && GameCtrl._instance.MaxID >= 6)
                {
                    goodsItem[j].isAD = true;
                    GameCtrl._instance.isGoodsFreeBtnHaveOne = true;
                }
                goodsItem[j].RefreshInterface();
            }
        }
        // Refreshes bar 0 on every path, including MaxID below 6, where the loop is skipped.
        goodsItem[0].RefreshInterface();
    }

    /// <summary>
    /// 随机将一种免费商品用广告兑换
    /// </summary>
    public int RandomAD()
    {
        // The integer range is 0..99, giving offsets 4, 5, 6 and 7 in about 11%, 30%, 30% and 29%
        // of calls.
        int num = Random.Range(0, 100);
        if (0 <= num && num <= 10)
        {
            return 4;
        }
        else if (11 <= num && num <= 40)
        {
            return 5;
        }
        else if (41 <= num && num <= 70)
        {
            return 6;
        }
        else if (71 <= num && num <= 100)
        {
            return 7;
        }
        return 0;
    }
}

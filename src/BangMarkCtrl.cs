using UnityEngine;

public class BangMarkCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the mark follows the coin balance without needing events.
        if (IsShowBangMark())
        {
            transform.Find("BangMark").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("BangMark").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// ：是否显示bang图标
    /// </summary>
    bool IsShowBangMark()
    {
        // An empty goods array shows no mark, and a price equal to the coin count counts as
        // affordable, as in BuyGoods. Any unlocked item that is affordable shows the mark.
        for (int i = 0; i < GameCtrl._instance.goodsCtrl.goodsItem.Length; i++)
        {

            if (GameCtrl._instance.goodsCtrl.goodsItem[i].price <= GameCtrl._instance.numCoin && !GameCtrl._instance.goodsCtrl.goodsItem[i].isLock)
            {
                return true;
            }
            else
            {
                continue;
            }
        }
            return false;
    }
}

/*
 * Buys the goods item whose ID is the number after the first underscore in the parent object's
 * name.
 */
using UnityEngine;

public class BuyBtnClick : MonoBehaviour
{
    int ID;
    void OnClick()
    {
        ID = int.Parse(transform.parent.name.Substring(transform.parent.name.IndexOf("_") +1));
        GameCtrl._instance.BuyGoods(ID);
    }
}

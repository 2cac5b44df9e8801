/*
 * Reads the ID after the first underscore in the parent's name and passes it to
 * goodsCtrl.ClickFree.
 */
using UnityEngine;

public class FreeBtnClick : MonoBehaviour
{
    int ID;
    void OnClick()
    {
        ID= int.Parse(transform.parent.name.Substring(transform.parent.name.IndexOf("_") + 1));
        GameCtrl._instance.goodsCtrl.ClickFree(ID);
    }
}

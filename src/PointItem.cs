/*
 * Manages one grid slot whose state is saved in PlayerPrefs under the scene number plus "Point_"
 * plus ID. State -1 means locked, 0 means empty, and a positive value is the level of the spinner
 * standing on the slot. Init loads the state, plays a one-shot light animation, and then builds
 * the slot's content. SetPointState saves the state at once, and OnDisable and OnApplicationPause
 * save it again.
 */
using System.Collections;
using UnityEngine;

public class PointItem : MonoBehaviour
{
    /// <summary> 格子ID </summary>
    public int ID;

    /// <summary> 格子状态 -1=当前不能放商品&不放出东西 0=可放商品 1=有东西 </summary>
    public int isHaveItem;

    /// <summary> 当前格子上的物品 </summary>
    public SpinnerItem spinner;

    public UISprite light;

    /// <summary> 坐标点的位置宽度 </summary>
    public int width = 160;

    /// <summary> 坐标点的位置高度 </summary>
    public int height = 165;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(int _id)
    {
        ID = _id;
        transform.GetComponent<UISprite>().spriteName = "PointBG_" + (GameCtrl._instance.SceneNum + 1);
        light = transform.Find("light").GetComponent<UISprite>();
        StartCoroutine("LightAnimation");
        // A missing key yields -1, the locked state. Scene 1, slot 3 uses the key "1Point_3".
        isHaveItem = PlayerPrefs.GetInt(GameCtrl._instance.SceneNum + "Point_" + ID, -1);
        transform.gameObject.name = "Point" + _id;
        UpdateShow();
    }

    /// <summary>
    /// 打开这个格子
    /// </summary>
    public void OpenPoint()
    {
        transform.gameObject.SetActive(true);
        StartCoroutine("LightAnimation");
    }

    private IEnumerator LightAnimation()
    {
        float t = 0;
        // Shows frames landlight_1 to landlight_9 at 0.05 s each, about 0.45 s in all, then hides
        // the light and ends.
        int i = 1;
        while (true)
        {
            t += Time.deltaTime;
            if (t > 0.05f)
            {
                t = 0;
                light.spriteName = "landlight_" + i;
                i++;
                if (i == 10)
                {
                    light.enabled = false;
                    break;
                }
            }
            yield return null;
        }
    }

    private void UpdateShow()
    {
        if (isHaveItem == 0)
        {
            // An empty slot is given a new box at once.
            BoxCtrl.CreateBox(1, this);
        }
        if (isHaveItem > 0)
        {
            // Spawns a spinner under this slot at the saved level.
            spinner = Instantiate(Resources.Load<SpinnerItem>("Spinner"), transform);
            spinner.Init(isHaveItem, this);
        }
    }

    /// <summary> 改变当前节点状态 </summary>
    public void SetPointState(int _state)
    {
        isHaveItem = _state;
        PlayerPrefs.SetInt(GameCtrl._instance.SceneNum + "Point_" + ID, isHaveItem);
    }

    /// <summary> 改变当前节点物品 </summary>
    public void SetPointState(int _state, SpinnerItem _spinner)
    {
        // Unlike the one-argument overload, this one also replaces the stored spinner reference.
        spinner = _spinner;
        isHaveItem = _state;
        PlayerPrefs.SetInt(GameCtrl._instance.SceneNum + "Point_" + ID, isHaveItem);
    }

    private void OnDisable()
    {
        // Saves again when the slot is disabled or the app pauses, so the last state is on disk
        // even without a SetPointState call.
        PlayerPrefs.SetInt(GameCtrl._instance.SceneNum + "Point_" + ID, isHaveItem);
    }

    private void OnApplicationPause(bool isPause)
    {
        PlayerPrefs.SetInt(GameCtrl._instance.SceneNum + "Point_" + ID, isHaveItem);
    }
}

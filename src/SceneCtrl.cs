/*
 * Manages the two scene-choice buttons. Start restores the saved scene index and reveals the
 * button group once the record saved under MaxID0 reaches GameCtrl's unlock level. Each change
 * method saves a new index, reloads GameScene_0 and lets SDK decide whether to show an
 * interstitial. ChangeBtn places the two buttons and greys out and disables the one for the
 * current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneCtrl : MonoBehaviour
{
    int sceneNum;
    Transform objSceneBtn;

    // Start is called before the first frame update
    void Start()
    {
        // Defaults to 0 when nothing has been saved, which marks the first button as current.
        sceneNum = PlayerPrefs.GetInt("SceneNum", 0);
        objSceneBtn = transform.Find("SceneBtn");
        if (PlayerPrefs.GetInt("MaxID0") >= GameCtrl._instance.OpenSceneLeve)
        {
            OpenSceneBtn();
        }
        
        ChangeBtn();
        
    }
    // 开启场景按钮
    public void OpenSceneBtn()
    {
        // 场景按钮
        Debug.Log(" --------------- OpenSceneBtn");
        objSceneBtn.gameObject.SetActive(true);
        ChangeBtn();
    }
    // 云上大陆
    public void ChangeTownScene1()
    {
        // Both change methods load the same GameScene_0; the only difference between them is the
        // saved SceneNum.
        sceneNum = 0;
        PlayerPrefs.SetInt("SceneNum", sceneNum);
        // 重置游戏
        SceneManager.LoadScene("GameScene_0");
        // 检测是否播放广告
        SDK._instance.ChangeSceneAD();
    }
    // 雨林大陆
    public void ChangeTownScene2()
    {
        sceneNum = 1;
        PlayerPrefs.SetInt("SceneNum", sceneNum);
        // 重置游戏
        SceneManager.LoadScene("GameScene_0");
        SDK._instance.ChangeSceneAD();
        // 关闭切换场景按钮教学
        if (GameCtrl._instance.isHelp == 8)
        {
            GameCtrl._instance.helpCtrl.transform.Find("View_8").gameObject.SetActive(false);
            GameCtrl._instance.isHelp = 0;
            PlayerPrefs.SetInt("isHelp", 0);
        }
    }
    /// <summary>
    /// 切换场景按钮样式
    /// </summary>
    public void ChangeBtn()
    {
        for (int a = 0; a < 2; a++)
        {
            if (a == sceneNum)
            {
                Debug.Log(" -----------------Screen.dpi---- " + Screen.dpi);
                // Multiplying by 1280f first keeps the ratio in floating point. At 1920x1080 the
                // base x is about 1137.8, so the current button sits at about 1147.8 and the other
                // one 40 units further left.
                objSceneBtn.GetChild(a).localPosition = new Vector3(1280f * Screen.width / Screen.height * 0.5f + 10, objSceneBtn.GetChild(a).localPosition.y, objSceneBtn.GetChild(a).localPosition.z);
                objSceneBtn.GetChild(a).GetComponent<BoxCollider2D>().enabled = false;
                objSceneBtn.GetChild(a).GetComponent<TweenScale>().enabled = false;
                objSceneBtn.GetChild(a).GetComponent<UISprite>().color = Color.gray;
            }
            else
            {
                objSceneBtn.GetChild(a).localPosition = new Vector3(1280f * Screen.width / Screen.height * 0.5f - 30, objSceneBtn.GetChild(a).localPosition.y, objSceneBtn.GetChild(a).localPosition.z);
                objSceneBtn.GetChild(a).GetComponent<BoxCollider2D>().enabled = true;
                objSceneBtn.GetChild(a).GetComponent<TweenScale>().enabled = true;
                objSceneBtn.GetChild(a).GetComponent<UISprite>().color = Color.white;
            }
        }
    }
}

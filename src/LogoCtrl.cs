using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoCtrl : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
        Invoke("LoadMain", 0.5f);
    }

    private void LoadMain()
    {
        // Every launch resets the saved scene index to 0 before loading scene 0.
        PlayerPrefs.SetInt("SceneNum", 0);
        SceneManager.LoadScene("GameScene_0");
    }

    // Update is called once per frame
    private void Update()
    {
    }
}

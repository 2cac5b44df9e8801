using UnityEngine;


/// <summary>
/// UIButton Example.
/// </summary>
public class UIController : MonoBehaviour {
    UIButton button;

    void Awake() {
      // This needs an active object named exactly "Button" when Awake runs, or Start will throw.
      button = GameObject.Find("Button").GetComponent<UIButton>();
    }

    // Use this for initialization
    void Start () {
      button.onClick.Add (new EventDelegate(onButtonClick));
    }

    // Callback for button click event.
    void onButtonClick() {
      Debug.Log ("触发按钮点击事件。");
    }
}

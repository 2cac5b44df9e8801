using UnityEngine;
//新手引导LittleHelp内容
public class HelpCtrl : MonoBehaviour
{
    private Transform helpHand;
    private float t;

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// Moves from view 1 to view 2 and puts a box on point 1; needs two points.
    /// </summary>
    public void Help1()
    {
        transform.Find("View_1").gameObject.SetActive(false);
        transform.Find("View_2").gameObject.SetActive(true);
        BoxCtrl.CreateBox(1, GameCtrl._instance.pointsCtrl[1]);
    }

    // Update is called once per frame
    private void Update()
    {
    }
}

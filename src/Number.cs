using UnityEngine;

/// <summary>
/// Keeps a number as a float part and a unit suffix string.
/// </summary>
public class Number : MonoBehaviour
{
    /// <summary> 数字整数部分 </summary>
    private float numberPart = 0;
    /// <summary> 数字单位部分 </summary>
    private string unitPart = "";    
    // Use this for initialization
    private void Start()
    {
    }
    // Update is called once per frame
    private void Update()
    {
    }
}

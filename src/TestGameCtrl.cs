/*
 * Test controller for the board. Awake registers every PointItem under LandingPoints with IDs
 * counting from 1, Start initializes the box controller, and GetRandmPoint hands out empty points.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestGameCtrl : MonoBehaviour
{
    public static TestGameCtrl _instance;
    private BoxCtrl boxCtrl;
    private PointItem[] points;
    public List<PointItem> pointsCtrl = new List<PointItem>();


    private void Awake()
    {
        _instance = this;
        points = transform.Find("LandingPoints").GetComponentsInChildren<PointItem>();
        for (int a = 0; a < points.Length; a++)
        {
            points[a].Init(a +1);
            pointsCtrl.Add(points[a]);
        }
        boxCtrl = transform.Find("boxCtrl").GetComponent<BoxCtrl>();
    }

    // Start is called before the first frame update
    void Start()
    {
        boxCtrl.Init();
    }
    /// <summary>
    /// 获取随机点
    /// </summary>
    /// <returns></returns>
    public PointItem GetRandmPoint()
    {
        // Collects only the empty points, marked by -1, and returns null when the board is full.
        // Random.Range's int form excludes its upper bound, so every collected index can be
        // chosen.
        List<PointItem> ps = new List<PointItem>();
        for (int a = 0; a < pointsCtrl.Count; a++)
        {
            if (pointsCtrl[a].isHaveItem == -1)
            {
                ps.Add(pointsCtrl[a]);
            }
        }
        if (ps.Count == 0)
        {
            return null;
        }
        else
        {
            return ps[Random.Range(0, ps.Count)];

        }
    }
}

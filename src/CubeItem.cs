/*
 * Destroys the object five seconds after it is enabled, or earlier at its third collision; the
 * count resets on each enable.
 */
using UnityEngine;

public class CubeItem : MonoBehaviour
{
    int CollideCount=0;
    private int CollideNum = 2;
    private void Awake()
    {
        
    }
    private void OnEnable()
    {
        Destroy(gameObject, 5);
        CollideCount = 0;

    }
    void OnCollisionEnter(Collision col)
    {
        if (CollideCount< CollideNum)
        {
            CollideCount++;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}

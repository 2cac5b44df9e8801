/*
 * Blinks a sprite forever: a coroutine started in Start hides it for aTime seconds, shows it for
 * aTime more, then restarts the cycle. The random starting phase keeps many lights out of step
 * with one another.
 */
using UnityEngine;
using System.Collections;
public class LightItem : MonoBehaviour
{
    private UISprite uis;

    private float twinkleTime;

    private float aTime = 0.2f;

    // Use this for initialization
    private void Start()
    {
        // Starting phase lies in [0, 0.2) seconds.
        twinkleTime = Random.Range(0, aTime);
        uis = transform.GetComponent<UISprite>();
        StartCoroutine("Twinkle");
    }

    private IEnumerator Twinkle()
    {
        while (true)
        {
            twinkleTime += Time.deltaTime;
            if (twinkleTime > aTime)
            {
                uis.enabled = true;
            }
            // One full cycle lasts 0.4 seconds.
            if (twinkleTime > aTime * 2)
            {
                twinkleTime = 0;
                uis.enabled = false;
            }
            yield return null;
        }
    }

    // Update is called once per frame
    private void Update()
    {
    }
}

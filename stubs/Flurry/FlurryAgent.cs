// Stand-in for the Flurry Analytics SDK: starting a session only logs it, with its API key.
using UnityEngine;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public void onStartSession(string apiKey)
    {
        Debug.Log("FlurryAgent.onStartSession " + apiKey);
    }
}

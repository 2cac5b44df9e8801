// Stand-in for the Flurry Analytics SDK: starting a session records the API key and logs.
using UnityEngine;

public class FlurryAgent
{
    public static readonly FlurryAgent Instance = new FlurryAgent();

    public string ApiKey { get; private set; }

    public bool SessionStarted { get; private set; }

    public void onStartSession(string apiKey)
    {
        ApiKey = apiKey;
        SessionStarted = true;
        Debug.Log("FlurryAgent.onStartSession " + apiKey);
    }
}

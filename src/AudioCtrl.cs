/*
 * Provides one shared sound player for the scene. Awake publishes the instance through the static
 * _instance field. Start fills each AudioSource field from the child object with the same name.
 * The Play methods let other scripts start a clip by name, and calls made before Start runs use
 * the fields as set in the inspector.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    /// <summary>
    /// Overwritten by the most recent AudioCtrl to run Awake; other scripts reach the sounds only
    /// through this field.
    /// </summary>
    public static AudioCtrl _instance;

    public AudioSource BuyAudio;
    public AudioSource ClickBoxAudio;
    public AudioSource CoinAudio;
    public AudioSource CollectanAudio;
    public AudioSource MergerAudio;
    public AudioSource NewTopAudio;

    private void Awake()
    {
        _instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        BuyAudio = transform.Find("BuyAudio").GetComponent<AudioSource>();
        ClickBoxAudio = transform.Find("ClickBoxAudio").GetComponent<AudioSource>();
        CoinAudio = transform.Find("CoinAudio").GetComponent<AudioSource>();
        CollectanAudio = transform.Find("CollectanAudio").GetComponent<AudioSource>();
        MergerAudio = transform.Find("MergerAudio").GetComponent<AudioSource> ();
        NewTopAudio= transform.Find("NewTopAudio").GetComponent<AudioSource>();
    }
    public void PlayBuyAudio()
    {
        BuyAudio.Play();
    }
    public void PlayClickBoxAudio()
    {
        ClickBoxAudio.Play();
    }
    public void PlayCoinAudio()
    {
        CoinAudio.Play();
    }
    public void PlayCollectanAudio()
    {
        CollectanAudio.Play();
    }
    public void PlayMergerAudio()
    {
        MergerAudio.Play();
    }
    public void PlayNewTopAudio()
    {
        NewTopAudio.Play();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}

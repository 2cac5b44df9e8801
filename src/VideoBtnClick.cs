using UnityEngine;

public class VideoBtnClick : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
     
    }
    /// <summary>
    /// NGUI delivers clicks to this method by message; it does nothing.
    /// </summary>
    void OnClick()
    {
    }
}

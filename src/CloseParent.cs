/*
 * Button handlers that act on the parent object: Close hides it, Destroy removes it, and
 * Help1Close hides it and moves the tutorial to step 2.
 */
using UnityEngine;

public class CloseParent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Help1Close()
    {
        transform.parent.transform.gameObject.SetActive(false);
        GameCtrl._instance.isHelp =2;
    }

    public void Close()
    {
        transform.parent.transform.gameObject.SetActive(false);
    }
    public void Destroy()
    {
        Destroy(transform.parent.gameObject);
    }
    void Update()
    {
        
    }
}

using UnityEngine;



public class Hooked : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Hook")
        {
            // The hook must carry an AudioSource.
            col.gameObject.GetComponent<AudioSource>().Play();

            // The hook's parent must carry OnHook, which is told this object was caught.
            col.gameObject.transform.parent.GetComponent<OnHook>().HookCatchNull(gameObject);

        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Runs a pickup block that shows a rolled number and, when the player's first body part hits it,
 * adds that many body parts to the player and destroys itself. The number is rerolled whenever the
 * block is enabled. It uses a narrower range while the player's _TimeCountSpeed is at most 20.
 */
using UnityEngine;

public class IncreseBlock : MonoBehaviour
{
    public GameObject _TextCount;
    public int _Count;
    public int _ID;
    void Start()
    {
        _InitObject();
    }
    void OnEnable()
    {
        _InitObject();
    }

    /// <summary>
    /// Called from both Start and OnEnable, so a re-enabled block shows again and gets a new
    /// number.
    /// </summary>
    public void _InitObject()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<CapsuleCollider>().enabled = true;
        _TextCount.SetActive(true);
        if (GameObject.Find("PlayerManager").GetComponent<PlayerMovment>()._TimeCountSpeed <= 20f)
        {
            // Integer Random.Range excludes its maximum: 2 to 5 here, 1 to 9 in the later branch.
            _Count = Random.Range(2, 6);
        }
        else
        {
            _Count = Random.Range(1, 10);
        }
        _TextCount.GetComponent<TextMesh>().text = "" + _Count;
        if (_Count <= 0)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.GetComponent<CapsuleCollider>().enabled = false;
            _TextCount.SetActive(false);
        }
    }


    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
            if (collision.gameObject == GameObject.Find("PlayerManager").GetComponent<PlayerMovment>().BodyPart[0].gameObject)
            {
                GameObject.Find("PlayerManager").GetComponent<PlayerMovment>().AddBodyPartByInt(_Count);
                Destroy(gameObject);
            }

    }

}

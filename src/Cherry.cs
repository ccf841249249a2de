/*
 * Collectible trigger: when the player touches it, it plays the collection sound and hides itself.
 * Outside the tutorial it also sets GameManager's collected flag, which MoveDone turns into apples
 * once the walk finishes.
 */
using UnityEngine;

public class Cherry : MonoBehaviour
{
    private int randomValue;
    private GameManager gameManager;

    void Start()
    {
        gameManager = GameObject.Find("Manager").transform.Find("GameManager").GetComponent<GameManager>();
    }

    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            AudioController.instance.PlayCollectionSound();
           
            if(!UIManager1.instance.isTutorial)
            {
                gameManager.isCheeyCollected = true;
            }
            gameObject.SetActive(false);
        }
        else if (other.CompareTag("LeftSide"))
        {
            Debug.Log("Cherry Gai");
        }
    }

}

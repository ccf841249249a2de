/*
 * Keeps the character at its starting height and depth while following the Pointer's x position
 * every frame. It also shows or hides the MainBall object. BShopHandler uses originalPosition to
 * place the shop items.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public Vector3 originalPosition;
    public static Character instance;
    private void Awake()
    {
        instance = this;
        originalPosition = transform.position;
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 newPosition = originalPosition;
        newPosition.x = Pointer.instance.transform.position.x;

        this.transform.position = newPosition;
    }

    public void HideBallSprite()
    {
        MainBall.instance.gameObject.SetActive(false);
    }

    public void ShowBallSprite()
    {
        MainBall.instance.gameObject.SetActive(true);
    }

}

/*
 * Keeps a static reference to the main ball; Reset only reactivates its GameObject.
 */
using UnityEngine;

public class MainBall : MonoBehaviour
{
    public static MainBall instance;
    void Awake()
    {
        instance = this;
    }
    void Start()
    {
    }
    void Update()
    {
    }
    public void Reset()
    {
        gameObject.SetActive(true);
    }
}

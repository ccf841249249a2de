using UnityEngine;

public class BGMusic : MonoBehaviour
{
    public static BGMusic instance;
    void Awake()
    {
        // A copy created when the scene with this object is loaded again is destroyed, so the
        // first music player keeps playing across scenes.
        if (BGMusic.instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            BGMusic.instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

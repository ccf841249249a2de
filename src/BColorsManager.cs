using UnityEngine;
/// <summary>
/// Holds the two brick colours. Brick blends between them according to its remaining life.
/// </summary>
public class BColorsManager : MonoBehaviour
{
    public Color brickColorOnMaxLife;
    public Color brickColorOnMinLife;

    public static BColorsManager instance;
    private void Awake()
    {
        instance = this;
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

using UnityEngine;

/// <summary>
/// TGame3's apple counter label; GlobalValue.Apple's setter and Service's apple reward refresh it.
/// </summary>
public class GeneralFunction : MonoBehaviour
{
    public static GeneralFunction instance;

    public UILabel appleLbl;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        UpdateApple();
    }

    public void UpdateApple()
    {
        appleLbl.text = GlobalValue.Apple + string.Empty;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class ButtonText : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        GivingLevelNumberToText();
    }

    /// <summary>
    /// The label shows the GameObject's name, so level buttons must be named by their level number.
    /// </summary>
    void GivingLevelNumberToText()
    {
        transform.GetChild(0).GetComponent<Text>().text = name;
    }

}

/*
 * Keeps a share message set in the inspector and exposes the component as a singleton.
 */
using UnityEngine;

public class BShareManager : MonoBehaviour
{

    public string shareMessage;

    public static BShareManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void share()
    {
    }
}

/*
 * On each Start and OnEnable, hides every object in _LineSet and then shows one of them, picked at
 * random.
 */
using UnityEngine;

public class LineBlock : MonoBehaviour
{
    public int _Count;
    public int _ID;
    public GameObject[] _LineSet;
    void Start()
    {
        _InitObject();
    }
    void OnEnable()
    {
        _InitObject();
    }

    public void _InitObject()
    {
        // Integer Random.Range excludes its maximum, so _Count is 0 or 1, which picks _LineSet[0]
        // or _LineSet[2].
        _Count = Random.Range(0, 2);
        foreach (GameObject obj in _LineSet)
        {
            obj.SetActive(false);
        }
        switch (_Count)
        {
            case 0:
                _LineSet[0].SetActive(true);
                break;
            case 1:
                _LineSet[2].SetActive(true);
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }
}

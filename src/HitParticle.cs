/*
 * On Start, moves the hit effect under the shared effects container, then destroys it after time
 * seconds.
 */
using UnityEngine;

public class HitParticle : MonoBehaviour
{
    public float time;
    public AudioSource audioSource;
    void Awake()
    {
    }
    void Start()
    {
        transform.SetParent(GraphicEffectsContainer.instance.transform);
        Destroy(gameObject, time);
    }
}

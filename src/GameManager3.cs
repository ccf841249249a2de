/*
 * Holds scene-wide shared state: the glasses still standing, plus the audio source and clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager3 : MonoBehaviour
{
    public List<GameObject> glasses;
    public AudioClip glassbreak;
    public AudioClip ballBounce;
    public AudioClip winsound;
    public AudioSource audioManager;
}

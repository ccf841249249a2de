using UnityEngine;

/// <summary>
/// Sound and vibration switches that AudioController's game 2 section reads.
/// </summary>
public class Game2Manager : MonoBehaviour
{
    public static bool Sound = true;
    public static bool Vibration = true;
}

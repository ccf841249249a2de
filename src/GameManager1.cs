using UnityEngine;

/// <summary>
/// Scene Gameplay's game manager. isRestart tells the reloaded scene whether the load is a restart;
/// Service clears it before its back key reloads the scene from the game over.
/// </summary>
public class GameManager1 : MonoBehaviour
{
    public static bool isRestart;
}

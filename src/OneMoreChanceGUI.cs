using UnityEngine;

/// <summary>
/// The second-chance panel offered at the first game over. Service calls the button after a
/// watched video (order 12).
/// </summary>
public class OneMoreChanceGUI : MonoBehaviour
{

    /// <summary>
    /// Uses the one chance of this game: the three lowest rows are cleared and play goes on.
    /// </summary>
    public void OnOneMoreChanceButtonClick()
    {
        BGameManager.instance.oneMoreChanceUsed = true;
        RowsManager.instance.DestroyFirstRow();
        gameObject.SetActive(false);
        BGameManager.instance.gameState = BGameManager.GameState.game;
    }
}

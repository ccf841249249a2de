/*
 * Static events let game objects react without references to each other: listeners such as
 * LayerMovement subscribe directly, and a script raises an event through the singleton instance's
 * Call or Raise method.
 */
using UnityEngine;

public class DelegateManager : MonoBehaviour
{
    public static DelegateManager instance;


    //Delegates:
    public delegate void MoveLayer();
    public static event MoveLayer moveLayer;
    public delegate void OnMoveDone();
    public static event OnMoveDone onMoveDone;
    public delegate void OnRelive();
    public static event OnRelive onRelive;
    public delegate void OnGameOver();
    public static event OnGameOver onGameOver;
    public delegate void OnPlayGame();
    public static event OnPlayGame onPlayGame;

    // Start is called before the first frame update
    void Start()
    {
        // The instance is only set here, so it stays unset until this component's Start has run.
        instance = this;
    }


    public void CallMoveLayer()
    {
        // Invoking an event with no subscribers would throw, so the null check turns that case
        // into a no-op.
        if(moveLayer!= null)
        {
            moveLayer();
        }
    }
    public void RaiseOnMoveDone()
    {
        if(onMoveDone!= null)
        {
            onMoveDone();
        }
    }
    public void RaiseOnRelive()
    {
        if(onRelive!=null)
        {
            onRelive();
        }
    }
    public void RaiseOnGameOver()
    {
        if(onGameOver!=null)
        {
            onGameOver();
        }
    }
    public void RaiseOnPlayGame()
    {
        if(onPlayGame!=null)
        {
            onPlayGame();
        }
    }
}

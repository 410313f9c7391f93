using UnityEngine;

/// <summary>
/// WAIT freezes player input, enemy movement and spawning. PLAY runs them.
/// </summary>
public enum gameState 
{
   WAIT,
   PLAY
}
public class GameController : MonoBehaviour
{
    public static gameState currentState;
    // Awake runs before every Start, so the player's Start then sets PLAY.
    void Awake()
    {
        currentState = gameState.WAIT;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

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
    // Start is called before the first frame update
    void Start()
    {
        // The player's Start sets PLAY, so which Start runs first decides the initial state.
        currentState = gameState.WAIT;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

/*
 * Holds the shared game state. Awake publishes the one instance and gameStarted tracks play.
 * newGame, nextLevel and gameOver raise events for their subscribers, and nothing happens when
 * there are none.
 */
using System;
using UnityEngine;

public class GameController : MonoBehaviour {

    public static GameController instance;

    public event Action<Level> onNewGame, onNextLevel;
    public event Action onGameOver;
    public bool gameStarted;

    void Awake () {
        instance = this;
    }

    public void newGame(Level level)
    {
        // Cleared before the event, so play waits for startGame.
        gameStarted = false;
        onNewGame?.Invoke(level);
    }

    public void nextLevel(Level level)
    {
        onNextLevel?.Invoke(level);
    }

    public void gameOver()
    {
        gameStarted = false;
        onGameOver?.Invoke();
    }

    public void startGame()
    {
        gameStarted = true;
    }
}

/*
 * Shows one UI root for each game state: the start screen, the in-game UI, the game-over screen or
 * the winning screen. The help screen is switched off in every listed case. A state that matches
 * no case leaves all objects as they were. All five serialized references must be assigned,
 * because every case touches each of them.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    [SerializeField] private GameObject _startScreen;
    [SerializeField] private GameObject _ingameUI;
    [SerializeField] private GameObject _helpScreen;
    [SerializeField] private GameObject _gameoverScreen;
    
    [SerializeField] private GameObject _winningScreen;

    /// <summary>
    /// Each case sets all five objects explicitly, so the result never depends on which screen was
    /// visible before.
    /// </summary>
    public void SetGameState(StateManager.GameState newState)
    {
        switch (newState)
        {
            case StateManager.GameState.startscreen:
                _startScreen.SetActive(true);
                _ingameUI.SetActive(false);
                _helpScreen.SetActive(false);
                _gameoverScreen.SetActive(false);
                _winningScreen.SetActive(false);
                break;
            case StateManager.GameState.game:
                _startScreen.SetActive(false);
                _ingameUI.SetActive(true);
                _helpScreen.SetActive(false);
                _gameoverScreen.SetActive(false);
                _winningScreen.SetActive(false);
                break;
            case StateManager.GameState.gameover:
                _startScreen.SetActive(false);
                _ingameUI.SetActive(false);
                _helpScreen.SetActive(false);
                _gameoverScreen.SetActive(true);
                _winningScreen.SetActive(false);
                break;
            case StateManager.GameState.win:
                _startScreen.SetActive(false);
                _ingameUI.SetActive(false);
                _helpScreen.SetActive(false);
                _gameoverScreen.SetActive(false);
                _winningScreen.SetActive(true);
                break;
        }
    }
}

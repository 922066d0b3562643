/*
 * Runs a single-instance game state machine over a start screen, an additively loaded "MainGame"
 * scene, and gameover and win states. Update polls the keyboard each frame for the current state
 * and calls SetGameState. SetGameState toggles the menu camera and music, loads or unloads the
 * scene, then tells the GUI manager and records the state. Other code reports end states through
 * GameWon and GameLost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class StateManager : MonoBehaviour {
    public enum GameState
    {
        startscreen,
        game,
        gameover,
        win
    }

    static StateManager _instance;

    GUIManager _guiManager;
    AudioSource _music;

    public static StateManager Instance {get {return _instance;}}

    GameState _currentGameState;

    Camera _menuCamera;

    void Awake() {
        if (_instance != null && _instance != this) {
            Destroy(this.gameObject);
        } else {
            _instance = this;
        }

        // These lookups must come before the first SetGameState call, which uses all three.
        _guiManager = GetComponentInChildren<GUIManager>();
        _menuCamera = GetComponentInChildren<Camera>();
        _music = GetComponent<AudioSource>();
        SetGameState(GameState.startscreen);
    }

    void SetGameState(GameState newState) {
        switch (newState) {
            case GameState.startscreen:
                _menuCamera.gameObject.SetActive(true);
                // GetSceneByName only finds loaded scenes, so on the first call from Awake IsValid
                // is false and no unload is attempted.
                Scene scene = SceneManager.GetSceneByName("MainGame");
                if (scene.IsValid())
                    SceneManager.UnloadSceneAsync(scene);
                _music.Play();
                break;
            case GameState.game:
                _menuCamera.gameObject.SetActive(false);
                // Additive mode keeps this manager's own scene loaded underneath the game.
                SceneManager.LoadScene("MainGame", LoadSceneMode.Additive);
                _music.Stop();
                break;
            case GameState.gameover:
                // The end states change nothing here; only the GUI and the recorded state react.
                break;
            case GameState.win:
                break;
        }
        _guiManager.SetGameState(newState);        
        _currentGameState = newState;
    }

    public void GameWon() {
        SetGameState(GameState.win);
    }

    public void GameLost() {
        SetGameState(GameState.gameover);
    }

    void Update() {

        switch (_currentGameState) {
            // read your input here for the state you want
            case GameState.startscreen:
                if (Keyboard.current.spaceKey.wasPressedThisFrame)
                    SetGameState(GameState.game);
                break;
            case GameState.game:
                // Escape mid-game goes back to the start screen, which unloads MainGame and
                // restarts the music.
                if (Keyboard.current.escapeKey.wasPressedThisFrame) 
                    SetGameState(GameState.startscreen);
                break;
            case GameState.gameover:
                if (Keyboard.current.spaceKey.wasPressedThisFrame)
                    SetGameState(GameState.startscreen);
                break;
            case GameState.win:
                if (Keyboard.current.spaceKey.wasPressedThisFrame)
                    SetGameState(GameState.startscreen);
                break;

        }

        
    }
}

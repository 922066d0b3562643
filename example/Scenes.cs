/*
 * Register hands SceneManager one builder per scene name. Each builder creates that scene's
 * objects, parents them and links their references. It keeps in static fields the ones Program
 * reads, so those fields are null until their scene has been built. GUIManager's private screen
 * fields and Airplane's sound fields are set by reflection from name strings, which must match the
 * field names exactly.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: builds the two scenes the scripts expect, as Unity loads them from its scene
/// files, and keeps what the host and the status line need. Blank audio clips stand in for the art.
/// </summary>
public static class Scenes
{
    /// <summary>Scene data: the address the link button hands to OpenLink.</summary>
    public const string LinkAddress = "https://example.org";

    /// <summary>
    /// Indexed like the screens array in BuildMenu; index 0, StartScreen, holds the link.
    /// </summary>
    public static GameObject[] Screens;
    public static OpenLink Link;
    public static AudioSource Music;
    public static GameObject MenuCamera;

    public static Transform MainCamera;
    public static InputAction Move;
    public static Player Player;
    public static Airplane Airplane;
    public static LineRenderer Trail;
    public static EnemySpawner Spawner;
    public static Playfield Playfield;
    public static LifeRaft LifeRaft;

    public static void Register()
    {
        SceneManager.Register("Menu", BuildMenu);
        SceneManager.Register("MainGame", BuildMainGame);
    }

    static void BuildMenu()
    {
        var stateManager = new GameObject("StateManager");
        stateManager.AddComponent<StateManager>();
        Music = Sound(stateManager, "Music");
        stateManager.AddComponent<SchweineTest>();
        MenuCamera = Child("Menu Camera", stateManager);
        MenuCamera.AddComponent<Camera>();

        GameObject gui = Child("GUI", stateManager);
        var guiManager = gui.AddComponent<GUIManager>();
        // The two arrays pair by index and must keep the same length and order. A name GetField
        // can't find gives null, and SetValue then throws.
        string[] screens = { "StartScreen", "IngameUI", "HelpScreen", "GameoverScreen", "WinningScreen" };
        string[] fields = { "_startScreen", "_ingameUI", "_helpScreen", "_gameoverScreen", "_winningScreen" };
        Screens = new GameObject[screens.Length];
        for (int i = 0; i < screens.Length; i++)
        {
            Screens[i] = Child(screens[i], gui);
            typeof(GUIManager).GetField(fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(guiManager, Screens[i]);
        }
        // As a child of StartScreen, the link is active in the hierarchy only while that screen
        // is, which is what Program's link command checks.
        Link = Child("Link", Screens[0]).AddComponent<OpenLink>();
    }

    static void BuildMainGame()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 60, 0);
        MainCamera = camera.transform;

        var gameManager = new GameObject("GameManager");
        gameManager.AddComponent<GameManager>();
        GameObject player = Child("Player", gameManager);
        // The player starts at z -50, 90 units short of the raft at z 40, while the camera sits 60
        // above the origin.
        player.transform.position = new Vector3(0, 0, -50);
        var actions = new InputActionMap();
        Move = actions.AddAction("Move");
        // No device is bound: Program.Type writes Move's value directly.
        player.AddComponent<PlayerInput>().currentActionMap = actions;
        Player = player.AddComponent<Player>();
        Player.CameraTransform = camera.transform;
        Airplane = AddAirplane(Child("Airplane", player));
        Trail = Child("Trail", player).AddComponent<LineRenderer>();

        // An inactive root, so the prefab never runs itself.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        GameObject enemy = Child("Enemy", prefabs);
        Enemy enemyPrefab = enemy.AddComponent<Enemy>();
        // The enemy template gets the same Airplane setup and sounds as the player's plane.
        AddAirplane(Child("Airplane", enemy));

        Spawner = Child("EnemySpawner", gameManager).AddComponent<EnemySpawner>();
        Spawner.EnemyPrefab = enemyPrefab;
        GameObject playfield = Child("Playfield", gameManager);
        Playfield = playfield.AddComponent<Playfield>();
        Playfield.MeshObject = playfield.AddComponent<MeshFilter>();
        // Status counts Collider.points for its border figure.
        Playfield.Collider = playfield.AddComponent<PolygonCollider2D>();
        GameObject lifeRaft = Child("LifeRaft", gameManager);
        lifeRaft.transform.position = new Vector3(0, 0, 40);
        LifeRaft = lifeRaft.AddComponent<LifeRaft>();
        Child("Raft", lifeRaft).AddComponent<RaftMovement>();
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        // The constructor makes the object a root; SetParent then moves it under parent, leaving
        // its local position and rotation at their defaults.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static Airplane AddAirplane(GameObject gameObject)
    {
        var airplane = gameObject.AddComponent<Airplane>();
        // GetField with only a name finds public fields, so each string must name a public field
        // of Airplane, or SetValue throws.
        foreach (string loop in new[] { "PlaneLoop", "FastPlaneLoop", "SlowPlaneLoop", "RollLoop", "CrashSound", "CrashDownSound" })
            typeof(Airplane).GetField(loop).SetValue(airplane, Sound(gameObject, loop));
        return airplane;
    }

    static AudioSource Sound(GameObject gameObject, string clip)
    {
        var source = gameObject.AddComponent<AudioSource>();
        // 44100 samples at 44100 Hz make each blank clip 1 second long.
        source.clip = AudioClip.Create(clip, 44100, 1, 44100, false);
        return source;
    }
}

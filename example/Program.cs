/*
 * Maps each input line to frames at 60 per second. A lone space or escape presses that key for one
 * frame, and link calls the link's OpenURL with LinkAddress when the link is active in the
 * hierarchy. wait, or a word of w, a, s and d letters, plays for 1 second, or for the seconds a
 * second word gives. Other lines get a not-a-key reply, and accepted lines get Status.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part: loads the Menu scene, then plays frames from keys typed on standard input, one
/// line at a time, and prints a status line after each. The scripts decide everything else.
/// </summary>
public static class Program
{
    public const int FramesPerSecond = 60;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Type(line));
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu", LoadSceneMode.Single);
    }

    /// <summary>Plays what the line asks and returns the status line, or a line saying it is not a key.</summary>
    public static string Type(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 1;
        // A second word must parse as an invariant-culture float: "wd 0.5" plays 30 frames, while
        // "wd x" is not a key. An empty line or three words fails here, which guards the words[0]
        // reads below.
        bool timed = words.Length == 1 || words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
        // Two-word lines get no key, so "space 2" falls through every branch and is not a key.
        string key = words.Length == 1 ? words[0] : "";
        if (key == "space" || key == "escape")
        {
            (key == "space" ? Keyboard.current.spaceKey : Keyboard.current.escapeKey).wasPressedThisFrame = true;
            Play(1f / FramesPerSecond);
        }
        else if (key == "link")
        {
            if (Scenes.Link.gameObject.activeInHierarchy)
                Scenes.Link.OpenURL(Scenes.LinkAddress);
        }
        else if (timed && words[0] == "wait")
        {
            Play(seconds);
        }
        else if (timed && words[0].All(c => "wasd".Contains(c)))
        {
            // The letters add up per axis, without normalizing: "wwd" gives (1, 2) and "ad" gives
            // (0, 0).
            var direction = new Vector2(words[0].Count(c => c == 'd') - words[0].Count(c => c == 'a'), words[0].Count(c => c == 'w') - words[0].Count(c => c == 's'));
            Scenes.Move?.SetValue(direction);
            Play(seconds);
            // The stick is released after the frames. Move is null until MainGame is built, hence
            // the null checks.
            Scenes.Move?.SetValue(Vector2.zero);
        }
        else
        {
            return $"'{line}' is not a key";
        }
        return Status();
    }

    static void Play(float seconds)
    {
        // 0.005 seconds rounds to 0 frames, and zero or negative seconds play none.
        for (int frame = (int)Math.Round(seconds * FramesPerSecond); frame > 0; frame--)
            Time.Frame(1f / FramesPerSecond);
    }

    public static string Status()
    {
        string status = "screen: " + string.Join("+", Scenes.Screens.Where(screen => screen.activeSelf).Select(screen => screen.name));
        // Before MainGame loads, only the screens are reported.
        if (!SceneManager.GetSceneByName("MainGame").IsValid())
            return status;
        Vector3 plane = Scenes.Airplane.transform.position, raft = Scenes.LifeRaft.transform.position;
        Enemy[] enemies = Scenes.Spawner.Enemies;
        return FormattableString.Invariant($"{status} | plane x {plane.x:F1} z {plane.z:F1} | trail {Scenes.Trail.positionCount} | border {Scenes.Playfield.Collider.points.Length} | crashed {enemies.Count(enemy => enemy.Crashed)}/{enemies.Length} | raft x {raft.x:F1} z {raft.z:F1}");
    }
}

// A stand-in for the Unity engine: time, logging, the frame loop and the components the game uses.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }

        /// <summary>
        /// The host's call: plays one frame. Start runs for each behaviour not yet started, then Update,
        /// then the coroutines, then LateUpdate, for enabled behaviours active in the hierarchy; what is
        /// destroyed or unloaded meanwhile is skipped. Keys pressed this frame are released after it.
        /// </summary>
        public static void Frame(float seconds)
        {
            deltaTime = seconds;
            time += seconds;
            var behaviours = new List<Behaviour>();
            foreach (GameObject root in SceneManager.roots.ToArray())
                root.Collect(behaviours);
            ForEachRunning(behaviours, behaviour =>
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            });
            ForEachRunning(behaviours, behaviour => behaviour.Send("Update"));
            ForEachRunning(behaviours, behaviour => (behaviour as MonoBehaviour)?.ResumeCoroutines());
            ForEachRunning(behaviours, behaviour => behaviour.Send("LateUpdate"));
            Keyboard.current.spaceKey.wasPressedThisFrame = false;
            Keyboard.current.escapeKey.wasPressedThisFrame = false;
        }

        static void ForEachRunning(List<Behaviour> behaviours, Action<Behaviour> action)
        {
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.runs)
                    action(behaviour);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>No browser is started here: the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public class AsyncOperation
    {
    }

    public class Camera : Behaviour
    {
    }

    public class AudioClip : Object
    {
        /// <summary>In seconds.</summary>
        public float length { get; private set; }

        /// <summary>A blank clip.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Keeps the state the game sets and reads; no sound is played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public float volume = 1;
        public float pitch = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class LineRenderer : Component
    {
        Vector3[] _positions = new Vector3[0];

        /// <summary>Keeps the existing points.</summary>
        public int positionCount
        {
            get => _positions.Length;
            set => Array.Resize(ref _positions, value);
        }

        public void SetPositions(Vector3[] positions) => Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        public void SetPosition(int index, Vector3 position) => _positions[index] = position;
        public Vector3 GetPosition(int index) => _positions[index];
    }

    /// <summary>The polygon lies in world x,z (the Playfield sits at the origin).</summary>
    public class PolygonCollider2D : Component
    {
        Vector2[] _points = new Vector2[0];

        public Vector2[] points
        {
            get => (Vector2[])_points.Clone();
            set => _points = (Vector2[])value.Clone();
        }

        /// <summary>Inside by the even-odd rule.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            bool inside = false;
            for (int i = 0, j = _points.Length - 1; i < _points.Length; j = i++)
            {
                Vector2 a = _points[i], b = _points[j];
                if ((a.y > point.y) != (b.y > point.y) && point.x < (b.x - a.x) * (point.y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>The point itself when inside, else the nearest point on the polygon's edges.</summary>
        public Vector2 ClosestPoint(Vector2 point)
        {
            if (OverlapPoint(point))
                return point;
            Vector2 closest = point;
            float closestDistance = float.MaxValue;
            for (int i = 0; i < _points.Length; i++)
            {
                Vector2 a = _points[i], edge = _points[(i + 1) % _points.Length] - a;
                float t = edge.sqrMagnitude > 0 ? Mathf.Clamp(Vector2.Dot(point - a, edge) / edge.sqrMagnitude, 0, 1) : 0;
                Vector2 onEdge = a + edge * t;
                if ((onEdge - point).sqrMagnitude < closestDistance)
                {
                    closestDistance = (onEdge - point).sqrMagnitude;
                    closest = onEdge;
                }
            }
            return closest;
        }

        /// <summary>The points as vertices; rendering is not rebuilt here.</summary>
        public Mesh CreateMesh(bool useBodyPosition, bool useBodyRotation) =>
            new Mesh { vertices = Array.ConvertAll(_points, point => new Vector3(point.x, point.y, 0)) };
    }
}

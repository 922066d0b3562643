// A stand-in for the Unity engine's input system: the keyboard keys and the action the game reads.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class KeyControl
    {
        /// <summary>The host sets it; the frame loop clears it after the frame.</summary>
        public bool wasPressedThisFrame { get; set; }
    }

    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();

        public KeyControl spaceKey { get; } = new KeyControl();
        public KeyControl escapeKey { get; } = new KeyControl();
    }

    public class InputAction
    {
        object _value;

        public InputAction(string name)
        {
            this.name = name;
        }

        public string name { get; }

        /// <summary>The host's call, in place of a bound device.</summary>
        public void SetValue(object value) => _value = value;

        public T ReadValue<T>() where T : struct => _value is T value ? value : default;
    }

    public class InputActionMap
    {
        readonly List<InputAction> _actions = new List<InputAction>();

        public InputAction AddAction(string name)
        {
            var action = new InputAction(name);
            _actions.Add(action);
            return action;
        }

        public InputAction FindAction(string name, bool throwIfNotFound)
        {
            InputAction action = _actions.Find(a => a.name == name);
            if (action == null && throwIfNotFound)
                throw new ArgumentException("No action " + name);
            return action;
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        public InputActionMap currentActionMap;
    }
}

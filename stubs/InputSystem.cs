// Stand-in for Unity's Input System package (UnityEngine.InputSystem): keyboard-bound actions, enough
// for the game's Controls. Keyboard.current.Press and Release are the host side: a person's keys.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button }

    public class Keyboard
    {
        internal readonly HashSet<string> down = new HashSet<string>();

        public static Keyboard current { get; } = new Keyboard();

        public void Press(string key) => down.Add(key);

        public void Release(string key) => down.Remove(key);
    }

    public class InputAction
    {
        static readonly List<InputAction> enabled = new List<InputAction>();
        // Each binding is a negative and a positive key path; a plain binding has only the positive.
        readonly List<string[]> bindings = new List<string[]>();
        float last;

        public event Action<CallbackContext> performed;

        public InputAction(string name = null, InputActionType type = default, string binding = null)
        {
            if (binding != null) bindings.Add(new[] { null, binding });
        }

        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var parts = new string[2];
            bindings.Add(parts);
            return new CompositeSyntax(parts);
        }

        public void Enable()
        {
            if (!enabled.Contains(this)) enabled.Add(this);
        }

        public void Disable()
        {
            enabled.Remove(this);
            last = 0;
        }

        // A button gives 0 or 1, a 1D axis positive minus negative; the strongest binding wins.
        public TValue ReadValue<TValue>() where TValue : struct => (TValue)(object)Value();

        float Value()
        {
            float value = 0;
            if (enabled.Contains(this))
                foreach (string[] binding in bindings)
                {
                    float v = Down(binding[1]) - Down(binding[0]);
                    if (Math.Abs(v) > Math.Abs(value)) value = v;
                }
            return value;
        }

        static float Down(string path) => path != null && Keyboard.current.down.Contains(path.Substring(path.IndexOf('/') + 1)) ? 1 : 0;

        // Each frame: performed for every enabled action that goes from rest to pressed.
        internal static void Update()
        {
            foreach (InputAction action in enabled.ToArray())
            {
                float value = action.Value();
                if (action.last == 0 && value != 0) action.performed?.Invoke(default);
                action.last = value;
            }
        }

        public struct CallbackContext
        {
        }

        public class CompositeSyntax
        {
            readonly string[] parts;

            internal CompositeSyntax(string[] parts) { this.parts = parts; }

            public CompositeSyntax With(string name, string binding)
            {
                parts[name == "Negative" ? 0 : 1] = binding;
                return this;
            }
        }
    }
}

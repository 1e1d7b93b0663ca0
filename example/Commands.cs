/*
 * Parses one text command per line and drives the loaded scenes with it. A few fixed words handle
 * quitting, waiting, posting a notification and printing the screen. Any other word of the form
 * Type.member presses a field or calls a public method, found by reflection, on a loaded component
 * of that type. Each press returns a one-line result that Run writes to the output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The start's commands: button presses, waiting, posted notifications and the screen.</summary>
    public static class Commands
    {
        // Purchase and ad rewards are no button: only the store's answer to a paid bill or a watched ad runs them.
        static readonly string[] rewards = { "BuySucceeded", "UnlockScene1FreeMode", "UnlockScene2FreeMode", "UnlockScene2LevelMode", "firstPurchaseReward",
            "GetFirstPurchaseReward", "OnRewardAdCompleted", "UnlockCarByWatchAd" };
        // Methods that a scene button runs: pressed only as that button.
        static readonly Dictionary<string, string> buttons = new Dictionary<string, string> { { "Garage.BuyCar", "Garage.cashBuyCarButton" } };

        /// <summary>Runs one command line; returns false on quit.</summary>
        public static bool Run(string line, TextWriter output)
        {
            // A count of 2 keeps everything after the first space as one argument, so "post Level
            // Done" posts "Level Done". A blank line gives no parts and is skipped.
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return true;
            string arg = parts.Length > 1 ? parts[1].Trim() : null;
            switch (parts[0])
            {
                case "quit": return false;
                // The argument is parsed with the invariant culture, so "wait 0.5" always takes a
                // dot. A missing or malformed number throws out of Run.
                case "wait": Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                // The notification is posted with a null sender and the whole argument as its
                // name.
                case "post": NotificationCenter.DefaultCenter.PostNotification(null, arg); break;
                case "show": output.Write(Screen()); break;
                // Any other first word is treated as a press, and its result line is printed.
                default: output.WriteLine(Press(parts[0], arg)); break;
            }
            return true;
        }

        // A button press: the public method on the loaded component of that type.
        static string Press(string command, string arg)
        {
            // "Garage.BuyCar" splits at the first dot into the type name Garage and the member
            // BuyCar. A word with no dot is reported as unknown.
            var dot = command.IndexOf('.');
            if (dot < 0) return "unknown command: " + command;
            // Types are matched by simple name only, inside the assembly that holds Main, and the
            // first match wins.
            var type = typeof(Main).Assembly.GetTypes().FirstOrDefault(t => t.Name == command.Substring(0, dot));
            var target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
            if (target == null) return "no " + command.Substring(0, dot) + " in this scene";
            // A toggle or button field of the component: set the toggle, or click the button.
            var field = type.GetField(command.Substring(dot + 1));
            // Fields are tried before methods. A Toggle field is set from the argument, which
            // bool.Parse requires to be true or false; anything else, or no argument, throws.
            if (field?.GetValue(target) is Toggle toggle) toggle.isOn = bool.Parse(arg);
            else if (field?.GetValue(target) is Button button)
            {
                // Invoking onClick runs the listeners directly, so this active-in-hierarchy test
                // is the only reachability check. An inactive parent also counts as hidden.
                if (!button.gameObject.activeInHierarchy) return "refused: " + command + " is hidden";
                button.onClick.Invoke();
            }
            else if (field != null) return command + " is neither a toggle nor a button";
            // Both successful field cases end here. With no field of that name, control falls
            // through to the method lookup.
            if (field != null) return "ok " + command + (arg == null ? "" : " " + arg);
            // These refusals come after the field check, so a field with the same name as a reward
            // method is still pressed.
            if (rewards.Contains(command.Substring(dot + 1))) return "refused: " + command + " runs only from a paid bill or a watched ad";
            if (buttons.TryGetValue(command, out var pressed)) return "refused: " + command + " is pressed as " + pressed;
            // A method is matched by name and by arity: no argument picks a parameterless one, one
            // argument a single-parameter one. GetMethods lists public methods, including
            // inherited ones.
            var method = type.GetMethods().FirstOrDefault(m => m.Name == command.Substring(dot + 1) && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (method == null) return "no method " + command;
            // The text is converted to the parameter's type, so "3" becomes 3 for an int
            // parameter. A failed conversion throws here, outside the try.
            object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            // Exceptions from inside the method arrive wrapped, and only their inner message is
            // reported.
            try { method.Invoke(target, args); }
            catch (System.Reflection.TargetInvocationException e) { return "error in " + command + ": " + e.InnerException.Message; }
            return "ok " + command + (arg == null ? "" : " " + arg);
        }

        /// <summary>The active objects, indented by depth, with their texts, toggles, sliders and fills.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder("== " + Application.loadedLevelName + "\n");
            // The walk starts from root transforms only. FindObjectsOfType returns only active
            // objects, in the order it yields them.
            foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
                Write(root, 0, sb);
            return sb.ToString();
        }

        static void Write(Transform t, int depth, StringBuilder sb)
        {
            // An object switched off is skipped together with its whole subtree.
            if (!t.gameObject.activeSelf) return;
            sb.Append(' ', depth * 2).Append(t.name);
            foreach (var c in t.GetComponents<Component>())
            {
                // Newlines in a text are escaped so that each object stays on a single output
                // line.
                if (c is Text text) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
                if (c is Toggle toggle) sb.Append(toggle.isOn ? " [x]" : " [ ]");
                if (c is Slider slider) sb.Append(" =").Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture));
                // An image is listed only while it is partly filled, so a fill of 0.25 prints "
                // fill 0.25" and a full image adds nothing.
                if (c is Image image && image.fillAmount < 1) sb.Append(" fill ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            sb.Append('\n');
            // Each level down adds two spaces of indent.
            for (int i = 0; i < t.childCount; i++) Write(t.GetChild(i), depth + 1, sb);
        }
    }
}

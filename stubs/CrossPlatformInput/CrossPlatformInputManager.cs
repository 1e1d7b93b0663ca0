// Stand-in for Standard Assets CrossPlatformInput: virtual axes that on-screen buttons set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static void RegisterVirtualAxis(string name) { axes[name] = 0; }
        public static void UnRegisterVirtualAxis(string name) { axes.Remove(name); }

        public static void SetAxis(string name, float value)
        {
            if (axes.ContainsKey(name)) axes[name] = value;
        }

        public static float GetAxis(string name)
        {
            float v;
            return axes.TryGetValue(name, out v) ? v : 0;
        }

        // No virtual button is ever held down in the stand-in, so there is nothing to release.
        public static void SetButtonUp(string name) { }
    }
}

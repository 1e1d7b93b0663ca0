// Stand-in for Standard Assets CrossPlatformInput's AxisTouchButton: a touch button driving a virtual axis.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class AxisTouchButton : MonoBehaviour
    {
        public string axisName = "Horizontal";
        public float axisValue = 1;

        void OnEnable() { CrossPlatformInputManager.RegisterVirtualAxis(axisName); }
        void OnDisable() { CrossPlatformInputManager.UnRegisterVirtualAxis(axisName); }

        public void OnPointerDown() { CrossPlatformInputManager.SetAxis(axisName, axisValue); }
        public void OnPointerUp() { CrossPlatformInputManager.SetAxis(axisName, 0); }
    }
}

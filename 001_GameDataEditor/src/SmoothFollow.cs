using UnityEngine;

namespace MyTool
{
    /// <summary>
    /// The follow camera: eases towards its target and remembers which of the named camera views
    /// is active.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;
        public string cameraName;
        public float speed = 5;

        public void ChangeCameraByName(string name, bool immediately = false)
        {
            cameraName = name;
            if (immediately && target != null)
                transform.position = target.position;
        }

        void LateUpdate()
        {
            if (target != null)
                transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * speed);
        }
    }
}

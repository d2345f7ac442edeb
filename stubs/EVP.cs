// Stand-in for Edy's Vehicle Physics camera (EVP.VehicleCameraController): follows its target from behind and above.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public class SmoothFollowSettings
        {
            public float distance = 10f, height = 5f, rotationDamping = 3f, viewHeightRatio = .5f;
            public bool followVelocity = true;
        }

        public Transform target, targetFixedPosition;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

        void LateUpdate()
        {
            if (target)
                transform.position = target.position - target.forward * smoothFollowSettings.distance + Vector3.up * smoothFollowSettings.height;
        }
    }
}

using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Chase camera; it runs in LateUpdate so it reads the target after this frame's movement.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        // The target we are following
        [SerializeField]
        private Transform target;

        // The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10.0f;

        /// <summary>
        /// Used as the per-frame lerp factor times deltaTime; e.g. 2 at 60 fps closes about 3% of
        /// the gap each frame.
        /// </summary>
        [SerializeField]
        private float rotationDamping;

        [SerializeField]
        private float heightDamping;

        /// <summary>
        /// Meters above the target's y that the camera settles at.
        /// </summary>
        [SerializeField]
        private float height = 5.0f;


        // Use this for initialization
        void Start() { }


        // Update is called once per frame
        void LateUpdate()
        {

            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only the damped yaw is used, so car pitch and roll never tilt the camera offset.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}

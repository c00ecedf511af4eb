/*
 * Drives the car from a list of axles. Each AxleInfo names its two WheelColliders and flags
 * whether the axle takes motor torque and whether it steers. Both wheels of every flagged axle get
 * the same torque or angle. Before the countdown ends neither CountDown flag is set, so nothing is
 * updated, not even the wheel visuals.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AxleInfo
{
    public WheelCollider leftWheel;
    public WheelCollider rightWheel;
    public bool motor;
    public bool steering;
}

/// <summary>
/// Drives the WheelColliders from input only while the race runs, and lets go of them when it ends;
/// visual wheels are synced in the same loop.
/// </summary>
public class SimpleCarController : MonoBehaviour
{
    public List<AxleInfo> axleInfos;
    public float maxMotorTorque;
    public float maxSteeringAngle;

    public void ApplyLocalPositionToVisuals(WheelCollider collider)
    {
        // The visual wheel must be the collider's first child; colliders with no children are
        // skipped.
        if (collider.transform.childCount == 0)
        {
            return;
        }

        Transform visualWheel = collider.transform.GetChild(0);

        Vector3 position;
        Quaternion rotation;
        collider.GetWorldPose(out position, out rotation);

        visualWheel.transform.position = position;
        visualWheel.transform.rotation = rotation;
    }

    public void FixedUpdate()
    {
        if (CountDown.EndCount == true || CountDown.endGame == true)
        {
            // Axes lie in −1 to 1, so with maxMotorTorque 400 and Vertical at 0.5 the torque is
            // 200. After game over both values are 0.
            float motor = CountDown.endGame ? 0 : maxMotorTorque * Input.GetAxis("Vertical");
            float steering = CountDown.endGame ? 0 : maxSteeringAngle * Input.GetAxis("Horizontal");

            foreach (AxleInfo axleInfo in axleInfos)
            {
                if (axleInfo.steering)
                {
                    axleInfo.leftWheel.steerAngle = steering;
                    axleInfo.rightWheel.steerAngle = steering;
                }
                if (axleInfo.motor)
                {
                    axleInfo.leftWheel.motorTorque = motor;
                    axleInfo.rightWheel.motorTorque = motor;
                }
                ApplyLocalPositionToVisuals(axleInfo.leftWheel);
                ApplyLocalPositionToVisuals(axleInfo.rightWheel);
            }
        }
    }
}

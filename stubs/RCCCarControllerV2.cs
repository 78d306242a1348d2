// Stand-in for the vehicle controller, RCCCarControllerV2 (and RCCCreateAudioSource, which the game
// only names). Vehicle physics is not rebuilt: speed is what the physics would set, here set by the host.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public static bool levelResetCheck;
    /// <summary>Off at the start: the player starts the bus with the ignition.</summary>
    public bool engineRunning;
    public float speed;
    public float maxspeed;
    public float steerAngle;
    public bool steeringHelper;
    /// <summary>The driver's steering, -1 (full left) to 1 (full right).</summary>
    public float steerInput;

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    public void ApplySteering(WheelCollider wheel)
    {
        wheel.steerAngle = steerInput * steerAngle;
    }

    /// <summary>Turns the wheel's model to the collider's steer angle and the given spin angle.</summary>
    public void WheelAlign(WheelCollider wheel, Transform model, float rotationValue)
    {
        model.eulerAngles = new Vector3(rotationValue, transform.eulerAngles.y + wheel.steerAngle, 0);
    }

    /// <summary>The spin angle advanced by the collider's rpm over this step.</summary>
    public float WheelRotation(WheelCollider wheel, float rotationValue)
    {
        return rotationValue + wheel.rpm * 6 * Time.deltaTime;
    }
}

public class RCCCreateAudioSource : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Drives the car along its forward axis from the accelerate, brake and steer inputs, or from the tilt
/// when the tilt control is chosen; a kinematic body holds it still.
/// </summary>
public class VehicleControl : MonoBehaviour
{
    public float speed;
    public float maxSpeed = 20f;
    public float acceleration = 8f;
    public float steerAngle = 60f;

    [HideInInspector]
    public float accelForward;
    [HideInInspector]
    public float accelBack;
    [HideInInspector]
    public float steer;

    void Update()
    {
        if (GetComponent<Rigidbody>().isKinematic)
        {
            speed = 0;
            return;
        }
        float steering = Constants.GetVehicleControl() == "tilt" ? Input.acceleration.x : steer;
        float throttle = accelForward - accelBack;
        if (throttle != 0)
        {
            speed = Mathf.Clamp(speed + throttle * acceleration * Time.deltaTime, -maxSpeed / 2, maxSpeed);
        }
        else
        {
            speed = Mathf.MoveTowards(speed, 0, acceleration * Time.deltaTime);
        }
        transform.Rotate(new Vector3(0, steering * steerAngle * Time.deltaTime * speed / maxSpeed, 0));
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}

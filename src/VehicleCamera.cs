using UnityEngine;

/// <summary>
/// Follows the player car from behind and above; the on-screen controls pass through it to the car.
/// </summary>
public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float[] distance = { 8f, 16f };
    public float[] height = { 4f, 9f };

    [HideInInspector]
    public bool isEndingPoint;
    [HideInInspector]
    public bool isAnimate;

    int cameraView;

    void Start()
    {
        if (target == null)
        {
            target = FindObjectOfType<PlayerController>().transform;
        }
    }

    void LateUpdate()
    {
        if (target == null || isEndingPoint)
            return;
        // Passing a gate the camera stays where it is and only turns after the car, until the car
        // has gone twice the follow distance away.
        if (isAnimate && Vector3.Distance(transform.position, target.position) > distance[cameraView] * 2)
        {
            isAnimate = false;
        }
        if (isAnimate)
        {
            transform.LookAt(target);
        }
        else
        {
            Place();
        }
    }

    void Place()
    {
        transform.position = target.position - target.forward * distance[cameraView] + Vector3.up * height[cameraView];
        transform.LookAt(target);
    }

    public void CarAccelForward(float amount)
    {
        target.GetComponent<VehicleControl>().accelForward = amount;
    }

    public void CarAccelBack(float amount)
    {
        target.GetComponent<VehicleControl>().accelBack = amount;
    }

    public void CarSteer(float amount)
    {
        target.GetComponent<VehicleControl>().steer = amount;
    }

    public void CameraSwitch()
    {
        cameraView = cameraView == 0 ? 1 : 0;
        Place();
    }
}

using UnityEngine;

/// <summary>
/// Slowly turns the camera around the car while a customer is seated.
/// </summary>
public class CamRotation : MonoBehaviour
{
    public float speed = 10f;

    void Update()
    {
        Transform target = GetComponent<VehicleCamera>().target;
        if (target == null)
            return;
        Vector3 offset = Quaternion.Euler(0, speed * Time.deltaTime, 0) * (transform.position - target.position);
        transform.position = target.position + offset;
        transform.LookAt(target);
    }
}

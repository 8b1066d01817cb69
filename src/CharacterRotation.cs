using UnityEngine;

/// <summary>
/// Turns the object with a finger drag, and slowly spins it on its own when not dragged.
/// </summary>
public class CharacterRotation : MonoBehaviour {

    public Transform target;
    public float speed = 2.0F;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // Get movement of the finger since last frame
            Vector2 delta = Input.GetTouch(0).deltaPosition;

            // A drag of 10 pixels at speed 2 turns by 10 × 2 × 0.8 × deltaTime degrees.
            transform.Rotate(new Vector3(0, -1 * delta.x * speed * 0.8f * Time.deltaTime, 0));
        }
        else
        {
            transform.Rotate(new Vector3(0, -1 * speed * 0.1f * Time.deltaTime, 0));
        }
    }
}

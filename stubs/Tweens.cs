// Stand-in for the asset-store tween and path scripts the game uses (TweenPosition, TweenRotation,
// hoMove): small working MonoBehaviours that move their transform each frame.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float factor = 0f;
    bool forward = true;

    public void PlayForward()
    {
        forward = true;
        enabled = true;
    }

    public void PlayReverse()
    {
        forward = false;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        Apply(factor);
    }

    /// <summary>
    /// Progress here is linear and runs once, then the component disables itself. NGUI's UITweener
    /// also has an animation curve, a start delay and loop or ping-pong styles, none of which exist
    /// here.
    /// </summary>
    void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        factor = Mathf.Clamp01(forward ? factor + step : factor - step);
        Apply(factor);
        if ((forward && factor >= 1f) || (!forward && factor <= 0f))
        {
            enabled = false;
        }
    }

    protected abstract void Apply(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float f)
    {
        transform.localPosition = Vector3.Lerp(from, to, f);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Apply(float f)
    {
        transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f));
    }
}

public class hoMove : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5f;
    public bool loop = true;

    int current = 0;
    bool paused = false;

    void Update()
    {
        if (paused || waypoints == null || current >= waypoints.Length)
        {
            return;
        }
        Transform point = waypoints[current];
        if (point != null)
        {
            Vector3 target = point.position;
            if (Vector3.Distance(transform.position, target) > 0.001f)
            {
                transform.LookAt(target);
            }
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (Vector3.Distance(transform.position, target) > 0.001f)
            {
                return;
            }
        }
        current++;
        if (current >= waypoints.Length)
        {
            if (loop)
            {
                current = 0;
            }
            else
            {
                Debug.Log("hoMove " + gameObject.name + ": reached the end of its path");
            }
        }
    }

    public void Pause()
    {
        paused = true;
        Debug.Log("hoMove " + gameObject.name + ": paused");
    }

    public void Resume()
    {
        paused = false;
        Debug.Log("hoMove " + gameObject.name + ": resumed");
    }
}

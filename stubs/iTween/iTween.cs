// Small replacement for the iTween library (not its code): only what the game's scripts call.
// iTween.RotateTo turns an object to given Euler angles over time; the tween is a component on the
// target that advances with Time.deltaTime in Update and removes itself when done.
using UnityEngine;

public class iTween : MonoBehaviour
{
    private Vector3 from, to;
    private float duration, elapsed;
    private bool running;

    /// <summary>
    /// Rotates target (transform.eulerAngles) to eulerAngles over time seconds, linearly and the
    /// shortest way on each axis. A new RotateTo on the same object replaces the running one.
    /// </summary>
    public static void RotateTo(GameObject target, Vector3 eulerAngles, float time)
    {
        if (target == null) throw new System.ArgumentNullException("target");
        foreach (iTween old in target.GetComponents<iTween>())
        {
            old.running = false;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.eulerAngles;
        tween.to = eulerAngles;
        tween.duration = time;
        tween.elapsed = 0f;
        tween.running = true;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.deltaTime;
        float t = duration <= 0f ? 1f : System.Math.Min(1f, elapsed / duration);
        if (t >= 1f)
        {
            transform.eulerAngles = to;
            running = false;
            Destroy(this);
            return;
        }
        transform.eulerAngles = new Vector3(Step(from.x, to.x, t), Step(from.y, to.y, t), Step(from.z, to.z, t));
    }

    // Angle from a toward b at fraction t, going the shortest way round.
    private static float Step(float a, float b, float t)
    {
        float d = ((b - a) % 360f + 540f) % 360f - 180f;
        return a + d * t;
    }
}

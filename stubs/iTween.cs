// Replacement for the iTween plug-in: moves or scales an object to a target over a time, frame by frame.
// Not the real iTween: only MoveTo and ScaleTo, linear, on game time; a new tween of the same kind replaces the old one.
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scaling;
    Vector3 from, to;
    float time, elapsed;
    bool running;

    public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, false, position, time);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Begin(target, true, scale, time);

    static void Begin(GameObject target, bool scaling, Vector3 to, float time)
    {
        iTween tween = target.GetComponents<iTween>().FirstOrDefault(t => t.scaling == scaling) ?? target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.from = scaling ? target.transform.localScale : target.transform.position;
        tween.to = to;
        tween.time = time;
        tween.elapsed = 0;
        tween.running = true;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        elapsed += Time.deltaTime;
        running = elapsed < time - 1e-4f;
        Vector3 now = running ? from + (to - from) * (elapsed / time) : to;
        if (scaling)
        {
            transform.localScale = now;
        }
        else
        {
            transform.position = now;
        }
    }
}

// Stand-in for the iTween tweening library, not its code: MoveTo slides an object to a point over
// that many seconds of game time; a new MoveTo on the same object replaces the old one.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;
    bool moving;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
        tween.elapsed = 0;
        tween.moving = true;
    }

    void Update()
    {
        if (!moving)
            return;
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
        moving = elapsed < duration;
    }
}

// Stand-in for the highlighting renderer's component, not rebuilt: it keeps whether constant
// highlighting is on and whether the last switch had a transition. Nothing is drawn.
using UnityEngine;

public class HighlightableObject : MonoBehaviour
{
    public bool constantly, immediate;

    public void ConstantSwitch()
    {
        constantly = !constantly;
        immediate = false;
    }

    public void ConstantSwitchImmediate()
    {
        constantly = !constantly;
        immediate = true;
    }

    public void Off() => constantly = false;
}

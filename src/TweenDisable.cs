/*
 * Turns on resetIfDisabled for the UIPlayTween on this object as soon as it loads.
 */
using UnityEngine;

public class TweenDisable : MonoBehaviour
{

    void Awake()
    {
        GetComponent<UIPlayTween>().resetIfDisabled = true;
    }
}

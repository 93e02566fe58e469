/*
 * Hides this object when a new touch lands outside both its own 2D collider and the button's
 * collider.
 */
using UnityEngine;

public class DisableList : MonoBehaviour
{
    private bool unpressed;
    private Vector2 initialTouch;
	public GameObject button;



    // * Disable all the icons     
    void Update()
    {
        if (UICamera.touchCount > 0 && unpressed)
        {
            if (GetComponent<BoxCollider2D>().OverlapPoint(new Vector2(UICamera.lastWorldPosition.x, UICamera.lastWorldPosition.y)) == false)
            {
                if (button.GetComponent<BoxCollider>().bounds.Contains(UICamera.lastWorldPosition) == false)
                {
                    gameObject.SetActive(false);
                }
            }

        }

        // unpressed records that no touch was down on the previous frame. This makes the check
        // above run only on the first frame of a touch, not while a finger is held.
        if (UICamera.touchCount == 0)
        {
            unpressed = true;
        }
        else
        {
            unpressed = false;
        }
    }
}

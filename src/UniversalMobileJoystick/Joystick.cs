using UnityEngine;

namespace UniversalMobileJoystick {
    // Static: the stick stays where it is placed and is touched on its border
    // Dynamic: a touch anywhere in the touch zone re-centres the stick under the finger
    // Touchpad: no stick; the movement of the finger in the touch zone drives the axes
    public enum JoystickModes {
        Static,
        Dynamic,
        Touchpad
    }

    // One on-screen joystick, driven by the TouchManager and read through the InputManager.
    // Sizes and offsets are in percent of the screen.
    public class Joystick : MonoBehaviour {

        //=================================================
        public string MyName = "Joystick";
        public JoystickModes JoystickMode = JoystickModes.Static;

        [Range(1, 10)]
        public float sensitivity = 1f;
        [Range(-50, 50)]
        public float OffsetX = -30f;       // stick centre from the screen centre, in percent of the width
        [Range(-50, 50)]
        public float OffsetY = -25f;       // stick centre from the screen centre, in percent of the height
        [Range(1, 10)]
        public float JoystickSize = 5f;    // radius of the stick, in percent of the screen width
        [Range(1, 10)]
        public float BorderSize = 8f;      // radius of the border the stick moves in, in percent of the screen width
        [Range(5, 50)]
        public float TouchZoneWidth = 40f; // in percent of the screen width
        [Range(5, 50)]
        public float TouchZoneHeight = 50f; // in percent of the screen height
        public bool ShowTouchZone;

        public bool touchDown;
        public int touchId;

        public float Horizontal { get; private set; }
        public float Vertical { get; private set; }

        //=================================================
        Vector2 defaultCenter, center, lastTouch;
        float borderRadius;
        Rect touchZone;

        //=================================================
        public void JoystickAwake() {
            CalculationSizeAndPosition();
            ResetJoystickPosition();
        }

        //=================================================
        public void JoystickDisable() {
            ResetJoystickPosition();
            ShowTouchZone = false;
        }

        //=================================================
        // Places the stick and its touch zone on the current screen
        public void CalculationSizeAndPosition() {
            float onePercentX = Screen.width / 100f;
            float onePercentY = Screen.height / 100f;

            borderRadius = BorderSize * onePercentX;

            defaultCenter = new Vector2((50f + OffsetX) * onePercentX, (50f + OffsetY) * onePercentY);

            float zoneWidth = TouchZoneWidth * onePercentX;
            float zoneHeight = TouchZoneHeight * onePercentY;
            float zoneX = Mathf.Clamp(defaultCenter.x - zoneWidth / 2f, 0, Screen.width - zoneWidth);
            float zoneY = Mathf.Clamp(defaultCenter.y - zoneHeight / 2f, 0, Screen.height - zoneHeight);
            touchZone = new Rect(zoneX, zoneY, zoneWidth, zoneHeight);

            if (!touchDown) {
                center = defaultCenter;
            }
        }

        //=================================================
        // Does a touch at this screen point start on this joystick? Placed first, so a changed
        // offset, size or touch zone counts at once.
        public bool CheckPosition(Vector2 position) {
            CalculationSizeAndPosition();
            if (JoystickMode == JoystickModes.Static) {
                return Vector3.Distance(position, defaultCenter) <= borderRadius;
            }

            return touchZone.Contains(position);
        }

        //=================================================
        // The touch begins here
        public void GetDefaultPosition(Vector2 position) {
            touchDown = true;

            if (JoystickMode == JoystickModes.Dynamic) {
                center = position;
            } else {
                center = defaultCenter;
            }

            lastTouch = position;
            GetCurrentPosition(position);
        }

        //=================================================
        // The touch is now here
        public void GetCurrentPosition(Vector2 position) {
            if (!touchDown) return;

            Vector2 drag;

            if (JoystickMode == JoystickModes.Touchpad) {
                // The movement since the last reading, one percent of the width counting as full
                drag = (position - lastTouch) / (Screen.width / 100f);
                lastTouch = position;
            } else {
                drag = (position - center) / borderRadius;

                float length = Vector3.Distance(drag, Vector2.zero);
                if (length > 1f) {
                    drag = drag / length;
                }

            }

            Horizontal = Mathf.Clamp(drag.x * sensitivity, -1f, 1f);
            Vertical = Mathf.Clamp(drag.y * sensitivity, -1f, 1f);
        }

        //=================================================
        // The touch is over: the stick goes back and both axes are 0
        public void ResetJoystickPosition() {
            touchDown = false;
            center = defaultCenter;
            Horizontal = 0f;
            Vertical = 0f;
        }
    }
}

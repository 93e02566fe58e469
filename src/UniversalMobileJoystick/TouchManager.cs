/*
 * Finds every Joystick under its GameObject, registers them with InputManager and feeds them touch
 * or mouse input each frame. The joystick list and the outdated flag are static, so a call to
 * Obsolete(), Awake, OnEnable or a screen-size change makes the next Update rebuild the list and
 * recompute each joystick's size and position. The rebuild also runs in edit mode, but input
 * handling runs only in Play mode.
 */
using UnityEngine;

namespace UniversalMobileJoystick {
    [ExecuteInEditMode]
    public class TouchManager : MonoBehaviour {

        //=================================================
        public static TouchManager Instance { get; private set; }

        //=================================================
        public bool Multitouch;
        static bool outdated = false;
        static Joystick[] joysticks;
        static int joysticksCount;
        int screenWidth, screenHeight;

        //=================================================
        public static void Obsolete() {
            // Only marks the state; the rebuild itself happens in the next Update.
            outdated = true;
        }

        //=================================================
        public void SetActive(bool value) {
            this.enabled = value;
        }
        //=================================================
        void OnEnable() {
            if (Application.isPlaying) {
                // Re-enabling at runtime goes through Awake again, so the joysticks are rebuilt on
                // the next frame.
                Awake();
            }
        }

        //=================================================
        void OnDisable() {
            if (!Application.isPlaying) return;

            if (joysticksCount != 0) {
                for (int i = 0; i < joysticksCount; i++) {
                    // Lets each joystick drop its state when the manager is switched off.
                    joysticks[i].JoystickDisable();
                }
            }
        }

        //=================================================
        void Awake() {
            Instance = this;
            outdated = true;
            // Without touch support, input always takes the mouse path.
            if (!Input.touchSupported) Multitouch = false;
        }

        //=================================================
        void JoyManagerSetup() {
            joysticks = gameObject.GetComponentsInChildren<Joystick>();

            // InputManager receives the array before each joystick's JoystickAwake runs.
            InputManager.InputRegister(joysticks);

            joysticksCount = joysticks.Length;

            for (int i = 0; i < joysticksCount; i++) {
                joysticks[i].JoystickAwake();
            }

        }

        //=================================================
        void Update() {

            if (screenWidth != Screen.width || screenHeight != Screen.height) {
                screenWidth = Screen.width;
                screenHeight = Screen.height;

                outdated = true;
            }

            // Rebuild the joysticks only when they are marked as outdated
            if (outdated) {
                JoyManagerSetup();

                for (int i = 0; i < joysticks.Length; i++) {
                    joysticks[i].CalculationSizeAndPosition();
                }

                outdated = false;
            }

            if (!Application.isPlaying) return;

            if (Multitouch) {
                // For each touch - check all joysticks for each touch
                for (int touchId = 0; touchId < Input.touchCount; touchId++) {
                    for (int i = 0; i < joysticks.Length; i++) {
                        // Every touch is offered to every joystick, so a touch that begins where
                        // two zones overlap claims both joysticks.
                        JoyTouchManagment(Input.GetTouch(touchId), joysticks[i]);
                    }
                }
            } else {
                // For each joystick - check mouse input for each joystick
                for (int i = 0; i < joysticks.Length; i++) {
                    JoyMouseManagment(joysticks[i]);
                }
            }

        }

        //=================================================
        void JoyTouchManagment(Touch touch, Joystick joystick) {
            switch (touch.phase) {
                case TouchPhase.Began:

                    // A joystick is claimed by the first finger that begins inside it and stays
                    // bound to that fingerId; a later finger starting inside a held joystick is
                    // ignored.
                    if (joystick.CheckPosition(touch.position) && !joystick.touchDown) {
                        joystick.touchId = touch.fingerId;
                        joystick.touchDown = true;

                        joystick.GetDefaultPosition(touch.position);
                    }

                    break;

                case TouchPhase.Moved:
                case TouchPhase.Stationary:

                    if (joystick.touchId == touch.fingerId && joystick.touchDown) {
                        joystick.GetCurrentPosition(touch.position);
                    }

                    break;

                case TouchPhase.Ended:
                case TouchPhase.Canceled:

                    // Only the finger bound to this joystick resets it.
                    if (joystick.touchId == touch.fingerId) {
                        joystick.ResetJoystickPosition();
                    }

                    break;
            }

        }

        //=================================================
        void JoyMouseManagment(Joystick joystick) {
            // The mouse path never sets touchId: a press inside the zone starts the drag, and
            // holding the button keeps updating the position.
            if (joystick.CheckPosition(Input.mousePosition) && Input.GetMouseButtonDown(0)) {
                joystick.touchDown = true;
                joystick.GetDefaultPosition(Input.mousePosition);
            }

            if (joystick.touchDown && Input.GetMouseButton(0)) {
                joystick.GetCurrentPosition(Input.mousePosition);
            }

            // Any release of the button resets every joystick, wherever the pointer is.
            if (Input.GetMouseButtonUp(0)) {
                joystick.ResetJoystickPosition();
            }
        }
    }
}

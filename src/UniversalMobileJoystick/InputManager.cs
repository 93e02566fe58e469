using UnityEngine;

namespace UniversalMobileJoystick
{
    // This Script allow you to build a Mobile Joystick input system independent from the Unity Input system
    // (so you need mobileJoystick for game controlled by this script)

    // This Mobile Joystick have 2 Input (a for Axis Horizontal and b for Axis vertical)
    // You can now get an Axis value with the name of the joystick and the axis you want
    // (InputManager.GetAxis ("JoystickA", "Horizontal");)

    public static class InputManager  
    {
        /// <summary>
        /// This stays 0 until InputRegister runs, so every lookup before registration skips its
        /// loop, logs "not found" and returns its default instead of touching the null array.
        /// </summary>
        static int joysticksCount = 0; // Number of Joysticks registered in the Input Manager
        static Joystick[] joysticks = null; // Array of Joysticks registered in the Input Manager

        // InputRegister registers the joysticks in the Input Manager. 
        // This allows the InputManager to take control of the Joysticks when inputs methods are called by the Player(your game)
        public static void InputRegister(Joystick[] joys)
        {
            // Only the reference is kept, so later changes to elements of the caller's array are
            // seen here. Calling this again replaces the whole set. A null array throws at the
            // Length read below.
            joysticks = joys; // Storing Joystick in static Joystick array to get it through Player inputs methods
            joysticksCount = joysticks.Length;
        }

        // You can now get the Axis value from your Joysticks thanks to the "GetAxis" Method
        // it can be used like the Unity "Input.GetAxis()" Method;
        public static float GetAxis(string joystickName, string axisName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                // Names are matched with ordinal, case-sensitive string equality, and the first
                // match wins. A later joystick with the same name can never be read or set through
                // this class. A null element in the registered array throws here.
                if (joysticks[i].MyName == joystickName)
                {
                    // Each joystick have 2 Axis : 
                    if (axisName == "Horizontal")
                    {
                        // Axis names are case-sensitive: "horizontal" falls through to the warning
                        // below.
                        return joysticks[i].Horizontal;
                    }
                    if (axisName == "Vertical")
                    {
                        return joysticks[i].Vertical;
                    }

                    // A matched joystick with an unknown axis name returns at once. Other
                    // joysticks are not searched, and the joystick-not-found warning is not
                    // logged.
                    Debug.LogWarning("Axis name: " + axisName + " not found!");
                    // 0 is also the reading of a centred stick, so callers cannot tell a wrong
                    // name from no input except by the logged warning.
                    return 0;
                }
            }

            // This is reached both before registration and when no registered joystick has this
            // name.
            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // return joystick sensitivity
        public static float GetSensitivity(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    // An unknown name yields 0 below, which a caller could mistake for a real
                    // sensitivity of zero.
                    return joysticks[i].sensitivity;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set joystick sensitivity
        public static void SetSensitivity(string joystickName, float value)
        {
            // The value is passed on unchecked. Any range rule belongs to the Joystick itself.
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].sensitivity = value;
                    // Returning here means only the first joystick with this name is changed, even
                    // if duplicates exist.
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // return Joystick x offset
        public static float GetOffsetX(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    return joysticks[i].OffsetX;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set Joystick x offset
        public static void SetOffsetX(string joystickName, float value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].OffsetX = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // reset joystick position
        public static void ResetJoystick(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    // Only the first joystick with this name is reset.
                    joysticks[i].ResetJoystickPosition();
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // return Joystick y offset
        public static float GetOffsetY(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    return joysticks[i].OffsetY;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set Joystick y offset
        public static void SetOffsetY(string joystickName, float value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].OffsetY = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // return joystick size
        public static float GetJoystickSize(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    // An unknown name returns 0 size rather than failing, so callers that divide
                    // by this value must check for 0.
                    return joysticks[i].JoystickSize;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set joystick size
        public static void SetJoystickSize(string joystickName, float value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].JoystickSize = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // return joystick border size
        public static float GetBorderSize(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    return joysticks[i].BorderSize;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set joystick border size
        public static void SetBorderSize(string joystickName, float value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].BorderSize = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // return touch zone width
        public static float GetTouchZoneWidth(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    return joysticks[i].TouchZoneWidth;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set touch zone width
        public static void SetTouchZoneWidth(string joystickName, float value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].TouchZoneWidth = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // return touch zone height
        public static float GetTouchZoneHeight(string joystickName)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    return joysticks[i].TouchZoneHeight;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
            return 0;
        }

        // set touch zone height
        public static void SetTouchZoneHeight(string joystickName, float value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    joysticks[i].TouchZoneHeight = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }

        // set touchZone visibility
        public static void ShowingTouchZone(string joystickName, bool value)
        {
            for (int i = 0; i < joysticksCount; i++)
            {
                if (joysticks[i].MyName == joystickName)
                {
                    // An unknown name leaves every touch zone's visibility unchanged and only logs
                    // a warning.
                    joysticks[i].ShowTouchZone = value;
                    return;
                }
            }

            Debug.LogWarning("Joystick name: " + joystickName + " not found!");
        }
    }
}

/*
 * Draws an on-screen IMGUI panel for tuning the joysticks named by StaticJoyName, DynamicJoyName
 * and TouchpadName while the scene runs. Update recomputes the two toggle-button rectangles only
 * when the screen size changes, and OnGUI draws with them on every GUI pass. Each slider reads the
 * current value from InputManager, shows it and writes the result straight back, so the panel
 * keeps only the selected mode and the two toggle flags.
 */
using UnityEngine;
using UniversalMobileJoystick;

public class API_Demo : MonoBehaviour {

    public string StaticJoyName, DynamicJoyName, TouchpadName;

    JoystickModes joyMode;
    Rect windBtnSize = new Rect(0, 0, 0, 0);
    Rect tzsBtnSize = new Rect(0, 0, 0, 0);
    int screenWidth, screenHeight;
    bool windowEnable, showTZ;

    void Update() {
        // The sizes start at zero, so the first Update always fills the rectangles. At 1920x1080
        // the window button lands at x 787.2, y 10.8 with a size of 249.6 by 83.2, and the
        // touch-zone button sits lower at y 108.
        if (screenWidth != Screen.width || screenHeight != Screen.height) {
            screenWidth = Screen.width;
            screenHeight = Screen.height;

            windBtnSize.x = screenWidth - screenWidth / 100f * 59f;
            windBtnSize.y = screenHeight - screenHeight / 100f * 99f;
            windBtnSize.width = screenWidth / 100f * 13f;
            windBtnSize.height = windBtnSize.width / 3;

            tzsBtnSize.x = screenWidth - screenWidth / 100f * 59f;
            tzsBtnSize.y = screenHeight - screenHeight / 100f * 90f;
            tzsBtnSize.width = screenWidth / 100f * 13f;
            tzsBtnSize.height = tzsBtnSize.width / 3;
        }
    }

    void OnGUI() {
        if (GUI.Button(windBtnSize, "Switch \nAPI Window")) {
            windowEnable = !windowEnable;
        }

        if (GUI.Button(tzsBtnSize, "Switch \nTouch Zones")) {
            showTZ = !showTZ;

            // Only the dynamic joystick and the touchpad have their zones toggled; the static
            // joystick's name is never passed here.
            UniversalMobileJoystick.InputManager.ShowingTouchZone(DynamicJoyName, showTZ);
            UniversalMobileJoystick.InputManager.ShowingTouchZone(TouchpadName, showTZ);
        }

        if (windowEnable) {
            // Places the panel at the upper right: at 1920x1080 this is x 1056, y 10.8, 853.3 wide
            // and 540 high.
            GUILayout.BeginArea(new Rect(screenWidth - screenWidth / 100f * 45f, screenHeight - screenHeight / 100f * 99f, screenWidth / 2.25f, screenHeight / 2f));
            GUILayout.BeginVertical("Box");

            // The skin's Label style is shared by every later label, so the title styling is
            // undone right after the title is drawn, and the slider labels then render
            // left-aligned and white.
            GUIStyle labelStyle = GUI.skin.GetStyle("Label");
            labelStyle.richText = true;
            labelStyle.alignment = TextAnchor.UpperCenter;
            labelStyle.normal.textColor = Color.red;
            GUILayout.Label("<b>API Demo</b>", labelStyle);
            labelStyle.richText = false;
            labelStyle.alignment = TextAnchor.UpperLeft;
            labelStyle.normal.textColor = Color.white;

            // The toolbar returns the index of the clicked name, and casting it back relies on the
            // enum's values running 0, 1, 2 in declaration order.
            joyMode = (JoystickModes)GUILayout.Toolbar((int)joyMode, System.Enum.GetNames(typeof(JoystickModes)));

            GUILayout.Space(10);

            GUILayout.BeginVertical("Box");

            GUILayout.Space(15);

            // Each mode shows only the settings that apply to it: the static joystick gets no
            // touch-zone sliders, and the touchpad gets no joystick or border size.
            switch (joyMode) {
                case JoystickModes.Static:
                    SensAndOffset(StaticJoyName);
                    JoystickAndBorder(StaticJoyName);
                    break;
                case JoystickModes.Dynamic:
                    SensAndOffset(DynamicJoyName);
                    JoystickAndBorder(DynamicJoyName);
                    TouchZone(DynamicJoyName);
                    break;
                case JoystickModes.Touchpad:
                    SensAndOffset(TouchpadName);
                    TouchZone(TouchpadName);
                    break;
            }

            GUILayout.EndVertical();

            GUILayout.Space(10);

            if (GUILayout.Button("Enable/Disable Touch Manager", GUILayout.Height(screenHeight / 20))) {
                // Flips the component's enabled flag, which makes Unity run TouchManager's
                // OnEnable or OnDisable.
                TouchManager.Instance.SetActive(!TouchManager.Instance.enabled);
            }

            GUILayout.EndVertical();
            GUILayout.EndArea();
        }
    }

    void SensAndOffset(string joyName) {
        float sens = InputManager.GetSensitivity(joyName);
        sens = customSlider("Sensitivity", sens, 1, 10);

        // The value is written back on every GUI pass, even when the slider did not move.
        InputManager.SetSensitivity(joyName, sens);

        float offsetX = InputManager.GetOffsetX(joyName);
        offsetX = customSlider("Offset X", offsetX, -50, 50);

        InputManager.SetOffsetX(joyName, offsetX);

        float offsetY = InputManager.GetOffsetY(joyName);
        offsetY = customSlider("Offset Y", offsetY, -50, 50);

        InputManager.SetOffsetY(joyName, offsetY);
    }

    void JoystickAndBorder(string joyName) {
        float joySize = InputManager.GetJoystickSize(joyName);
        joySize = customSlider("Joystick Size", joySize, 1, 10);

        InputManager.SetJoystickSize(joyName, joySize);

        float borderSize = InputManager.GetBorderSize(joyName);
        borderSize = customSlider("Border Size", borderSize, 1, 10);

        InputManager.SetBorderSize(joyName, borderSize);
    }

    void TouchZone(string joyName) {
        float width = InputManager.GetTouchZoneWidth(joyName);
        width = customSlider("TouchZone Width", width, 5, 50);

        InputManager.SetTouchZoneWidth(joyName, width);

        float height = InputManager.GetTouchZoneHeight(joyName);
        height = customSlider("TouchZone Heigh", height, 5, 50);

        InputManager.SetTouchZoneHeight(joyName, height);
    }

    /// <summary>
    /// Lays out the label, the slider and the value on one row, formatting the value with two
    /// decimals, so -12.345 shows as "-12.35". It returns the slider's value so the caller can pass
    /// it to the matching setter.
    /// </summary>
    float customSlider(string label, float currentValue, float minValue, float maxValue) {
        GUILayout.BeginHorizontal();
        GUILayout.Label(label, GUILayout.Width(115));

        currentValue = GUILayout.HorizontalSlider(currentValue, minValue, maxValue);
        GUILayout.Space(10);
        GUILayout.Label(string.Format("{0:F2}", currentValue), GUILayout.MaxWidth(50));

        GUILayout.EndHorizontal();

        return currentValue;
    }
}

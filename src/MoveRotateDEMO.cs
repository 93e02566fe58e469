/*
 * Each frame reads both axes of three named joysticks, prints them into three GUITexts and drives
 * two transforms from them. The static joystick moves myTransform, the dynamic joystick (or the
 * static one when the dynamic is idle) turns it, and the touchpad moves youTransform. Text size
 * and offset are recalculated whenever the screen size changes.
 */
using UnityEngine;
using UniversalMobileJoystick;

public class MoveRotateDEMO : MonoBehaviour
{

    public string StaticJoyName, DynamicJoyName, TouchpadName;
    public Transform myTransform;
    public Transform youTransform;
    public GUIText joyStaticInfo;
    public GUIText joyDynamicInfo;
    public GUIText joyTouchpadInfo;

    [Range(1, 10)]
    public float MoveSpeed = 4.0f;

    Vector3 targetPos = Vector3.zero;
    Vector2 lookDirection = Vector2.zero;
    Quaternion targetRot = Quaternion.identity;

    int screenWidth, screenHeight;
    Vector3 textPosition;

    void Awake()
    {
        // Saved before CalculationFontSize zeroes transform.position; its x and y act as fractions
        // of the screen when the text offset is computed.
        textPosition = transform.position;
    }

    // Precalculate font size of GUITexts
    void CalculationFontSize()

    {
        // fontSize is 4% of the screen width: at 1920 wide it is 76.8, the offset is pulled back
        // by 7.68 pixels, and the final font size is (int)(76.8 / 1.4) = 54.
        float screenY = 2.0f;

        float fontSize = ((screenY / 50.0f) * screenWidth);

        float screenPointX = screenWidth / 100.0f;
        float screenPointY = screenHeight / 100.0f;

        float posX = textPosition.x * 100;
        float posY = textPosition.y * 100;

        Vector2 offset = new Vector2((screenPointX * posX) - (fontSize / 10.0f), (screenPointY * posY) - (fontSize / 10.0f));

        joyStaticInfo.pixelOffset = offset;
        joyDynamicInfo.pixelOffset = offset;
        joyTouchpadInfo.pixelOffset = offset;

        int finFontSize = (int)(fontSize / 1.4f);

        joyStaticInfo.fontSize = finFontSize;
        joyDynamicInfo.fontSize = finFontSize;
        joyTouchpadInfo.fontSize = finFontSize;

        // The saved fraction has already been turned into pixels above, so the pixel offset alone
        // now places the texts.
        transform.position = Vector3.zero;
    }

    void Update()
    {
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;

            CalculationFontSize();
        }

        float StaticHorAxis = InputManager.GetAxis(StaticJoyName, "Horizontal");
        float StaticVertAxis = InputManager.GetAxis(StaticJoyName, "Vertical");

        float DynamicHorAxis = InputManager.GetAxis(DynamicJoyName, "Horizontal");
        float DynamicVertAxis = InputManager.GetAxis(DynamicJoyName, "Vertical");

        float TouchpadHorAxis = InputManager.GetAxis(TouchpadName, "Horizontal");
        float TouchpadVertAxis = InputManager.GetAxis(TouchpadName, "Vertical");

        joyStaticInfo.text = "Static: \n" + "Horizontal: " + StaticHorAxis.ToString("f2") + " \n" + "Vertical: " + StaticVertAxis.ToString("f2");
        joyDynamicInfo.text = "Dynamic: \n" + "Horizontal: " + DynamicHorAxis.ToString("f2") + " \n" + "Vertical: " + DynamicVertAxis.ToString("f2");
        joyTouchpadInfo.text = "Touchpad: \n" + "Horizontal : " + TouchpadHorAxis.ToString("f2") + " \n" + "Vertical : " + TouchpadVertAxis.ToString("f2");

        targetPos = myTransform.position;

        targetPos.x += StaticHorAxis;
        targetPos.y += StaticVertAxis;

        // The target is one axis unit away and t is MoveSpeed / 15 per frame, so with MoveSpeed 4
        // (t ≈ 0.27) the object moves about 0.27 units each frame at full tilt.
        myTransform.position = Vector3.Lerp(myTransform.position, targetPos, MoveSpeed / 15);

        // The dynamic joystick takes priority for facing. The negated axes serve as a direction in
        // the XY plane with forward as up, and when both joysticks are idle the rotation stays as
        // it is.
        if (DynamicHorAxis != 0 || DynamicVertAxis != 0)
        {
            lookDirection.x = -DynamicHorAxis;
            lookDirection.y = -DynamicVertAxis;

            targetRot = Quaternion.LookRotation(lookDirection, Vector3.forward);

            // Quaternion.Lerp clamps t to 1, so 5.0 snaps straight to the target rotation.
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, targetRot, 5.0f);
        }
        else if (StaticHorAxis != 0 || StaticVertAxis != 0)
        {
            lookDirection.x = -StaticHorAxis;
            lookDirection.y = -StaticVertAxis;

            targetRot = Quaternion.LookRotation(lookDirection, Vector3.forward);

            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, targetRot, 5.0f);
        }

        targetPos = youTransform.position;

        targetPos.x += TouchpadHorAxis;
        targetPos.y += TouchpadVertAxis;

        // This step is scaled by frame time: 4 × 0.016 s ≈ 0.064 of the gap per frame at about 60
        // fps.
        youTransform.position = Vector3.Lerp(youTransform.position, targetPos, MoveSpeed * Time.smoothDeltaTime);
    }
}

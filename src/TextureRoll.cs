/*
 * Scrolls the renderer's main texture offset in step with elapsed game time, so the speeds are UV
 * units per second.
 */
using UnityEngine;

public class TextureRoll : MonoBehaviour
{
    public float xScrollSpeed;
    public float yScrollSpeed;
    float xOffset = 0f;
    float yOffset = 0f;

	void Update () {
        xOffset = Time.time * xScrollSpeed;
        yOffset = Time.time * yScrollSpeed;
        renderer.material.mainTextureOffset = new Vector2(xOffset, yOffset);
	}
}

using UnityEngine;

/// <summary>
/// Recolors the camera image by passing each frame through the inherited material with textureRamp
/// bound as _RampTex.
/// </summary>
[AddComponentMenu ("Image Effects/Color Adjustments/Color Correction (Ramp)")]
[ExecuteInEditMode]
public class ColorCorrectionEffect : ImageEffectBase
{
	public Texture textureRamp;

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture ("_RampTex", textureRamp);
		// Blit renders source into destination with the material's shader, so the ramp must be set
		// first.
		Graphics.Blit (source, destination, material);
	}
}

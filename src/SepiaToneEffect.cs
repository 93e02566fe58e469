using UnityEngine;

/// <summary>
/// Renders in the editor too; this shader takes no parameters.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase
{
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
    	// shader I/O (_MainTex: input texture)
    	Graphics.Blit (source, destination, material);
    }
}

using UnityEngine;

[AddComponentMenu("")]
[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	// Called when start
	protected virtual void Start ()
	{
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
	
		// Disable the image effect if the shader can't
		// run on the users graphics card
		if (!shader || !shader.isSupported)
			enabled = false;
	}

	/// <summary>
	/// Material is built from the shader on first use and kept out of the scene and saved data.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material (shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	// Called when need to destroy the material
	protected virtual void OnDisable ()
	{
		// Destroyed on disable; the next material access builds a new one.
		if (m_Material) {
			DestroyImmediate (m_Material);
		}
	}
}

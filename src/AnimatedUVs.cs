using UnityEngine;

public class AnimatedUVs : MonoBehaviour{

	public int materialIndex = 0; //If more than one material, use this index.
	public Vector2 uvAnimationRate = new Vector2(0.0f, 0.2f);
	public string textureName = "_MainTex";

	Vector2 uvOffset = Vector2.zero;

	void LateUpdate() {
		// The offset keeps growing while hidden, so scrolling resumes at its running position.
		uvOffset += (uvAnimationRate * Time.deltaTime);
		if(renderer.enabled){
			renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
	}
	
}//end AnimatedUVs

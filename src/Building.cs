using UnityEngine;

/// <summary>
/// Swaps each building to the transparent material while the player's xray is on and back to the
/// material captured in Start when it is off.
/// </summary>
public class Building : MonoBehaviour {

	public GameControll gameControl;
	public Material transparentMaterial;
	
	private Material defaultMat;
	
	void Start(){
		defaultMat = renderer.material;	
	}

	public void FixedUpdate() {
	
		// The inequality checks keep the material from being reassigned every physics step.
		if(gameControl.player.xray && renderer.material != transparentMaterial) {
			renderer.material = transparentMaterial;
		}
			
		else if(!gameControl.player.xray && renderer.material != defaultMat) {
			renderer.material = defaultMat;
		}
	}

}

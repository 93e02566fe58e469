using UnityEngine;

public class BakeTexturesAtRuntime : MonoBehaviour {
	public GameObject target;
	
	private float elapsedTime;
	
	void OnGUI(){
		GUILayout.Label("Time to bake textures: " + elapsedTime);
		if( GUILayout.Button("Combine textures & build combined mesh") ){
			MB3_MeshBaker mom = target.GetComponent<MB3_MeshBaker>();
			MB3_TextureBaker mat = target.GetComponent<MB3_TextureBaker>();
			// Each click makes a fresh results asset and material.
			mat.textureBakeResults = ScriptableObject.CreateInstance <MB2_TextureBakeResults>();
			mat.resultMaterial = new Material( Shader.Find("Diffuse"));
			float time = Time.realtimeSinceStartup;
			mat.CreateAtlases();
			// Measures only atlas creation, in real time.
			elapsedTime = Time.realtimeSinceStartup - time;
			mom.ClearMesh();
			// The atlas results go to the mesh baker before objects are added and applied.
			mom.textureBakeResults = mat.textureBakeResults;
			mom.AddDeleteGameObjects (mat.GetObjectsToCombine().ToArray(), null, true);
			mom.Apply();
		}
	}
}

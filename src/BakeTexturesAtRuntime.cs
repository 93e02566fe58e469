/*
 * Bakes texture atlases on the target at the press of a button, then rebuilds its combined mesh
 * from the same objects, and shows how long atlas creation took.
 */
using UnityEngine;

public class BakeTexturesAtRuntime : MonoBehaviour {
	public GameObject target;
	
	private float elapsedTime;
	
	void OnGUI(){
		GUILayout.Label("Time to bake textures: " + elapsedTime);
		if( GUILayout.Button("Combine textures & build combined mesh") ){
			MB3_MeshBaker meshBaker = target.GetComponent<MB3_MeshBaker>();
			MB3_TextureBaker textureBaker = target.GetComponent<MB3_TextureBaker>();
			textureBaker.textureBakeResults = ScriptableObject.CreateInstance <MB2_TextureBakeResults>();
			textureBaker.resultMaterial = new Material( Shader.Find("Diffuse"));
			float time = Time.realtimeSinceStartup;
			textureBaker.CreateAtlases();
			elapsedTime = Time.realtimeSinceStartup - time;
			meshBaker.ClearMesh();
			// Hands the fresh bake results to the mesh baker; this has to come after CreateAtlases
			// has filled them.
			meshBaker.textureBakeResults = textureBaker.textureBakeResults;
			meshBaker.AddDeleteGameObjects (textureBaker.GetObjectsToCombine().ToArray(), null, true);
			meshBaker.Apply();
		}
	}
}

// Stand-in for Mesh Baker (MB3_MeshBaker, MB3_TextureBaker, MB2_TextureBakeResults): no atlas or
// mesh is built. The texture baker keeps the objects to combine; after Apply the mesh baker's
// combined objects have their own renderers off.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MB2_TextureBakeResults : ScriptableObject { }

public class MB3_TextureBaker : MonoBehaviour
{
    public List<GameObject> objsToMesh = new List<GameObject>();
    public MB2_TextureBakeResults textureBakeResults;
    public Material resultMaterial;

    public List<GameObject> GetObjectsToCombine() => objsToMesh;

    /// <summary>No atlas is made: nothing is drawn here.</summary>
    public void CreateAtlases() { }
}

public class MB3_MeshBaker : MonoBehaviour
{
    public MB2_TextureBakeResults textureBakeResults;
    readonly List<GameObject> combinedObjects = new List<GameObject>();

    public void ClearMesh() => combinedObjects.Clear();

    public void AddDeleteGameObjects(GameObject[] gos, GameObject[] deleteGOs, bool disableRendererInSource)
    {
        if (deleteGOs != null) combinedObjects.RemoveAll(deleteGOs.Contains);
        combinedObjects.AddRange(gos.Where(g => !combinedObjects.Contains(g)));
        hideSources = disableRendererInSource;
    }

    bool hideSources;

    /// <summary>The combined objects' own renderers go off, their mesh being drawn by the baker.</summary>
    public void Apply()
    {
        if (!hideSources) return;
        foreach (GameObject g in combinedObjects)
            if (g && g.renderer != null) g.renderer.enabled = false;
    }
}

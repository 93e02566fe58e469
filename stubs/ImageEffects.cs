// Stand-in for the Standard Assets helper ImageEffects that the twirl and vortex effects call:
// it passes the angle, centre and radius to the material and blits.
using UnityEngine;

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_Center", center);
        material.SetVector("_Radius", radius);
        Graphics.Blit(source, destination, material);
    }
}

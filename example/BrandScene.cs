// Builds the brand screen (build index 0): a camera and the brand clip holding PangolinBrandScreenScript, which opens the Lobby at clip frame 162.
using GAF.Core;
using UnityEngine;

public static class BrandScene
{
    public static void Build()
    {
        Play.MainCamera("Main Camera", null, 0, 5);

        GameObject brand = Play.Obj("PangolinBrandScreen", null, 0, 0, 0);
        Play.Clip<GAFBakedMovieClip>(brand, "Once", "brand", 170);
        brand.AddComponent<PangolinBrandScreenScript>();
    }
}

// Builds the deep-linking promo scene ("DeepLinking", build index 3) as the Unity scene holds it: a camera, the full-version page with its Eng_Ad/Heb_Ad banners and the close button.
using GAF.Core;
using UnityEngine;

public static class DeepLinkingScene
{
    public static void Build()
    {
        Play.MainCamera("Main Camera", null, 0, 5).AddComponent<TouchBehavior>();

        // Start picks the sprite (0 English and the rest, 1 Hebrew) and shows that language's banner.
        GameObject page = Play.Touchable("DeepLinkingPromoPage", null, 0, 0, 9, 7);
        page.transform.position = new Vector3(0, 0, 2);
        page.AddComponent<SpriteRenderer>();
        foreach (string language in new[] { "Eng", "Heb" })
            Play.Clip<GAFMovieClip>(Play.Obj(language + "_Ad", page.transform, 0, -2.5f, 0), "Loop", "normal", 30);
        page.AddComponent<DeepLinkingPromoPage>().fullVerPromoPages = new[] { Play.Named("DeepLinkingPromo_Eng"), Play.Named("DeepLinkingPromo_Heb") };

        // Its Start puts it at the page's top right corner (z 1), in front of the page.
        Play.Touchable("DeepLinkingCloseButton", null, 0, 0, 0.8f, 0.8f).AddComponent<DeepLinkingCloseButton>();
    }
}

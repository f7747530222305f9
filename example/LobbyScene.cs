// Builds the "Lobby" scene (build index 1) as the Unity scene holds it: only the objects, names, tags, layers, components and inspector references the lobby scripts look up.
using GAF.Core;
using UnityEngine;

public static class LobbyScene
{
    /// <summary>
    /// The lobby sits at the holder's origin, with the more-apps promo page at x -20 and the
    /// parents zone at x 20. The Lobby and LobbyHolder components are added last, once every object
    /// they are handed exists.
    /// </summary>
    public static void Build()
    {
        // Kept across scenes (LobbyHolder.Start), so the camera and every page hang under it.
        GameObject holderObj = Play.Obj("LobbyHolder", null, 0, 0, 0);
        // Every later object hangs from this transform, directly or through a page, so Play.Obj's
        // local positions are relative to the holder.
        Transform holder = holderObj.transform;

        // The camera sits at local (0, 0, -10) with orthographic size 5; Lobby, not this builder,
        // moves it between pages.
        GameObject cam = Play.MainCamera("Lobby Camera", holder, 0, 5);
        cam.AddComponent<TouchBehavior>();
        // Follows the camera, so it covers whichever page (lobby, promo at x -20, parents at x 20) is shown.
        GameObject blackBgForPromo = Play.SpriteObject("BlackBgForPromo", cam.transform, 0, 0, 1);

        // The three boxes hang from the Lobby object itself, unlike the other lobby buttons, which
        // sit directly under the holder.
        GameObject lobbyObj = Play.Obj("Lobby", holder, 0, 0, 0);
        GameObject[] boxes = new GameObject[3];
        for (int i = 0; i < boxes.Length; i++)
        {
            string box = "box" + (i + 1);
            // The boxes are spaced 4.5 apart in x, with the middle one raised: Box1 at (-4.5,
            // -2.5), Box2 at (0, 2.2), Box3 at (4.5, -2.5), each with a 2 by 2 collider.
            boxes[i] = Play.Touchable("Box" + (i + 1), lobbyObj.transform, -4.5f + 4.5f * i, i == 1 ? 2.2f : -2.5f, 2, 2);
            // The sequences take the lowercase prefix, such as "box2 open in". GAFBoxLogic reads
            // them by index, so the five stay in this order: closed in, closed loop, open in, open
            // loop, empty.
            Play.Clip<GAFBakedMovieClip>(boxes[i], "Once", box + " closed in", 20, box + " closed loop", 30, box + " open in", 20, box + " open loop", 30, "empty", 1);
            boxes[i].AddComponent<GAFBoxLogic>();
        }

        // This object is handed to both LobbyButton and LobbyHolder.
        GameObject blackBg = Play.SpriteObject("BlackBg", holder, 0, 0, -2);
        GameObject playButton = Play.Obj("PlayButton", holder, 0, -0.5f, 0);
        // It is built by hand instead of through Play.Touchable so it can take a circle collider
        // of radius 1.2 instead of a box. The Touchables layer is still set so that Play.Look
        // lists it.
        playButton.layer = Play.Touchables;
        playButton.AddComponent<CircleCollider2D>().radius = 1.2f;
        Play.Clip<GAFBakedMovieClip>(playButton, "Loop", "play", 30);
        playButton.AddComponent<LobbyButton>().blackBg = blackBg;

        GameObject parentsIcon = Play.Touchable("parents_zone_sort_8", holder, -2.4f, 4.1f, 1, 1);
        parentsIcon.tag = "ParentsIcon";
        parentsIcon.AddComponent<SpriteRenderer>();
        parentsIcon.AddComponent<ParentalPopUpButton>();

        // Two handles at the same spot: the GAF one (LobbyHolder destroys it while GameManager.moreApps is false;
        // PromoButton reads its clip) and the PNG one that stays and opens the promo page.
        GameObject moreApps = Play.Touchable("more_apps_GAF_sort_9", holder, 6.4f, 3.7f, 1, 1);
        // Both more-apps handles share this tag and the position (6.4, 3.7).
        moreApps.tag = "MoreApps";
        Play.Clip<GAFMovieClip>(moreApps, "Once", "normal", 30);
        GameObject pngHandle = Play.Touchable("PNGMoreAppsHandle", holder, 6.4f, 3.7f, 1, 1);
        pngHandle.tag = "MoreApps";
        pngHandle.AddComponent<SpriteRenderer>();
        pngHandle.AddComponent<PNGMoreAppsHandleButton>();

        // The static brand picture at z -1 is handed only to LobbyHolder.
        GameObject brandImage = Play.SpriteObject("PangolinBrandStatic", holder, 0, 0, -1);

        // The more apps page, left of the lobby.
        GameObject promoPage = Play.Obj("PromoPage", holder, -20, 0, 0);
        GameObject banner = Play.Touchable("BannerSeaPuzzleHolder", promoPage.transform, 0, 0.5f, 8, 4);
        // This pushes the banner to world z 1. For example, the page at x -20 and local (0, 0.5)
        // give (-20, 0.5, 1).
        banner.transform.position += new Vector3(0, 0, 1);
        // The banner's list has eight languages in its own order, without Hebrew. The index is
        // what BannerSeaPuzzleHolder uses, so this order must not be mixed with the settings order
        // below.
        banner.AddComponent<BannerSeaPuzzleHolder>().textSpriteArr = Labels("Banner_SeaPuzzle_Text", "English German French Spanish Italian Russian Portuguese Dutch");
        Play.SpriteObject("Banner_SeaPuzzle_Text", banner.transform, 0, 1.5f, 0);
        Play.SpriteObject("Banner_SeaPuzzle_Logo", banner.transform, -3, 0, 0);
        Play.SpriteObject("Banner_SeaPuzzle_Download", banner.transform, 2, -1, 0);
        GameObject bannerClose = Play.Touchable("Banner_SeaPuzzle_Close", banner.transform, 4, 2, 0.8f, 0.8f);
        // The close button pulls back to world z 0, one unit nearer the camera than the banner, at
        // (-16, 2.5, 0).
        bannerClose.transform.position += new Vector3(0, 0, -1);
        bannerClose.AddComponent<BannerCloseButton>();
        Play.Touchable("PromoPageButton", promoPage.transform, 0, -3.5f, 8, 1.5f).AddComponent<PromoPageButton>();
        // This sits at the same local spot as the lobby's more-apps handles but on the promo page,
        // so in world space it is at (-13.6, 3.7).
        GameObject promoButton = Play.Touchable("PromoButton", promoPage.transform, 6.4f, 3.7f, 1, 1);
        promoButton.AddComponent<SpriteRenderer>();
        promoButton.AddComponent<PromoButton>();

        // The parents zone, right of the lobby: header buttons, settings panel, and the scroll area behind them.
        GameObject zone = Play.Obj("ParentsZoneHolder", holder, 20, 0, 0);
        GameObject header = Play.Obj("ParentsHeader", zone.transform, 0, 4, 0);
        // The array order is Settings, Facebook, Close, matching the scripts added below and the
        // order ParentsHeader receives them in.
        GameObject[] headerButtons = {
            Play.Touchable("ParentsHeader_Settings", header.transform, 3.9f, 0, 0.8f, 0.8f),
            Play.Touchable("ParentsHeader_Facebook", header.transform, 3.1f, 0, 0.8f, 0.8f),
            Play.Touchable("ParentsHeader_Close", header.transform, 5.8f, 0, 0.8f, 0.8f) };
        headerButtons[0].AddComponent<ParentsHeaderSettingsButton>();
        headerButtons[1].AddComponent<ParentsHeaderFacebookButton>();
        headerButtons[2].AddComponent<ParentsHeaderCloseButton>();
        header.AddComponent<ParentsHeader>().buttonsArr = headerButtons;

        GameObject settingsHolder = Play.Obj("SettingsHolder", zone.transform, 0, 3, 0);
        GameObject settings = Play.Obj("SettingsHeader", settingsHolder.transform, 0, 0, 0);
        Play.SpriteObject("SettingsHeader_Music", settings.transform, -2, 0, 0);
        Play.SpriteObject("SettingsHeader_SoundEffects", settings.transform, -2, -1, 0);
        Play.SpriteObject("SettingsHeader_Restore", settings.transform, -2, -2, 0);
        // The switches share a column at x 0 and line up with the label sprites at x -2: music at
        // y 0, effects at y -1, restore at y -2.
        GameObject music = SoundSwitch("MusicButton", settings.transform, 0, true);
        GameObject effects = SoundSwitch("SoundEffectsButton", settings.transform, -1, false);
        GameObject restore = Play.SpriteObject("RestorePurchaseButton", settings.transform, 0, -2, 0);
        Play.SpriteObject("restoreMask", restore.transform, 0, 0, 0);
        // The restore row's tappable part is this child collider, not the sprite, and it is what
        // SettingsHeader gets as its third button.
        GameObject restoreCollider = Play.Touchable("RestoreCollider", restore.transform, 0, 0, 1.5f, 0.8f);
        restoreCollider.AddComponent<RestoreCollider>();
        // RestorePurchaseButton gets its own nine-language order, different from the
        // SettingsHeader order below.
        restore.AddComponent<RestorePurchaseButton>().settingSprites = Labels("RestorePurchaseButton", "Dutch Russian English Spanish French Hebrew Italian Portuguese German");
        SettingsHeader settingsHeader = settings.AddComponent<SettingsHeader>();
        settingsHeader.buttonsArr = new[] { music, effects, restoreCollider };
        const string order = "English German French Spanish Italian Russian Portuguese Dutch Hebrew";
        settingsHeader.musicSprites = Labels("SettingsHeader_Music", order);
        settingsHeader.soundEffectsSprites = Labels("SettingsHeader_SoundEffects", order);
        settingsHeader.restoreSprites = Labels("SettingsHeader_Restore", order);

        // This 13.4 by 20 box covers the zone behind the buttons. At world z 5 it is farther from
        // the camera at z -10 than the header and settings buttons at z 0.
        GameObject zoneArea = Play.Touchable("ParentsZoneCollider", zone.transform, 0, -4.6f, 13.4f, 20);
        zoneArea.transform.position += new Vector3(0, 0, 5);
        zoneArea.AddComponent<ParentsZoneCollider>();

        Lobby lobby = lobbyObj.AddComponent<Lobby>();
        lobby.boxArr = boxes;
        lobby.playButton = playButton;
        lobby.blackBgForPromo = blackBgForPromo;
        lobby.bannerSeaPuzzleHolder = banner;
        lobby.parentalZoneArea = zoneArea;

        LobbyHolder lobbyHolder = holderObj.AddComponent<LobbyHolder>();
        lobbyHolder.blackBg = blackBg;
        lobbyHolder.pangolinBrandStaticImage = brandImage;
    }

    // Blank label sprites named per language, in the index order the script expects ("RestorePurchaseButton_German").
    static Sprite[] Labels(string prefix, string languages)
    {
        return System.Array.ConvertAll(languages.Split(' '), language =>
            Play.Named(prefix + "_" + language));
    }

    /// <summary>
    /// This builds one on/off switch at x 0 under the settings header. The four sequences, on (1
    /// frame), go to off (10), off (1) and go to on (10), keep the index order LobbySoundButton
    /// expects, and isMusic tells the two switches apart.
    /// </summary>
    static GameObject SoundSwitch(string name, Transform parent, float y, bool isMusic)
    {
        GameObject button = Play.Touchable(name, parent, 0, y, 0.8f, 0.8f);
        Play.Clip<GAFBakedMovieClip>(button, "Once", "on", 1, "go to off", 10, "off", 1, "go to on", 10);
        button.AddComponent<LobbySoundButton>().isMusic = isMusic;
        return button;
    }
}

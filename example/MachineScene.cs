// Builds the machine scene ("Machine", build index 2) as the Unity scene holds it: only the objects, names, tags, layers, components and inspector references the machine's scripts look up.
using System.Collections.Generic;
using GAF.Core;
using UnityEngine;
using UnityEngine.UI;

public static class MachineScene
{
    const int Touchables = 8;

    // World layout (1024x768; camera size 3.88 at y 0.14, 3.5 at y 1.13 around a locked creature): animals at
    // x 3.6, objects at x -4.1, the machine between them with its back door at (-1.1, -0.2), where the items go
    // in and the creature comes out. Tapped boxes do not overlap, and the banners stay in view at both zooms.
    public static void Build()
    {
        // Kept across scenes (MachineHolder.Start); DeactivateTheMachine hides its children.
        GameObject holderObj = Play.Obj("MachineHolder", null, 0, 0, 0);
        Transform holder = holderObj.transform;

        GameObject cam = Play.MainCamera("Machine Camera", holder, -0.4f, 4.656f);
        cam.AddComponent<TouchBehavior>();
        cam.AddComponent<CameraController>();

        GameObject normalTerrain = Play.Obj("NormalTerrain", holder, 0, -2.6f, 10);
        GameObject altTerrain = Play.Obj("AltTerrainHolder", holder, 0, 0, 9);
        altTerrain.AddComponent<SpriteRenderer>();
        altTerrain.AddComponent<AltTerrainHolder>().terrainSprites = new[] {
            Play.Named("TerrainNight"), Play.Named("TerrainIcecream"), Play.Named("TerrainBlue"), Play.Named("TerrainSpace") };
        GameObject blackBg = Play.Obj("BlackBg", holder, 0, 0, -5);
        blackBg.transform.localScale = new Vector3(14, 12, 1);
        blackBg.AddComponent<SpriteRenderer>().color = Color.black;

        // UI: MachineHolder.Awake places the home button (layer UI, tag HomeButton) one level under it.
        GameObject canvas = Play.Obj("MachineCanvas", holder, 0, 0, 0);
        canvas.AddComponent<Canvas>();
        GameObject home = Play.Obj("HomeButton", canvas.transform, 0, 0, 0);
        home.layer = 5;
        home.tag = "HomeButton";
        home.AddComponent<Image>();
        Button homeButton = home.AddComponent<Button>();

        // Items start before ItemSets and Machine read them (and MachineActiveItem.Start clears the
        // shared machine reference that Machine.Start then sets).
        ItemSet(holder, "RightItemSet1", 3.6f, 10, true, "Sheep", "Snail", "Rabbit", "Elephant");
        ItemSet(holder, "RightItemSet2", 3.6f, 10, true, "Bee", "Butterfly", "Octopus", "Whale");
        ItemSet(holder, "LeftItemSet1", -4.1f, 11, false, "Bulb", "Guitar", "Watermelon", "Umbrella");
        ItemSet(holder, "LeftItemSet2", -4.1f, 11, false, "Accordion", "Rocket", "Icecream", "Rainbow");

        // The machine's parts are made (and so started) before the machine, then put under it.
        var parts = new List<Transform>();
        GameObject part(string name, float x, float y, float z)
        {
            GameObject go = Play.Obj(name, holder, x, y, z);
            parts.Add(go.transform);
            return go;
        }
        GameObject backDoor = part("BackDoor", -1.1f, -0.2f, 2);
        GameObject leftDoor = part("LeftDoor", -1.7f, -0.2f, 1.5f);
        GameObject rightDoor = part("RightDoor", -0.5f, -0.2f, 1.5f);
        GameObject lowerBody = part("LowerBody", -1.1f, -1.6f, 1);
        lowerBody.AddComponent<BoxCollider2D>().size = new Vector2(3.8f, 0.5f);
        GameObject doorCollider = part("DoorCollider", -1.1f, -0.2f, 1);
        Touch<DoorButton>(doorCollider, 2.4f, 2);
        GameObject theLock = part("TheLock", -1.1f, -3.3f, 1);
        Clip(theLock, "normal", "blink");

        GameObject mix = part("MixButton", -1.1f, -2.6f, -0.5f);
        Clip(mix, "in", "blink", "light", "normal", "out");
        Touch<MixButton>(mix, 1.2f, 0.8f);

        GameObject gear = part("Gear", 0.8f, 3.2f, 0);
        GearButton gearButton = Touch<GearButton>(gear, 1, 1);
        gearButton.outterGear = Play.Obj("OuterGear", gear.transform, 0, 0, 0);
        gearButton.gearShadowSmall = Play.Obj("GearShadowSmall", gear.transform, -0.3f, -0.2f, 0.1f);
        gearButton.gearShadowBig = Play.Obj("GearShadowBig", gear.transform, 0.3f, -0.2f, 0.1f);
        gearButton.gearParticleSystem = Play.Obj("GearParticles", gear.transform, 0, 0, -0.1f);
        gearButton.gearParticleSystem.AddComponent<ParticleSystem>();
        gearButton.gearParticleSystem.AddComponent<ParticleSystemRenderer>();

        // GAFButton: sequence 1 is "start", and a held button restarts from 3 ("end"), where both clips rest.
        GameObject drill = part("Drill", -2.6f, 3.2f, 0);
        GameObject zigzag = part("Zigzag", -1.1f, 3.3f, 0);
        drill.tag = "drill";
        zigzag.tag = "zigzag";
        foreach (GameObject go in new[] { drill, zigzag })
        {
            Clip(go, "normal", "start", "loop", "end").setSequence("end", false);
            Touch<GAFButton>(go, 0.8f, 0.8f);
        }

        GameObject slotHandle = part("SlotHandle", 1.5f, 0.3f, 0);
        Clip(slotHandle, "empty", "go in", "play", "go out");
        Touch<SlotHandleButton>(slotHandle, 0.6f, 1.6f);

        // Indices 0, 3, 7 end resting on "set2", and 5, 6, 8 on "set1" (SwitchSetHandleButton.Update).
        GameObject handle = part("ChangeSetsHandle", 3.67f, -3.1f, 0);
        handle.tag = "ChangeSetPos";
        Clip(handle, "enter set 2", "set2", "set1", "change to set 2 left", "out set 2", "change to set 1 left",
            "change to set 1 right", "change to set 2 right", "enter set 1", "out set 1", "change to set 1", "change to set 2");
        Touch<SwitchSetHandleButton>(handle, 1, 0.8f);

        // Banners start before Machine.Start hides them: their Start picks the language's clip.
        GameObject fullVersionAd = part("FullVersionAd", 1.9f, -2, -1);
        foreach (string language in new[] { "Heb", "Eng", "Ger", "Du", "Fr", "Sp", "Pr", "Ru", "It" })
            Clip(Play.Obj(language + "_Ad", fullVersionAd.transform, 0, 0, 0), "normal", "click");
        Touch<FullVersionButton>(fullVersionAd, 2.2f, 0.8f);
        GameObject facebookAd = part("FacebookAd", -2.9f, -2, -1);
        foreach (string language in new[] { "Eng", "Heb" })
            Clip(Play.Obj(language + "_Ad", facebookAd.transform, 0, 0, 0), "normal", "click");
        Touch<FacebookButton>(facebookAd, 2.2f, 0.8f);
        // The two X buttons share a place: each shows only with its own locked creature.
        GameObject fullVersionX = part("FullVersionAdXButton", 1, 1.8f, -1);
        fullVersionX.AddComponent<SpriteRenderer>();
        Touch<FullVersionXButton>(fullVersionX, 0.6f, 0.6f);
        GameObject facebookX = part("FacebookAdXButton", 1, 1.8f, -1);
        facebookX.AddComponent<SpriteRenderer>();
        Touch<FacebookXButton>(facebookX, 0.6f, 0.6f);

        GameObject machineObj = Play.Obj("Machine", holder, 0, 0, 0);
        foreach (Transform t in parts)
            t.SetParent(machineObj.transform, true);
        machineObj.AddComponent<ItemSets>();
        Machine machine = machineObj.AddComponent<Machine>();
        machine.changeSetsHandle = handle;
        machine.backDoor = backDoor;
        machine.zigzag = zigzag;
        machine.drill = drill;
        machine.leftDoor = leftDoor;
        machine.rightDoor = rightDoor;
        machine.mixButton = mix;
        machine.lowerBody = lowerBody;
        machine.slotHandle = slotHandle;
        machine.gear = gear;
        machine.fullVersionAd = fullVersionAd;
        machine.fullVersionAdXButton = fullVersionX;
        machine.facebookAd = facebookAd;
        machine.facebookAdXButton = facebookX;
        machine.theLock = theLock;
        machine.doorCollider = doorCollider;
        machine.blackBg = blackBg;
        machine.homeButton = home;
        machine.altTerrainHolder = altTerrain;
        machine.normalTerrain = normalTerrain;
        homeButton.onClick.AddListener(machine.UserPushedHomeButton);

        holderObj.AddComponent<MachineHolder>().blackBg = blackBg;
    }

    // One column of a set: per item a MachineObjects holder named after it (SetLockedItems matches the
    // name) with the active item and the "<item>Shadow", "<item>Lock" and "<item>Facebook" objects it finds.
    static void ItemSet(Transform holder, string name, float x, int layer, bool isAnimal, params string[] items)
    {
        GameObject set = Play.Obj(name, holder, x, 0, 0);
        set.tag = "ScaledItemSets";
        set.layer = layer;
        for (int i = 0; i < items.Length; i++)
        {
            GameObject slot = Play.Obj(items[i] + "Item", set.transform, 0, 3 - 1.2f * i, 0);
            GameObject item = Play.Obj(items[i], slot.transform, 0, 0, 0);
            Clip(item, "normal", "blur");
            Touch<MachineActiveItem>(item, 1.1f, 1.1f);
            Play.Obj(items[i] + "Shadow", slot.transform, 0, -0.5f, 0.1f);
            Clip(Play.Obj(items[i] + "Lock", slot.transform, 0, 0, -0.1f), "normal", "blink");
            Clip(Play.Obj(items[i] + "Facebook", slot.transform, 0, 0, -0.1f), "normal", "blink");
            slot.AddComponent<MachineObjects>().isAnimal = isAnimal;
        }
    }

    // A tapped object: a box on the Touchables layer, which TouchBehavior's raycast finds, and its script.
    static T Touch<T>(GameObject go, float width, float height) where T : Component
    {
        go.layer = Touchables;
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return go.AddComponent<T>();
    }

    // A GAF clip with these sequences (20 frames each), in the order the scripts' sequence indices expect.
    static GAFBakedMovieClip Clip(GameObject go, params string[] sequences)
    {
        GAFBakedMovieClip clip = go.AddComponent<GAFBakedMovieClip>();
        foreach (string s in sequences)
            clip.sequences.Add(new GAFSequence { name = s, frames = 20 });
        return clip;
    }
}

using UnityEngine;

/// <summary>
/// Holds the alternative terrain sprites (TerrainNight, TerrainIcecream, ...) and shows one of
/// them on the SpriteRenderer of its own object, whose colour Machine fades.
/// </summary>
public class AltTerrainHolder : MonoBehaviour
{
    public Sprite[] terrainSprites;

    public void ChangeTerrainSprite(string name)
    {
        foreach (Sprite sprite in terrainSprites)
        {
            if (sprite.name == name)
            {
                GetComponent<SpriteRenderer>().sprite = sprite;
                return;
            }
        }
        Debug.LogError("AltTerrainHolder: no terrain sprite named " + name);
    }
}

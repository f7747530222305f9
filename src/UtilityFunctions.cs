using UnityEngine;

public static class UtilityFunctions
{
    /// <summary>
    /// Puts the active item at its starting local position plus the offset.
    /// </summary>
    public static void AddActiveItemLocalPos(GameObject activeItem, Vector3 startingLocalPos, float x, float y, float z)
    {
        activeItem.transform.localPosition = startingLocalPos + new Vector3(x, y, z);
    }

    /// <summary>
    /// Moves the object by the offset from where it is now, in world space.
    /// </summary>
    public static void AddGameObjectGlobalPos(GameObject obj, float x, float y, float z)
    {
        obj.transform.position = obj.transform.position + new Vector3(x, y, z);
    }
}

using UnityEngine;

/// <summary>
/// Small helpers of the start: the unpack marker's name and loading a prefab (the caller instantiates it).
/// </summary>
public static class sc
{
    /// <summary>
    /// The marker written once data.zip is fully unpacked; without it the next start unpacks again.
    /// </summary>
    public static string GetForceUnpack()
    {
        return "forceUnpack";
    }

    public static GameObject LoadPrefab(string name)
    {
        return Resources.Load<GameObject>(name);
    }
}

using UnityEngine;

/// <summary>
/// Makes sleighs from their prefabs, loaded by tag name.
/// </summary>
public class Ingame_santa : MonoBehaviour
{
    public GameObject GetSanta(Ingame_santa_obj.SantaTags tag)
    {
        GameObject prefab = Resources.Load("Prefabs/Santas/" + tag.ToString()) as GameObject;
        return Instantiate(prefab);
    }

    /// <summary>
    /// Makes the sleigh marked active in the settings.
    /// </summary>
    public GameObject GetActiveSanta()
    {
        foreach (Ingame_santa_obj santa in Ingame_settings.GetInst()._santas)
        {
            if (santa.active) return GetSanta(santa.name);
        }
        return null;
    }
}

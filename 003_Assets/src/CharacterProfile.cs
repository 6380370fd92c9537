using UnityEngine;

/// <summary>
/// The item keys the player has on: character skin, knife and crate.
/// </summary>
public class CharacterProfile
{
    public CharacterProfile(string character, string knife, string crate)
    {
        this.character = character;
        this.knife = knife;
        this.crate = crate;
    }

    public string character { get; private set; }
    public string knife { get; private set; }
    public string crate { get; private set; }

    /// <summary>
    /// Each root holds one child per item key; only the child named by this profile is shown.
    /// </summary>
    public void ShowOn(Transform characters, Transform knives, Transform crates)
    {
        Show(characters, character);
        Show(knives, knife);
        Show(crates, crate);
    }

    private static void Show(Transform skins, string key)
    {
        for (var i = 0; i < skins.childCount; i++)
        {
            var skin = skins.GetChild(i).gameObject;
            skin.SetActive(skin.name == key);
        }
    }
}

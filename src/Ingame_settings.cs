/*
 * Keeps the player's settings in one shared instance. LoadSettings reads them all from
 * PlayerPrefs, and SavePlayerSettings writes back one key at a time, storing the field that
 * matches a SettingsNames member under that member's name. Booleans are stored as 1 or 0, and the
 * sleigh list as a JSON array. Changing a field does not persist it until the matching setting is
 * saved. Before LoadSettings runs, a new instance holds only false, 0 and null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Player settings kept in PlayerPrefs, one key per setting; the sleigh list is kept as JSON.
/// </summary>
public class Ingame_settings
{
    /// <summary>
    /// Each member's ToString is its PlayerPrefs key, so renaming a member loses the value stored
    /// under the old name.
    /// </summary>
    public enum SettingsNames
    {
        firststart, sound_on, music_on, tutorial_complete, score_multiplier, score_gift_delivered,
        score_highscore, gift_total, Santa_json, user_uniqueid
    }

    private static Ingame_settings _inst;

    public bool property_firststart;
    public bool property_sound_on;
    public bool property_music_on;
    public bool property_toturial_complete;
    public int property_score_multiplier;
    public int property_score_gift_delivered;
    public int property_score_highscore;
    public int property_gift_total;
    public string property_user_uniqueid;
    public List<Ingame_santa_obj> _santas;

    /// <summary>
    /// Created on the first call and never replaced, so all callers share one set of fields.
    /// </summary>
    public static Ingame_settings GetInst()
    {
        if (_inst == null)
        {
            _inst = new Ingame_settings();
        }
        return _inst;
    }

    /// <summary>
    /// Reads every setting; a first start gets sound and music on, multiplier 1 and only the first
    /// sleigh, bought and active. The unique user id is made once and kept.
    /// </summary>
    public void LoadSettings()
    {
        property_firststart = PlayerPrefs.GetInt(SettingsNames.firststart.ToString(), 1) == 1;
        property_sound_on = PlayerPrefs.GetInt(SettingsNames.sound_on.ToString(), 1) == 1;
        property_music_on = PlayerPrefs.GetInt(SettingsNames.music_on.ToString(), 1) == 1;
        property_toturial_complete = PlayerPrefs.GetInt(SettingsNames.tutorial_complete.ToString(), 0) == 1;
        // These defaults apply only when a key is absent: firststart, sound and music read as
        // true, the tutorial as not done, and the multiplier as 1, which the HUD multiplies the
        // score by.
        property_score_multiplier = PlayerPrefs.GetInt(SettingsNames.score_multiplier.ToString(), 1);
        property_score_gift_delivered = PlayerPrefs.GetInt(SettingsNames.score_gift_delivered.ToString(), 0);
        property_score_highscore = PlayerPrefs.GetInt(SettingsNames.score_highscore.ToString(), 0);
        property_gift_total = PlayerPrefs.GetInt(SettingsNames.gift_total.ToString(), 0);
        property_user_uniqueid = PlayerPrefs.GetString(SettingsNames.user_uniqueid.ToString(), string.Empty);
        // An empty stored id counts as absent too. A new GUID in the 32-hex-digit N format is
        // saved at once, so later runs reuse it.
        if (string.IsNullOrEmpty(property_user_uniqueid))
        {
            property_user_uniqueid = Guid.NewGuid().ToString("N");
            SavePlayerSettings(SettingsNames.user_uniqueid);
        }

        _santas = new List<Ingame_santa_obj>();
        string json = PlayerPrefs.GetString(SettingsNames.Santa_json.ToString(), string.Empty);
        if (string.IsNullOrEmpty(json))
        {
            // With no stored JSON there is one entry per SantaTags member, in declaration order.
            // Nothing is saved here, so these defaults are rebuilt on every load until Santa_json
            // is saved.
            foreach (Ingame_santa_obj.SantaTags tag in Enum.GetValues(typeof(Ingame_santa_obj.SantaTags)))
            {
                bool first = tag == Ingame_santa_obj.SantaTags.Sleigh_santa_reigndeerx3_1;
                _santas.Add(new Ingame_santa_obj { name = tag, active = first, isBought = first });
            }
        }
        else
        {
            // Only sleighs that were stored come back, so a SantaTags member added later is
            // missing from the list. A stored name that is not a member makes Enum.Parse throw
            // after the other fields are set. A flag is set only when its text is exactly true.
            JSONNode list = JSON.Parse(json);
            for (int i = 0; i < list.Count; i++)
            {
                _santas.Add(new Ingame_santa_obj
                {
                    name = (Ingame_santa_obj.SantaTags)Enum.Parse(typeof(Ingame_santa_obj.SantaTags), list[i]["name"].Value),
                    active = list[i]["active"].Value == "true",
                    isBought = list[i]["isBought"].Value == "true"
                });
            }
        }
        Debug.Log("Ingame_settings.LoadSettings() -> user:" + property_user_uniqueid);
    }

    /// <summary>
    /// Writes the one named setting.
    /// </summary>
    public void SavePlayerSettings(SettingsNames Pname)
    {
        string key = Pname.ToString();
        switch (Pname)
        {
            case SettingsNames.firststart: PlayerPrefs.SetInt(key, property_firststart ? 1 : 0); break;
            case SettingsNames.sound_on: PlayerPrefs.SetInt(key, property_sound_on ? 1 : 0); break;
            case SettingsNames.music_on: PlayerPrefs.SetInt(key, property_music_on ? 1 : 0); break;
            case SettingsNames.tutorial_complete: PlayerPrefs.SetInt(key, property_toturial_complete ? 1 : 0); break;
            case SettingsNames.score_multiplier: PlayerPrefs.SetInt(key, property_score_multiplier); break;
            case SettingsNames.score_gift_delivered: PlayerPrefs.SetInt(key, property_score_gift_delivered); break;
            case SettingsNames.score_highscore: PlayerPrefs.SetInt(key, property_score_highscore); break;
            case SettingsNames.gift_total: PlayerPrefs.SetInt(key, property_gift_total); break;
            case SettingsNames.user_uniqueid: PlayerPrefs.SetString(key, property_user_uniqueid); break;
            case SettingsNames.Santa_json:
                // Built by hand; the names are enum names, so they need no escaping. A comma goes
                // before every entry after the first, which shows as the builder being longer than
                // the bracket. Example:
                // [{"name":"Sleigh_santa_reigndeerx3_1","active":true,"isBought":true},{...}].
                StringBuilder json = new StringBuilder("[");
                foreach (Ingame_santa_obj santa in _santas)
                {
                    if (json.Length > 1) json.Append(",");
                    json.Append("{\"name\":\"" + santa.name + "\",\"active\":" + (santa.active ? "true" : "false")
                        + ",\"isBought\":" + (santa.isBought ? "true" : "false") + "}");
                }
                PlayerPrefs.SetString(key, json.Append("]").ToString());
                break;
        }
    }
}

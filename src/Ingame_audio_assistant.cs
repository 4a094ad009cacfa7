/*
 * Plays all sound effects and the background music from one globally reachable component. Start
 * registers the instance, and it survives scene loads. Each public Play_ method ties one game
 * event to one serialized clip and passes it to PlaySound. PlaySound plays the clip as a one-shot
 * on the sfx source only while the sound setting is on. Music runs as a named coroutine that
 * repeats the current track and moves to the next one after ten plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ingame_audio_assistant : MonoBehaviour
{
    public AudioSource source_sfx;
    public AudioSource source_music;
    /// <summary>
    /// Assigned in Start, so GetInst returns null until the first instance's Start has run. A later
    /// instance replaces the stored one.
    /// </summary>
    static Ingame_audio_assistant _inst;

    private System.Random randi;
    //shared sounds -- sfx
    public AudioClip Button_1, Clown_Horn_Squeak_single, Eagle_3, Event_6, Event_13,
    Grinch_2, Grinch_Laughter_4, pickup_liquid_01, pickup_ring_05, putdown_gem_02,
    putdown_woodsmall_04, s_ef_ke_at_huripen, Santas_Ho_Ho_Ho_3, Sleigh_Slide_1,
    Sleigh_Slide_2, Snowball_Throw_1, Spell_00, UI_Synth_02, footstep_wood_medium_05,
    SpaceEngine_Start_00, Trap_00, Collect_Game_Material_1,
     El_1, pickup_chainlarge_04, Elf3, s_ef_ce_mine_s, s_ef_ce_yororo_s,
    s_ef_cm_dm_umbrella_def, s_ef_cm_dm_umbrella_open, Jingle_Bells_2, Santas_3, Santas_Death, Correct_Jewel_Sound, Event_2,
    Event_3, Elf4, Elf5, Elf6, Elf8, Elf10;

    //shares sound -- music
    public List<AudioClip> _music;
    private int _music_index = 0, song_played_times = 0;

    void Start()
    {
        _inst = this;
        randi = new System.Random();
        DontDestroyOnLoad(this);
    }
    public static Ingame_audio_assistant GetInst()
    {
        return _inst;
    }
    ///////////////////////////////////
    /// dynamic access for MISCELLANOUS ONLY
    /// PLEASE DO NOT ADD OTHER ITEM RELATED TO SPECIFIC INGAME GAMEOBJECT
    /// ACCESS SHOULD BE DIRECTLY THROUGH their Own script
    public void Play_ingame_usecookie_restart() { PlaySound(Jingle_Bells_2); }
    public void Play_ingame_shield_active_hit_eagle() { PlaySound(s_ef_cm_dm_umbrella_def); }
    public void Play_ingame_shield_active_hit_troll() { PlaySound(s_ef_ce_yororo_s); }
    public void Play_ingame_shield_active_hit_snowman() { PlaySound(s_ef_ce_mine_s); }
    public void Play_ingame_shield_active_hit_obstacles() { PlaySound(s_ef_cm_dm_umbrella_open); }
    public void Play_ingame_powerupPickup() { PlaySound(this.Button_1); }
    public void Play_menu_powerup_hownclick() { PlaySound(this.Clown_Horn_Squeak_single); }
    public void Play_ingame_hit_eagle() { PlaySound(this.Eagle_3); }
    public void Play_ingame_gameover_show() { PlaySound(Event_2); }

    public void Play_menu_main_reindeer_click_random()
    {
        // Next(1, 7) returns 1 to 6 inclusive, so the final else branch never runs.
        int _Random = randi.Next(1, 7);
        if (_Random == 1)  { PlaySound(Elf3); }
        else if (_Random == 2)  { PlaySound(Elf4); }
        else if (_Random == 3)  { PlaySound(Elf5); }
        else if (_Random == 4)  { PlaySound(Elf6); }
        else if (_Random == 5)  { PlaySound(Elf8); }
        else if (_Random == 6)  { PlaySound(Elf10); }
        else  { PlaySound(Elf6); }
    }
    public void Play_menu_main_gift_click() { PlaySound(Event_3); }
    public void Play_menu_powerup_upgrade() { PlaySound(this.Event_6); }

    public void Play_menu_me_buy_sleigh() { PlaySound(this.Event_6); }
    public void Play_ingame_hit_icetroll_blue() { PlaySound(this.Grinch_2); }
    public void Play_ingame_hit_icetroll_green() { PlaySound(this.Grinch_Laughter_4); }

    /// <summary>
    /// The second argument is passed to PlayOneShot as a volume scale for this clip alone.
    /// </summary>
    public void Play_ingame_hit_all_obstacle() { PlaySound(this.footstep_wood_medium_05, 10); }
    public void Play_menu_powerup_potion_click() { PlaySound(this.pickup_liquid_01); }
    public void Play_candycane_count_up() { PlaySound(this.pickup_ring_05); }
    public void Play_ingame_candycanePickup() { PlaySound(this.putdown_gem_02, 2); }
    public void Play_button_click() { PlaySound(this.putdown_woodsmall_04); }
    public void Play_menu_me_activate_sleigh() { PlaySound(Santas_3); }
    public void Play_ingame_die() { PlaySound(Santas_Death, 2); }
    public void Play_menu_main_santa_click() { PlaySound(this.Santas_Ho_Ho_Ho_3); }
    public void Play_ingame_santa_changeLane() { PlaySound(this.Sleigh_Slide_1); }
    public void Play_ingame_santa_flyUpDown() { PlaySound(this.Sleigh_Slide_2); }
    public void Play_ingame_hot_snowman() { PlaySound(this.Snowball_Throw_1); }
    public void Play_menu_powerup_magnet_click() { PlaySound(this.SpaceEngine_Start_00); }
    public void Play_menu_powerup_shield_click() { PlaySound(this.Spell_00); }
    public void Play_ingame_gameover_count_highscore() { PlaySound(this.UI_Synth_02); }
    public void Play_ingame_shieldActive_hit_obstacle() { PlaySound(this.Trap_00); }
    public void Play_ingame_MagnetActive_hit_Collectable() { PlaySound(this.Collect_Game_Material_1); }
    public void Play_ingame_throw_gift() { PlaySound(this.s_ef_ke_at_huripen); }
    public void Play_ingame_gift_hit_chimney() { PlaySound(Correct_Jewel_Sound); }
    public void Play_ingame_grinch_scare() { PlaySound(this.El_1); }
    

    private void PlaySound(AudioClip clip)
    {
        // The setting is read on every call, so toggling sound takes effect on the next effect
        // played. Music playback does not consult this flag.
        if (Ingame_settings.GetInst().property_sound_on)
        {
            source_sfx.PlayOneShot(clip);
        }

    }
    private void PlaySound(AudioClip clip, float volume)
    {
        if (Ingame_settings.GetInst().property_sound_on)
        {
            source_sfx.PlayOneShot(clip, volume);
        }
    }
    // music
    public void PlayMusic()
    {
        // The coroutine is started and stopped by its string name, so both strings must match the
        // method name StartMusicLooper.
        StartCoroutine("StartMusicLooper");
    }
    public void StopMuicLooper()
    {
        StopCoroutine("StartMusicLooper");
    }
    IEnumerator StartMusicLooper()
    {
        while (true)
        {
            // Each track plays ten times before the index moves on. With three tracks the order is
            // 0, 1, 2, then back to 0 once the index reaches _music.Count - 1. Stop cuts off the
            // last one-shot before the next track starts.
            if (song_played_times >= 10)
            {
                source_music.Stop();
                song_played_times = 0;
                if (_music_index >= _music.Count - 1)
                {
                    _music_index = 0;
                }
                else
                {
                    _music_index += 1;
                }
            }
            source_music.PlayOneShot(_music[_music_index]);
            song_played_times += 1;

            // The wait comes from a fixed table keyed by position in _music. Reordering the list
            // without updating GetAudioClipTimeBasedOnIndex changes how long each track gets.
            yield return new WaitForSeconds(GetAudioClipTimeBasedOnIndex(_music_index));


        }
    }
    /// <summary>
    /// Indexes 0, 1 and 2 map to 70, 21 and 59 seconds. Any other index returns 0.
    /// </summary>
    float GetAudioClipTimeBasedOnIndex(int index)
    {
        if (index == 0) { return 70;  }
        if (index == 1) { return 21; }
        if (index == 2) { return 59; }

        return 0;
    }
    /// <summary>
    /// A coroutine, so the caller must start it with StartCoroutine. It plays the gem clip twice,
    /// 0.18 s apart, and each play checks the sound setting on its own.
    /// </summary>
    public IEnumerator Play_ingame_candycanePickup_double()
    {
        PlaySound(putdown_gem_02);
        yield return new WaitForSeconds(0.18f);
        PlaySound(putdown_gem_02);
    }
}

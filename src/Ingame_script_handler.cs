/*
 * Copies the nine component references assigned on this scene object into matching static fields
 * during Awake, so any script can reach them through the class name without holding its own
 * reference. A static stays null until Awake runs, and also stays null when its field is left
 * unassigned.
 */
using Ingame;
using UnityEngine;

/// <summary>
/// Hands every script the scene's shared components through static references, set in Awake from
/// the fields the scene fills.
/// </summary>
public class Ingame_script_handler : MonoBehaviour
{
    public static Ingame_playerController _Ingame_playerController;
    public static ingame_HUD _Ingame_hud;
    public static Ingame_tutorial_hud _Ingame_tutorial_hud;
    public static Ingame_gameover _Ingame_gameover;
    public static Ingame_animations _Ingame_animations;
    public static Ingame_useCookie _Ingame_useCookie;
    public static Ingame_utility _Ingame_utility;
    public static Ingame_chunk_activate _Ingame_chunk_activate;
    public static Ingame_santa _Ingame_santa;

    public Ingame_playerController playerController;
    public ingame_HUD hud;
    public Ingame_tutorial_hud tutorial_hud;
    public Ingame_gameover gameover;
    public Ingame_animations animations;
    public Ingame_useCookie useCookie;
    public Ingame_utility utility;
    public Ingame_chunk_activate chunk_activate;
    public Ingame_santa santa;

    /// <summary>
    /// Unity runs every active object's Awake in a scene before any Start, so scripts that read
    /// these statics in Start find them set; reading them from another Awake depends on script
    /// order.
    /// </summary>
    void Awake()
    {
        _Ingame_playerController = playerController;
        _Ingame_hud = hud;
        _Ingame_tutorial_hud = tutorial_hud;
        _Ingame_gameover = gameover;
        _Ingame_animations = animations;
        _Ingame_useCookie = useCookie;
        _Ingame_utility = utility;
        _Ingame_chunk_activate = chunk_activate;
        _Ingame_santa = santa;
    }
}

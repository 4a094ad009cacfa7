using UnityEngine;

/// <summary>
/// Switches between the menu side and the run side of the scene.
/// </summary>
public class Ingame_master : MonoBehaviour
{
    public GameObject _menu;
    public GameObject _ingame;

    /// <summary>
    /// The scene starts with both sides on; the run side is cleared and put away as Home does.
    /// </summary>
    void Start()
    {
        Ingame_script_handler._Ingame_hud.ResetValues();
        Ingame_chunk_manager._inst.Reset(false);
        Activate_menu();
    }

    public void Activate_menu()
    {
        Debug.Log("Ingame_master.Activate_menu()");
        Ingame_audio_assistant.GetInst().StopMuicLooper();
        _ingame.SetActive(false);
        _menu.SetActive(true);
        GameObject.FindGameObjectWithTag("Scripts").GetComponent<Mainmenu_handler>().Activate(Mainmenu_handler.Menus.main);
    }

    /// <summary>
    /// Enabling the run side starts a new run.
    /// </summary>
    public void Activate_game()
    {
        Debug.Log("Ingame_master.Activate_game()");
        _menu.SetActive(false);
        _ingame.SetActive(true);
    }
}

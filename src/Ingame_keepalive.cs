using UnityEngine;

/// <summary>
/// Keeps its game object alive across scene loads.
/// </summary>
public class Ingame_keepalive : MonoBehaviour
{
    // Use this for initialization
    private void Start () {
        // dont destroy my instance
        DontDestroyOnLoad(this);   
	}
}

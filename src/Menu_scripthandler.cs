using UnityEngine;

/// <summary>
/// Adds no behaviour; both Unity callbacks are empty.
/// </summary>
public class Menu_scripthandler : MonoBehaviour {

    // Use this for initialization
    void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}

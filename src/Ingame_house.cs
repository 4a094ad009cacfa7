using UnityEngine;

/// <summary>
/// Scene component with no behaviour of its own.
/// </summary>
public class Ingame_house : MonoBehaviour
{
	// Use this for initialization
	#region Properties
	#endregion

	#region Methods

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	#endregion
}

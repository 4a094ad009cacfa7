/*
 * Reports the player entering this trigger to the chunk manager, passing the configured chunk_id
 * and this object's parent as the chunk.
 */
using UnityEngine;

public class Ingame_chunk_trigger : MonoBehaviour 
{	
	public enum chunk_id
	{
		chunk_tutorial_1,
		chunk_tutorial_2,
		chunk_tutorial_3,
		chunk_tutorial_4,
		chunk_normal
	}
	
	public chunk_id _chunk_id;
	
    void OnTriggerEnter(Collider other)
    {		
		// Only the collider named CharacterMesh_TriggerCollider counts.
		if(other.gameObject.name.Equals("CharacterMesh_TriggerCollider"))
		{
			Debug.Log("___OnTriggerEnter___" + gameObject.transform.parent.name);
			Ingame_chunk_manager._inst.Trigger_chunk(_chunk_id, gameObject.transform.parent.gameObject);
	    }
	}
}

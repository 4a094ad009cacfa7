/*
 * Builds the endless track from template chunks, placing each new clone 25 units further along z.
 * Templates are the direct children of this object and are drawn in shuffled order. Cloning can be
 * spread over frames by a coroutine; afterwards an empty root_items object is attached and passed
 * to ActivateChunk. Ingame_chunk_trigger calls Trigger_chunk when the player enters a chunk, which
 * retires the passed chunk after two seconds and adds the next one. A four-step tutorial sequence
 * runs first if the tutorial is not complete, and Reset tears everything down and can rebuild it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;

public class Ingame_chunk_manager : MonoBehaviour
{
	public static Ingame_chunk_manager _inst; 
	
	private System.Random _random;
	
	public GameObject StartChunk; 	
	public GameObject _currentChunk;
	
	/// <summary>
	/// Holds the template indices not yet handed out in the current cycle; GetRandomChunk draws
	/// from it and refills it when it is empty.
	/// </summary>
	public List<int> _allnumbers;
	
	private List<GameObject> chunks;
	
	/// <summary>
	/// Maps each object pushed aside by the shield to an inactive clone that keeps its earlier
	/// position and rotation, so Reset can put the object back.
	/// </summary>
	public Dictionary<GameObject, GameObject> _collection_movedByShield; 	
	
	public GameObject ChunkContainer;
	
	private Vector3 NextPosition;
	
	private int counter;
	
	private bool Tutorial_active;
	public List<GameObject> toturialChunks; 
	private List<GameObject> toturialRoots; 
	private int toturial_current = 0; 
	private int toturial_collisions = 0; 
		
	private List<Ingame_empty_prefabs> _Ingame_empty_prefabs;
	
	void Start ()
	{		
		_inst = this;
		
		_random = new System.Random();
		
		_allnumbers = new List<int>();
		
		_collection_movedByShield = new Dictionary<GameObject, GameObject>();
							
		// GetComponentInChildren<Transform> returns this object's own transform, and iterating a
		// Transform yields only its direct children, so each direct child becomes one template.
		chunks = new List<GameObject>();
		
		_Ingame_empty_prefabs = new List<Ingame_empty_prefabs>();
		
		// load al normal chunks
		
		foreach (Transform t in GetComponentInChildren<Transform>()) 
		{
			counter++;
		
			chunks.Add(t.gameObject);
			}
		
		for(int i = 0; i < chunks.Count; i++)
		{						
			_allnumbers.Add(i);
		}
		
		
		
		Tutorial_active = !Ingame_settings.GetInst().property_toturial_complete;
		
		if(Tutorial_active)
				{
			// With the tutorial, normal chunks start at z 100, after the tutorial chunks;
			// otherwise they start at the origin.
			NextPosition = new Vector3(0f, 0f, 100f);
			Start_tutorial();	
		}
		else
		{
			NextPosition = new Vector3(0f, 0f, 0f);
			Start_normal();
		}
	}
	
	public void OnEnable()
	{
		if(Ingame_script_handler._Ingame_chunk_activate == null)
		{
			// will be called by the script handler in its start method 
		}
		else
		{
			Start();
		}
	}
	
	private void Start_tutorial()
	{
		Tutorial_active = Ingame_settings.GetInst().property_toturial_complete;
		
		toturialRoots = new List<GameObject>();
		
		toturial_current = 0;
		toturial_collisions = 0;
		
		// The first two tutorial chunks are spawned up front, so the next one to spawn is index 2.
		SpawnItemsTutorial(toturialChunks[0]); 
		SpawnItemsTutorial(toturialChunks[1]);
				
		toturial_current = 2;
	}
	
	
	
	private void Start_normal()
	{
		CloneChunk(null, StartChunk, false); 
		CloneChunk(null, GetRandomChunk(), false);		
	}
	


	public void SpawnItemsTutorial(GameObject go)
	{
		// activate tutorial chunk 
		go.SetActive(true);
		
		_Ingame_empty_prefabs.AddRange(go.GetComponentsInChildren<Ingame_empty_prefabs>());
		
		//  activate items on chunk 
		GameObject rootitems = new GameObject();		
		rootitems.name = "root_items";
		rootitems.transform.parent = go.transform;
				
		Ingame_script_handler._Ingame_chunk_activate.ActivateChunk(rootitems, go);
		
		toturialRoots.Add(rootitems);
	}
	
	public void Trigger_chunk(Ingame_chunk_trigger.chunk_id chunk_id, GameObject chunk)
	{
		if(chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_1 
			|| chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_2
			|| chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_3
			|| chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_4
			)
		{
			TriggerTutorial(chunk_id);
		}
		else if(chunk_id == Ingame_chunk_trigger.chunk_id.chunk_normal)
		{
			GameObject randmChunk = GetRandomChunk();
			
			CloneChunk(chunk , randmChunk, true); 
		}
	}
	
	private void TriggerTutorial(Ingame_chunk_trigger.chunk_id chunk_id)
	{	
		// toturial_collisions points at the chunk just left and toturial_current at the next one
		// to spawn. For example, the first trigger gives 1 and 3: it retires chunk 0 and its
		// root_items and spawns chunk 2. The second trigger retires chunk 1, spawns chunk 3 and
		// adds the first random chunk. toturialRoots lines up by index because it is filled in the
		// same order, and toturialChunks needs at least four entries.
		toturial_collisions = toturial_collisions + 1;		
		toturial_current = toturial_current + 1;
		
		if(chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_1)
		{		
			StartCoroutine(DeactivateWithDelay(toturialChunks[toturial_collisions-1], 2.0f));
			StartCoroutine(DestroyWithDelay(toturialRoots[toturial_collisions-1], 2.0f));			
			
			StartCoroutine(ActivateWithDelay(toturialChunks[toturial_current-1], 2.0f));
			SpawnItemsTutorial(toturialChunks[toturial_current-1]);						
		}
		else if(chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_2)
		{
			StartCoroutine(DeactivateWithDelay(toturialChunks[toturial_collisions-1], 2.0f));
			StartCoroutine(DestroyWithDelay(toturialRoots[toturial_collisions-1], 2.0f));			
			
			StartCoroutine(ActivateWithDelay(toturialChunks[toturial_current-1], 2.0f));
			SpawnItemsTutorial(toturialChunks[toturial_current-1]);
			
			// From here on normal chunks are appended; tutorial steps 3 and 4 each add one more.
			CloneChunk(null, GetRandomChunk(), true);		
		}
		else if(chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_3)
		{
			StartCoroutine(DeactivateWithDelay(toturialChunks[toturial_collisions-1], 2.0f));
			StartCoroutine(DestroyWithDelay(toturialRoots[toturial_collisions-1], 2.0f));			
			
			CloneChunk(null, GetRandomChunk(), true);		
		}
		else if(chunk_id == Ingame_chunk_trigger.chunk_id.chunk_tutorial_4)
		{
			StartCoroutine(DeactivateWithDelay(toturialChunks[toturial_collisions-1], 2.0f));
			StartCoroutine(DestroyWithDelay(toturialRoots[toturial_collisions-1], 2.0f));			
			
			CloneChunk(null, GetRandomChunk(), true);
		}
	}
	
	public GameObject GetRandomChunk()
	{
			
		// Shuffle-bag draw: a random remaining index is taken and removed, so each template comes
		// once per cycle. For example, with three templates, drawing 1 leaves [0, 2]; after the
		// third draw the bag refills to [0, 1, 2], so a template can repeat across the cycle
		// boundary. With no templates, the indexing throws.
		int index = _random.Next(0, _allnumbers.Count);
		
		int chunkIndex = _allnumbers[index];		
		
		Debug.Log("random_number:" + chunkIndex);
		
		_allnumbers.Remove(chunkIndex);
		
		GameObject chunk = chunks[chunkIndex];
			
		if(_allnumbers.Count == 0)
		{
			// all are given -> regenerate random index list 
			
			for(int i = 0; i < chunks.Count; i++)
			{						
				_allnumbers.Add(i);
			}		
		}
		
		return chunk;
	}
		
	
	public void CloneChunk(GameObject collidedChunk, GameObject chunk, bool addWithDelay)
	{				
		Debug.Log("___CloneChunk___" + chunk.name);
			
		counter = counter + 1;
		
		GameObject gameObjectNormalChunk = new GameObject();
		
		// new random position of the next gameobjectFloor
		gameObjectNormalChunk.transform.position = new Vector3(NextPosition.x,NextPosition.y, NextPosition.z);
		
		// Each clone takes the current spot and moves the next spot 25 units along z.
		NextPosition = new Vector3(NextPosition.x, NextPosition.y, NextPosition.z + 25.0f);
		
		
		gameObjectNormalChunk.name = chunk.name + "_" + counter;
		
		gameObjectNormalChunk.transform.parent = ChunkContainer.transform;
		
		
		// Without a passed chunk, the clone is built either right away (initial chunks) or spread
		// over frames. With a passed chunk, that chunk is only deactivated after two seconds, not
		// destroyed.
		if(collidedChunk == null)
		{		
			if(addWithDelay)
			{
				StartCoroutine(CloneChilds_add_to_root_delay(chunk, gameObjectNormalChunk));			
			}
			else
			{
				CloneChilds_add_to_root(chunk, gameObjectNormalChunk);
				
				PrepareSpawnItems(gameObjectNormalChunk);	
			}		
		}
		else
		{
			StartCoroutine(CloneChilds_add_to_root_delay(chunk, gameObjectNormalChunk));
			StartCoroutine(DeactivateWithDelay(collidedChunk, 2.0f));
		}
	}
	
	public void CloneChilds_add_to_root(GameObject clonedChunk, GameObject parent)
	{
			foreach (Transform child in clonedChunk.transform) 
			{
				GameObject clonedItem = Instantiate(child.gameObject);
				
				// Assigning a parent keeps the world position, so the local position is read
				// before parenting and written back after. This keeps the clone's earlier offset
				// relative to the new parent.
				Vector3 pos = new Vector3(clonedItem.transform.localPosition.x, clonedItem.transform.localPosition.y, clonedItem.transform.localPosition.z);
				
				clonedItem.transform.parent = parent.transform;
				
				clonedItem.transform.localPosition = pos; 				
				
			}
	}
	
	public IEnumerator CloneChilds_add_to_root_delay(GameObject clonedChunk, GameObject parent)
	{
		int counter = 0;
		
		float counter_childs = clonedChunk.transform.childCount;
		
		// Spreads cloning over about 13 batches, pausing 0.1 seconds after each. For example, 40
		// children give modu 4, so it pauses after every fourth clone, 10 times. With no children
		// the loop never runs, so modu 0 is never used.
		int modu = Mathf.CeilToInt(counter_childs/13);
		
		foreach (Transform child in clonedChunk.transform) 
		{
			// Either object may be destroyed during a pause, for example the clone by Reset;
			// cloning then stops and no items are spawned.
			if(clonedChunk == null || parent == null)
			{
				break;
			}
			
			counter++;
			
			GameObject clonedItem = Instantiate(child.gameObject);
				
			Vector3 pos = new Vector3(clonedItem.transform.localPosition.x, clonedItem.transform.localPosition.y, clonedItem.transform.localPosition.z);
			
			clonedItem.transform.parent = parent.transform;
			
			clonedItem.transform.localPosition = pos; 				
				
			if(counter % modu == 0)
			{
				yield return new WaitForSeconds(0.1f);				
			}
		}
		
		if(parent != null)
		{				
			PrepareSpawnItems(parent);
		}	
		else
		{
			Debug.Log("___CloneChilds_add_to_root_delay___clonedChunk:" + clonedChunk.name);
		}
	}
	
	public void PrepareSpawnItems(GameObject parent)
	{
		// add root items gameobject to a chunk
		GameObject rootitems;
		rootitems = new GameObject();
		rootitems.name = "root_items";
		rootitems.transform.parent = parent.transform;
		rootitems.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		Ingame_script_handler._Ingame_chunk_activate.ActivateChunk(rootitems, parent);
	}
	
	private IEnumerator DestroyWithDelay(GameObject chunk, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);		
		
		// The object is checked after the wait because it may have been destroyed in the meantime.
		if(chunk != null)
		{
			Destroy(chunk);
		}
	}
	
	private IEnumerator DeactivateWithDelay(GameObject chunk, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);		
		
		if(chunk != null)
		{
			chunk.SetActive(false);  
		}
	}
	
	private IEnumerator ActivateWithDelay(GameObject chunk, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);		
		
		chunk.SetActive(true);  
	}
	
	public void Reset(bool shouldStartgame)
	{
		// Any exception is only logged, and the remaining reset steps are then left undone.
		try
		{			
		Ingame_script_handler._Ingame_playerController._chimneys.Clear();
		
		if(toturialRoots != null)
		{
			foreach(GameObject g in toturialRoots)
			{
				if(g != null)
				{
					Destroy(g.gameObject);
				}
			}
		}
		
		foreach(var chunk in toturialChunks)
		{
			if(chunk != null)
			{
				chunk.SetActive(false);
			}
			
		}
		
		// show all Ingame_empty_prefabs
		
		foreach(var prefab in _Ingame_empty_prefabs)
		{
			if(prefab.gameObject != null)
			{
				prefab.gameObject.SetActive(true);
			}
			
		}
		
		// destroy children (chunks)
			
		foreach (Transform t in ChunkContainer.transform.GetComponentInChildren<Transform>()) 
		{						
			Destroy(t.gameObject);
		}		
	
			
		foreach (KeyValuePair<GameObject, GameObject> entry in _collection_movedByShield)
		{
			GameObject go_old = entry.Key;
			GameObject go_new = entry.Value;
			
			// Each shield-moved object takes back the position and rotation saved in its clone,
			// and the clone is destroyed.
			go_old.transform.position = go_new.transform.position;
			go_old.transform.localRotation = go_new.transform.rotation;
			
			Destroy(go_new);
		}
		
		
		_collection_movedByShield = new Dictionary<GameObject, GameObject>();
		
		if(shouldStartgame)
		{
			Start();		
		}
		}
		catch(Exception ex)
		{
			Debug.Log("Ingame_chunk_manager.Reset() -> ex:" + ex.Message);
		}
		
	}
	
	public void AddGameobject_removedByShield(GameObject go)
	
	{
		// create new go 
		
		GameObject go_new = Instantiate(go);
	
		go_new.SetActive(false);
		
		go_new.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, go.transform.position.z);
		go_new.transform.rotation = new Quaternion(go.transform.rotation.x, go.transform.rotation.y, go.transform.rotation.z, go.transform.rotation.w);
		
		// Adding the same object twice before a Reset throws, because Dictionary.Add rejects a
		// duplicate key.
		_collection_movedByShield.Add(go,go_new);
	}
	
}

/*
 * Fills a chunk with spawned items and registers its chimneys and ice trolls with the player
 * controller. ActivateChunk starts the CreatePrefabsForChunk coroutine, which walks the chunk's
 * Ingame_empty_prefabs markers. For each marker it picks an item, spawns it under the placeholder,
 * then hides the marker. After the last marker it calls HandleChimneys and HandleTrols.
 * chimneyCounter lives on this component and keeps counting across every chunk it handles.
 */
using Ingame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ingame
{
    public class Ingame_chunk_activate : MonoBehaviour
    {
        private System.Random random_count;
        /// <summary>
        /// chimneyCounter is never reset, so chimney name suffixes keep growing across chunks.
        /// </summary>
        private int chimneyCounter = 0, distance = 10;

        private void OnEnable()
        {
        }

        public void ActivateChunk(GameObject placeholder, GameObject chunk)
        {
            StartCoroutine(CreatePrefabsForChunk(placeholder, chunk));
        }
        void Start()
        {
            random_count = new System.Random();
        }
        public void HandleChimneys(GameObject chunk)
        {

            foreach (Ingame_chimney go in chunk.GetComponentsInChildren<Ingame_chimney>())
            {
                // The counter rises for every chimney found, including ones left inactive. With
                // three chimneys where only the second has Activate false, the names end in _1 and
                // _3.
                chimneyCounter += 1;
                if (go.Activate)
                {
                    go.name = go.name + "_" + chimneyCounter;

                    Ingame_script_handler._Ingame_playerController._chimneys.Add(go);
                    go.gameObject.SetActive(true);
                }
                else
                {
                    Debug.Log("HandleChimneys -> Deactivate");
                }

            }
        }
        public void HandleTrols(GameObject chunk)
        {

            // GetComponentsInChildren without includeInactive finds only trolls on active objects,
            // and each one found is appended to the controller's list.
            foreach (Ingame_icetrold go in chunk.GetComponentsInChildren<Ingame_icetrold>())
            {
                Ingame_script_handler._Ingame_playerController._icetrolds.Add(go);
            }
        }
        public void DeactivateChimneys(GameObject chunk)
        {

            foreach (Ingame_chimney go in chunk.GetComponentsInChildren<Ingame_chimney>())
            {
                go.gameObject.SetActive(false);
            }
        }

        IEnumerator CreatePrefabsForChunk(GameObject gameobject_placeholder, GameObject chunk)
        {
            int counter = 0;
            // Counted once per chunk, before the first yield.
            ingame_HUD.chunkCurrent++;
            Vector3 chunkPosition = gameobject_placeholder.transform.position;



            foreach (Ingame_empty_prefabs go in chunk.GetComponentsInChildren<Ingame_empty_prefabs>())
            {
                counter++;
                // Markers 6, 12, 18 and so on wait 0.1 s before being handled, which spreads
                // instantiation over several frames.
                if (counter % 6 == 0) { yield return new WaitForSeconds(0.1f); }
                if (go.specificItem)
                {
                    Ingame_item _item = Ingame_prefab_loader.GetInst().GetItem(go._item);
                    Vector3 pos = Ingame_item_positions.GetInst()
                        .GetPosition(_item._items, go._ItemPosition, go.transform.position.z);
                    Spawn(gameobject_placeholder, _item, 0.1f, pos, 1);
                    
                }
                else if (go._EnumType == Ingame_empty_prefabs.EnumType.many)
                {
                    // The many case ignores the marker's _item and always spawns five candy canes.
                    // Spawn spaces them along z.
                    Ingame_item _item = Ingame_prefab_loader.GetInst().GetFromEnum(Ingame_enums.Items.collectables_candycane_1);
                    Vector3 pos = Ingame_item_positions.GetInst()
                        .GetPosition(_item._items, go._ItemPosition, go.transform.position.z);
                    Spawn(gameobject_placeholder, _item, 0.1f, pos, 5);
                }
                else
                {
                    Ingame_item _item = Ingame_prefab_loader.GetInst().GetRandomItem();
                    Vector3 pos = Ingame_item_positions.GetInst()
                        .GetPosition(_item._items, go._ItemPosition, go.transform.position.z);
                    Spawn(gameobject_placeholder, _item, 0.1f, pos, 1);
                }
                // The marker array was taken before the loop, so hiding markers here does not
                // change what the loop visits.
                go.gameObject.SetActive(false);
            }
            // Chimneys and trolls are registered only after every marker has been processed, which
            // is after the last wait.
            HandleChimneys(chunk);
            HandleTrols(chunk);
        }
        /// <summary>
        /// Maps one, two and many to 1, 2 and 6. Any other value keeps the default of 1.
        /// </summary>
        public int GetCount(Ingame_empty_prefabs item)
        {
            int _count = 1;
            if (item._EnumType == Ingame_empty_prefabs.EnumType.one) { _count = 1; }
            else if (item._EnumType == Ingame_empty_prefabs.EnumType.two) { _count = 2; }
            else if (item._EnumType == Ingame_empty_prefabs.EnumType.many) { _count = 6; }

            return _count;
        }
        /// <summary>
        /// Starting at z = 10 with count 5, copies land at 10, 10.4, 10.8, 11.2 and 11.6. Each copy
        /// uses the prefab's own rotation, is named after the item enum, and is parented to the
        /// placeholder.
        /// </summary>
        public void Spawn(GameObject gameobject_placeholder, Ingame_item item, float delay, Vector3 pos, int count)
        {
            float distance = 0f;
            for (int i = 0; i < count; i++)
            {
                // The offset builds on the already shifted pos, so each copy is 0.4 past the last.
                pos = new Vector3(pos.x ,pos.y,pos.z + distance);
                GameObject spawned = Instantiate(item._GameObject, pos, item._GameObject.transform.rotation);
                spawned.name = item._items.ToString();
                spawned.transform.parent = gameobject_placeholder.transform;
                distance = 0.4f;
            }
        }
    }
}

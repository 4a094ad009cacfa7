/*
 * A trigger volume that tells the tutorial HUD which step to show when the player's trigger
 * collider enters it. The step is chosen per instance through _tutorial_item.
 */
using UnityEngine;

public class Ingame_collision_tutorial : MonoBehaviour
{
    public tutorial_item _tutorial_item;
    public enum tutorial_item {
        tutorial_not_set, tutorial_chunk1_1_swipe_up_avoid_barrels, tutorial_chunk1_1_swipe_right_collect_candycanes, tutorial_chunk1_1_swipe_left_avoid_trees, tutorial_chunk1_2_swipe_down_collect_rocking_horse, tutorial_chunk1_2_swipe_up_avoid_log, tutorial_chunk1_3_swipe_up_deliver_Gift, tutorial_chunk1_4_swipe_down_avoid_icetold, tutorial_complete
    }
    private void OnTriggerEnter(Collider other)
    {
        // The match is on the exact GameObject name, so renaming that collider stops every
        // tutorial trigger.
        if (other.gameObject.name.Equals("CharacterMesh_TriggerCollider"))
        {
            Ingame_script_handler._Ingame_tutorial_hud.Enable(_tutorial_item);
        }
    }
}

/*
 * A placeholder marker read during chunk activation. specificItem spawns _item, many spawns a row
 * of candy canes, and otherwise a random item is used.
 */
using Ingame;
using UnityEngine;

public class Ingame_empty_prefabs : MonoBehaviour
{
    public EnumType _EnumType = EnumType.one;
    public enum EnumType
    {
        one, two, many
    }
    public bool specificItem = false;
    public Ingame_enums.Items _item = Ingame_enums.Items.collectables_candycane_1;
   
    public Ingame_item_positions.ItemPosition _ItemPosition;
}

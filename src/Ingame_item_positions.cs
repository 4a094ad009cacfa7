/*
 * Builds a table of fixed positions for in-game items and returns those positions on request. Each
 * item type in Ingame.Ingame_enums.Items that the table covers gets six points, laid out as two
 * rows (top, bottom) and three columns (left, middle, right). The constructor creates the outer
 * dictionary and then fills it through CreatePositions, so the table is complete before any
 * GetPosition call. GetInst lazily creates one shared instance. GetPosition reads a point from the
 * nested dictionaries and replaces its z with the caller's depth. When the item or slot has no
 * entry, it logs and returns a zero vector instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plain class, not a MonoBehaviour, so it is created with new rather than attached to a
/// GameObject. The lookup data lives entirely in position_dictonary.
/// </summary>
public class Ingame_item_positions
{

    // Singleton
    private static Ingame_item_positions Inst;

    /// <summary>
    /// Six grid slots per item: a top and a bottom row, each split into left, middle and right.
    /// CreatePositions fills all six for every item it adds, so any value of this enum is a valid
    /// second key for those items.
    /// </summary>
    public enum ItemPosition { top_right, top_middle, top_left, bottom_right, bottom_middle, bottom_left };

    // dictonary for collectable positions
    public Dictionary<Ingame.Ingame_enums.Items, Dictionary<ItemPosition, Vector3>> position_dictonary;


    /// <summary>
    /// The order matters here. The outer dictionary must exist before CreatePositions runs, because
    /// every block there calls Add on it, and a null field would make the first Add throw. That
    /// throw would be caught and logged, leaving the table empty.
    /// </summary>
    public Ingame_item_positions()
    {
        position_dictonary = new Dictionary<Ingame.Ingame_enums.Items, Dictionary<ItemPosition, Vector3>>();
        CreatePositions();
    }

    /// <summary>
    /// Looks up the stored point for an item and slot, then sets z to the given depth. For example,
    /// GetPosition(collectables_Holly_1, bottom_left, 5f) finds (16.1, 0.24, 0) and returns (16.1,
    /// 0.24, 5).
    /// </summary>
    public Vector3 GetPosition(Ingame.Ingame_enums.Items item, ItemPosition loc, float z)
    {
        // Starts as (0, 0, 0). This is what the caller receives if either lookup below throws,
        // because z is only assigned after a successful read.
        Vector3 return_value = new Vector3();
        try
        {
            // The two indexers throw KeyNotFoundException when the item has no entry or the slot
            // is missing in its inner dictionary. Control then jumps straight to the catch and
            // skips the z assignment.
            return_value = position_dictonary[item][loc];
            // Vector3 is a struct, so return_value is a copy of the stored entry. Changing z here
            // leaves the table unchanged, and every stored point keeps z = 0 for later calls.
            return_value.z = z;
        }
        catch (Exception)
        {
            // Only a fixed text is logged, not the exception or the requested key. The caller
            // cannot tell a missing item from a real point at the origin except through this log
            // line.
            Debug.Log("Ingame_item_positions.GetPosition()");
        }
        return return_value;
    }

    // Singleton methods
    public static Ingame_item_positions GetInst()
    {
        // The first call creates the instance, which builds the whole table in its constructor.
        // Later calls return that same object. Because the constructor is public, objects made
        // with new elsewhere hold their own separate tables.
        if (Inst == null)
        {
            Inst = new Ingame_item_positions();
        }

        return Inst;
    }

    /// <summary>
    /// Fills position_dictonary with one six-slot inner dictionary per item, using Dictionary.Add
    /// for every key. The left, middle and right columns use x = 16.1, 17.18 and 18.2, spaced 1.08
    /// and then 1.02 apart, except in the balloon entry. Calling this a second time on the same
    /// instance fails at the first outer Add, because the candy cane key already exists. The catch
    /// logs that failure and the table stays as it was.
    /// </summary>
    public void CreatePositions()
    {
        // A single try covers every block. If any Add throws, for example on a duplicate key, the
        // items added before it stay in the table, and every item after it is never added.
        try{
            // ---------- Item positions ------------
            // ------ collectables -------
            // candy
            Dictionary<ItemPosition, Vector3> temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Candy cane: the top row sits at y = 1.4 and the bottom row at y = 0.316. The x
            // values follow the shared three-column layout, and z is 0 until GetPosition replaces
            // it.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.316f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.316f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.316f, 0f));
            // The inner dictionary is stored by reference under this key. That is why the next
            // block assigns a fresh instance to temp_dictionary instead of clearing this one,
            // which would empty the stored entry.
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_candycane_1, temp_dictionary);

            // chrismas ball
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Christmas ball rows are slightly wider apart than the candy cane's: top y = 1.45,
            // bottom y = 0.3.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.45f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.45f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.45f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.3f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_ChristmasBall_1, temp_dictionary);

            // chrismas pudding
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Pudding sits lower in both rows, at top y = 1.3 and bottom y = 0.15. Only the y
            // values differ from the other collectables.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.3f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.3f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.15f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.15f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.15f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_ChristmasPudding_1, temp_dictionary);

            // chrismas gingerbreadman
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            // Gingerbread man: the top row stays at y = 1.4, and only the bottom row moves, to y =
            // 0.38.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.38f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.38f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.38f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Gingerbreadman_1, temp_dictionary);

            // chrismas holly
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            // Holly uses a bottom row of y = 0.24 under the common top row of 1.4.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.24f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.24f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.24f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Holly_1, temp_dictionary);

            // chrismas rockinghorse
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            // Rocking horse uses a bottom row of y = 0.2.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.2f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.2f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.2f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_rockingHorse_1, temp_dictionary);

            // star
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            // Star uses a bottom row of y = 0.28.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.28f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.28f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.28f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_star_1, temp_dictionary);

            // stocking
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            // Stocking uses a bottom row of y = 0.318. The four variants added after it reuse
            // these exact six points.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.318f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Stocking_1, temp_dictionary);

            // Stocking variants 2 to 5 each get their own inner dictionary with values identical
            // to Stocking_1. Editing one variant's points therefore does not affect the others.
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.318f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Stocking_2, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.318f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Stocking_3, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.318f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Stocking_4, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.318f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.318f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.collectables_Stocking_5, temp_dictionary);

            // Tree
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.33f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.33f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.33f, 0f));

            // ------ powerups -------
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            // Grinch horn power-up: the top row is at y = 1.4 and the bottom row at y = 0.225.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.225f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.225f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.225f, 0f));
            // This is the first power-up key. The entry uses the same six-slot layout and column x
            // values as the collectables.
            position_dictonary.Add(Ingame.Ingame_enums.Items._Powerup_Grinch_Horn, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Magnet, and the potion and shield entries after it, raise the top row to y = 1.5.
            // Their bottom rows are 0.3, 0.296 and 0.3.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.3f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items._Powerup_Magnet, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.296f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.296f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.296f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items._Powerup_Potion, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.5f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.3f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.3f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items._Powerup_Shield, temp_dictionary);

            // ------ enemies -------
            // eagle
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Eagle enemy: top y = 1.4 and bottom y = 0.27, on the shared three columns.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.4f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.27f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.27f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.27f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.enemies_Eagle, temp_dictionary);

            // grinch
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Grinch enemy: the top row is at y = 1.33, and the bottom row is the lowest of the
            // enemies at y = 0.111.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.33f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.33f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.33f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.111f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.111f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.111f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.enemies_Grinch_1, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // The two bag-carrying Grinch variants share these points, top y = 1.35 and bottom y =
            // 0.12, stored as separate dictionaries under separate keys.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.35f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.35f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.35f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.12f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.12f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.12f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.enemies_Grinch_with_bag_and_presents_1, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.35f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.35f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.35f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.12f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.12f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.12f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.enemies_Grinch_with_bag_presents_and_ice_1, temp_dictionary);

            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Ice troll uses exactly the same points as enemies_Grinch_1: top y = 1.33, bottom y =
            // 0.111.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.33f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.33f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.33f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.111f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.111f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.111f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.enemies_Ice_Troll_1, temp_dictionary);

            // snowman
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Snowman: top y = 1.48 and bottom y = 0.25.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(16.1f, 1.48f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(17.18f, 1.48f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(18.2f, 1.48f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(16.1f, 0.25f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(17.18f, 0.25f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(18.2f, 0.25f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.enemies_Snowman_1, temp_dictionary);

            // ------ obstacles -------
            // balloon
            temp_dictionary = new Dictionary<ItemPosition, Vector3>();
            // Balloon uses a column layout moved left by 2.77 compared with every other entry. For
            // example, 16.1 − 2.77 = 13.33 and 18.2 − 2.77 = 15.43. The column spacing of 1.08 and
            // 1.02 is kept.
            temp_dictionary.Add(ItemPosition.top_left, new Vector3(13.33f, 0.92f, 0f));
            temp_dictionary.Add(ItemPosition.top_middle, new Vector3(14.41f, 0.92f, 0f));
            temp_dictionary.Add(ItemPosition.top_right, new Vector3(15.43f, 0.92f, 0f));
            // The balloon's bottom row is below zero at y = −0.28, and its top row is at 0.92. The
            // row gap is 1.2.
            temp_dictionary.Add(ItemPosition.bottom_left, new Vector3(13.33f, -0.28f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_middle, new Vector3(14.41f, -0.28f, 0f));
            temp_dictionary.Add(ItemPosition.bottom_right, new Vector3(15.43f, -0.28f, 0f));
            position_dictonary.Add(Ingame.Ingame_enums.Items.obstacles_Balloon1, temp_dictionary);
        }
        catch (Exception e)
        {
            // Unlike GetPosition, this log includes the exception message, which for a failed Add
            // names the duplicate key problem.
            Debug.Log("Ingame_item_positions.CreatePositions() -> error:"+e.Message);
        }
    }
}

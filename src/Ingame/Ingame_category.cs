/*
 * Builds a fixed catalogue of Ingame_item entries for one category. The constructor stores the
 * category, the percentage and the path, then fills _items by calling the static
 * GetListFromPowerUp with the same category and path. That method creates items from hardcoded
 * enum values and numbers, and gives each item its own list of six Vector2 values. Only the branch
 * matching the category adds anything, so every Ingame_category holds the items of exactly one
 * group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Ingame
{
    public class Ingame_category
    {
        /// <summary>
        /// Set once from the constructor argument; nothing in this class reads it afterwards.
        /// </summary>
        public int _procentage;
        public Ingame_enums.Category _Category;
        public List<Ingame_item> _items;
        /// <summary>
        /// Starts empty but is always overwritten by the constructor before GetListFromPowerUp
        /// runs, so the list is built with the caller's path.
        /// </summary>
        public string path = String.Empty;

        /// <summary>
        /// The fields are assigned before _items is built because GetListFromPowerUp is given the
        /// stored path field rather than the parameter.
        /// </summary>
        public Ingame_category(Ingame_enums.Category Pcat, int procentage, string Ppath)
        {
            _Category = Pcat;
            _procentage = procentage;
            path = Ppath;
            _items = GetListFromPowerUp(Pcat, path);
        }
        /// <summary>
        /// Each if compares against a different enum value, so at most one block runs. Every
        /// Category member has a block, so an empty list comes back only for an integer cast to
        /// Category outside the declared members. All items receive the same path and the category
        /// that selected them. The numeric arguments are passed through unchanged, and their
        /// meaning is defined by Ingame_item.
        /// </summary>
        public static List<Ingame_item> GetListFromPowerUp(Ingame_enums.Category Pcategory, string path)
        {
            List<Ingame_item> _items = new List<Ingame_item>();
            List<Vector2> vector2s = null;
            if (Pcategory == Ingame_enums.Category.PowerUp)
            {
                // A new list is built before every item, so no two Ingame_item constructors
                // receive the same list object. new Vector2() is (0, 0), so these six entries are
                // all zero.
                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                // All four power-ups use 25 and 1, so the second arguments in this block add to
                // 100.
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Grinch_Horn, 25, path, 1, Ingame_enums.Category.PowerUp, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Magnet, 25, path, 1, Ingame_enums.Category.PowerUp, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Potion, 25, path, 1, Ingame_enums.Category.PowerUp, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Shield, 25, path, 1, Ingame_enums.Category.PowerUp, vector2s));
            }
            if (Pcategory == Ingame_enums.Category.PowerUp_shop)
            {
                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                // Mirrors the PowerUp block with the _shop enum values and the PowerUp_shop
                // category, using the same 25 and 1 for each entry.
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Grinch_Horn_shop, 25, path, 1, Ingame_enums.Category.PowerUp_shop, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Magnet_shop, 25, path, 1, Ingame_enums.Category.PowerUp_shop, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Potion_shop, 25, path, 1, Ingame_enums.Category.PowerUp_shop, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items._Powerup_Shield_shop, 25, path, 1, Ingame_enums.Category.PowerUp_shop, vector2s));
            }
            if (Pcategory == Ingame_enums.Category.Enemies)
            {
                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                // The second arguments in this block add to 100 (10 + 20 + 15 + 15 + 20 + 20), and
                // every enemy uses 5 as its fourth argument.
                _items.Add(new Ingame_item(Ingame_enums.Items.enemies_Eagle, 10, path, 5, Ingame_enums.Category.Enemies, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.enemies_Grinch_1, 20, path, 5, Ingame_enums.Category.Enemies, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.enemies_Grinch_with_bag_and_presents_1, 15, path, 5, Ingame_enums.Category.Enemies, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.enemies_Grinch_with_bag_presents_and_ice_1, 15, path, 5, Ingame_enums.Category.Enemies, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.enemies_Ice_Troll_1, 20, path, 5, Ingame_enums.Category.Enemies, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.enemies_Snowman_1, 20, path, 5, Ingame_enums.Category.Enemies, vector2s));
            }
            if (Pcategory == Ingame_enums.Category.Obstacles)
            {
                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                // The only obstacle takes 100 as its second argument on its own.
                _items.Add(new Ingame_item(Ingame_enums.Items.obstacles_Balloon1, 100, path, 5, Ingame_enums.Category.Obstacles, vector2s));
            }
            if (Pcategory == Ingame_enums.Category.Collectable)
            {
                // The candy cane is the only item given non-zero vectors: six identical (4.5,
                // 1.82) entries. Every other item receives six (0, 0) entries.
                vector2s = new List<Vector2>() { new Vector2(4.5f,1.82f), new Vector2(4.5f, 1.82f), new Vector2(4.5f, 1.82f), new Vector2(4.5f, 1.82f), new Vector2(4.5f, 1.82f), new Vector2(4.5f, 1.82f) };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_candycane_1, 50, path, 1, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_ChristmasBall_1, 5, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_ChristmasPudding_1, 5, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Gingerbreadman_1, 3, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Holly_1, 10, path, 3, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_rockingHorse_1, 4, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_star_1, 10, path, 5, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Stocking_1, 2, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Stocking_2, 2, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Stocking_3, 2, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Stocking_4, 2, path, 2, Ingame_enums.Category.Collectable, vector2s));

                vector2s = new List<Vector2>() { new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2(), new Vector2() };
                _items.Add(new Ingame_item(Ingame_enums.Items.collectables_Stocking_5, 2, path, 2, Ingame_enums.Category.Collectable, vector2s));
            }
            // Returns a new list on every call, so each Ingame_category owns its own item objects.
            return _items;
        }

    }

}

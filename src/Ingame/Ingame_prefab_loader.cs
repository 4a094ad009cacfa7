/*
 * Keeps one lazily created instance holding four weighted categories, each with a Resources
 * folder, plus one random generator shared by all draws. Items are found by enum value, or drawn
 * at random in two weighted steps through PickWeighted: first a category, then one of its items.
 */
using System.Collections.Generic;

namespace Ingame
{
    /// <summary>
    /// The spawnable categories with their weights and Resources paths; each item's prefab is
    /// loaded once, when the loader is built.
    /// </summary>
    public class Ingame_prefab_loader
    {
        private static Ingame_prefab_loader _inst;
        public List<Ingame_category> _categories;
        private System.Random _random;

        private Ingame_prefab_loader()
        {
            _random = new System.Random();
            _categories = new List<Ingame_category>();
            _categories.Add(new Ingame_category(Ingame_enums.Category.PowerUp, 10, "Prefabs/Ingame/Powerups"));
            _categories.Add(new Ingame_category(Ingame_enums.Category.Collectable, 60, "Prefabs/Ingame/Collectables"));
            _categories.Add(new Ingame_category(Ingame_enums.Category.Enemies, 20, "Prefabs/Ingame/Enemies"));
            // The category weights 10, 60, 20 and 10 sum to 100, so a category draw picks
            // Collectable 60 times in 100 on average.
            _categories.Add(new Ingame_category(Ingame_enums.Category.Obstacles, 10, "Prefabs/Ingame/Obstacles"));
        }

        public static Ingame_prefab_loader GetInst()
        {
            if (_inst == null)
            {
                _inst = new Ingame_prefab_loader();
            }
            return _inst;
        }

        public Ingame_item GetItem(Ingame_enums.Items Pitem)
        {
            foreach (Ingame_category category in _categories)
            {
                foreach (Ingame_item item in category._items)
                {
                    // Searches the categories in list order and returns the first item with that
                    // value, or null.
                    if (item._items == Pitem) return item;
                }
            }
            return null;
        }

        public Ingame_item GetFromEnum(Ingame_enums.Items Pitem)
        {
            return GetItem(Pitem);
        }

        /// <summary>
        /// Picks a category by its weight, then an item of it by the item's weight.
        /// </summary>
        public Ingame_item GetRandomItem()
        {
            Ingame_category category = _categories[PickWeighted(_categories.ConvertAll(c => c._procentage))];
            return category._items[PickWeighted(category._items.ConvertAll(i => i._procentage))];
        }

        private int PickWeighted(List<int> Pweights)
        {
            int total = 0;
            foreach (int weight in Pweights) total += weight;
            // The upper bound of Next is exclusive, so pick runs from 0 to total - 1. With weights
            // 10, 60, 20, 10 and pick 75: 75 - 10 = 65, then 65 - 60 = 5, and 5 < 20 gives index 2
            // (Enemies).
            int pick = _random.Next(0, total);
            for (int i = 0; i < Pweights.Count; i++)
            {
                if (pick < Pweights[i]) return i;
                pick -= Pweights[i];
            }
            // Reached only when no weight exceeds what is left of pick, as when all weights are
            // zero (Next(0, 0) gives 0).
            return Pweights.Count - 1;
        }
    }
}

/*
 * Holds one lazily created instance with four power-up records, each tying a power-up item value
 * to the prefab name used in a run and the one used in the shop. Callers go through GetInst and
 * look a record up by item with GetPowerup.
 */
using System.Collections.Generic;

namespace Ingame
{
    /// <summary>
    /// The power-ups and the names their prefabs are loaded by, in the run and in the shop.
    /// </summary>
    public class Ingame_powerups
    {
        public class Powerup
        {
            public Ingame_enums.Items _item;
            public string Name_tag;
            public string Name_tag_shop;
        }

        private static Ingame_powerups _inst;
        private List<Powerup> _powerups;

        private Ingame_powerups()
        {
            _powerups = new List<Powerup>();
            _powerups.Add(new Powerup { _item = Ingame_enums.Items._Powerup_Grinch_Horn, Name_tag = "Powerup_Grinch_Horn", Name_tag_shop = "Powerup_Grinch_Horn_shop" });
            _powerups.Add(new Powerup { _item = Ingame_enums.Items._Powerup_Magnet, Name_tag = "Powerup_Magnet", Name_tag_shop = "Powerup_Magnet_shop" });
            _powerups.Add(new Powerup { _item = Ingame_enums.Items._Powerup_Potion, Name_tag = "Powerup_Potion", Name_tag_shop = "Powerup_Potion_shop" });
            _powerups.Add(new Powerup { _item = Ingame_enums.Items._Powerup_Shield, Name_tag = "Powerup_Shield", Name_tag_shop = "Powerup_Shield_shop" });
        }

        public static Ingame_powerups GetInst()
        {
            if (_inst == null)
            {
                _inst = new Ingame_powerups();
            }
            return _inst;
        }

        public Powerup GetPowerup(Ingame_enums.Items Pitem)
        {
            // List.Find returns the first record whose item matches, or null when none does, so
            // callers must handle null.
            return _powerups.Find(p => p._item == Pitem);
        }
    }
}

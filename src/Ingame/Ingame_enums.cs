/*
 * Holds the two enums that key the item catalogue. Category selects which group Ingame_category
 * builds, and Items names every spawnable entry.
 */
namespace Ingame
{
    public class Ingame_enums
    {
        /// <summary>
        /// Adding a member here without a matching block in GetListFromPowerUp makes that category
        /// build an empty list.
        /// </summary>
        public enum Category
        {
            PowerUp, Collectable, Enemies, Obstacles, PowerUp_shop
        }
        /// <summary>
        /// Spawn names each instance with ToString of these members, so renaming a member also
        /// changes the names of spawned objects.
        /// </summary>
        public enum Items
        {
            _Powerup_Grinch_Horn,
            _Powerup_Magnet,
            _Powerup_Potion,
            _Powerup_Shield,
            _Powerup_Grinch_Horn_shop,
            _Powerup_Magnet_shop,
            _Powerup_Potion_shop,
            _Powerup_Shield_shop,
            collectables_candycane_1,
            collectables_ChristmasBall_1,
            collectables_ChristmasPudding_1,
            collectables_Gingerbreadman_1,
            collectables_Holly_1,
            collectables_rockingHorse_1,
            collectables_star_1,
            collectables_Stocking_1,
            collectables_Stocking_2,
            collectables_Stocking_3,
            collectables_Stocking_4,
            collectables_Stocking_5,
            enemies_Eagle,
            enemies_Grinch_1,
            enemies_Grinch_with_bag_and_presents_1,
            enemies_Grinch_with_bag_presents_and_ice_1,
            enemies_Ice_Troll_1,
            enemies_Snowman_1,
            obstacles_Balloon1
        }
    }

}

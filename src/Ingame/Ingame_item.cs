namespace Ingame
{
	using System.Collections.Generic;
	using UnityEngine;
	/* PROJECT Ingame
	 * CLASS USED FOR STORING THE INFORMATION ABOUT AN ITEM
	 * ITEM CAN BE A POWERUP, CANYOUCOLLECT OR TUTORIALHUD INFORMATION
	 */
	public class Ingame_item
	{
		#region Properties
		/// <summary>
		/// Spawn chance for this item in the prefab world.
		/// </summary>
		public int _procentage; //used to determine the chance of the item to spawn in the prefab world
		public Ingame_enums.Items _items;
		public string path = string.Empty; //contains the path used when trying to load the item at file level
		public GameObject _GameObject; //item gameobject
		public int value; //score or chance value (if item is powerup)
		public Ingame_enums.Category category; //determines the category of the item
        public List<Vector2> _positions; //positiosn to spawn the item on in the flow space world
		#endregion
	
		#region Methods

		/// <summary>
		/// Loads the prefab immediately, so Ingame_powerups must be usable at construction.
		/// </summary>
		public Ingame_item (Ingame_enums.Items Pitem, int pProcentage, string Ppath, int Pvalue, Ingame_enums.Category Pcategory, List<Vector2> positions)
		{
			_items = Pitem;
			_procentage = pProcentage;
			path = Ppath;
			value = Pvalue;
			category = Pcategory;
			_positions = positions;
			LoadPrefab ();
		}

		/// <summary>
		/// Power-ups load by name tag, shop variants by the shop tag of the matching base power-up,
		/// everything else by the enum name; all under path.
		/// </summary>
		public void LoadPrefab ()
		{
			if (_items == Ingame_enums.Items._Powerup_Grinch_Horn)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Grinch_Horn).Name_tag) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Magnet)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Magnet).Name_tag) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Potion)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Potion).Name_tag) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Shield)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Shield).Name_tag) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Grinch_Horn_shop)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Grinch_Horn).Name_tag_shop) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Magnet_shop)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Magnet).Name_tag_shop) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Potion_shop)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Potion).Name_tag_shop) as GameObject;
			}
			else if (_items == Ingame_enums.Items._Powerup_Shield_shop)
			{
				_GameObject = Resources.Load (path + "/" + Ingame_powerups.GetInst ().GetPowerup (Ingame_enums.Items._Powerup_Shield).Name_tag_shop) as GameObject;
			}
			else
			{
				// The enum member name must match the resource file name exactly.
				_GameObject = Resources.Load (path + "/" + _items.ToString ()) as GameObject;
			}

			// A failed load only logs; _GameObject stays null and callers must check it.
			if (_GameObject == null)
			{
				Debug.Log ("Ingame_item.LoadPrefab() -> this._GameObject == null  -> " + _items.ToString ());
			}
		}
		#endregion
	}
}

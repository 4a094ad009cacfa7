/*
 * Holds one sleigh tag as a public field on a GameObject.
 */
using UnityEngine;

public class Menus_me_santa : MonoBehaviour
{
	public Ingame_santa_obj.SantaTags _Ingame_santa_objects;
	
}

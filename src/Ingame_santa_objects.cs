using UnityEngine;

/// <summary>
/// Sits on each sleigh prefab and points at the parts the player controller drives.
/// </summary>
public class Ingame_santa_objects : MonoBehaviour
{
    public GameObject santa_root;
    public GameObject santa_child;          // carries the Animator
    public GameObject santa_right_hand;
    public GameObject reindeerRoot_1;       // each reindeer root carries an Animation
    public GameObject reindeerRoot_2;
    public GameObject reindeerRoot_3;
    public GameObject present;              // carries Rotate_presents
}

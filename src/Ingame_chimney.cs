/*
 * Marks a chimney in a chunk. Chunk activation names, registers and shows it only when Activate is
 * true.
 */
using UnityEngine;

public class Ingame_chimney : MonoBehaviour
{
    public bool Activate = false;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}

using UnityEngine;

/// <summary>
/// Spins the present on the sleigh while enabled.
/// </summary>
public class Rotate_presents : MonoBehaviour
{
    public float speed = 90f;

    void Update()
    {
        Vector3 angles = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(angles.x, angles.y + speed * Time.deltaTime, angles.z);
    }
}

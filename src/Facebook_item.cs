using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the friends list.
/// </summary>
public class Facebook_item : MonoBehaviour
{
    public Text Text_name;
    public Text Text_gifts;
    public Text Text_score;
    public Image Image_profile;
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pack panel of the in-app shop.
/// </summary>
public class inapp_item : MonoBehaviour
{
    public Text Text_localized_price;
    public Text text_amount;
    public Button Button_buy;
}

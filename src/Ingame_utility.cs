/*
 * Animates a UI Text that counts up from current to current plus countAdd. Each step is countAdd
 * divided by 20, rounded up and at least 1, with one step every 0.04 s. A zero or negative
 * countAdd leaves the text unchanged.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Ingame_utility : MonoBehaviour {

    public void CountText(Text Ptext, int current, int countAdd)
    {
        StartCoroutine(CountText_coroutine(Ptext, current, countAdd));
    }

    void OnEnable()
    {

    }

    IEnumerator CountText_coroutine(Text Ptext, float current, float countAdd)
    {
        float total = current + countAdd;
        float amount = countAdd / 20f;

        if (amount < 1f)
        {
            amount = 1f;
        }
        else
        {
            amount = Mathf.Ceil(amount);
        }

        while (current < total)
        {
            current += amount;

            // The last step is clamped: counting 0 plus 50 uses steps of 3, so after 48 the next
            // value, 51, is shown as 50.
            if (current > total)
            {
                Ptext.text = total.ToString();
                yield return new WaitForSeconds(0.04f);
            }
            else
            {
                Ptext.text = current.ToString();
                yield return new WaitForSeconds(0.04f);
            }
        }
    }
}

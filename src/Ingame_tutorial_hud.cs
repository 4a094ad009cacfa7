/*
 * Shows a short tutorial prompt for a tutorial item. Enable chooses an arrow sprite and
 * instruction text for the item, then EnableItem shows the prompt panel and hides it again two
 * seconds later. Enable first reactivates the arrow and background, because some items hide the
 * arrow. Reaching the completion item also stores the tutorial as complete in the player settings.
 * DisableAll hides the panel at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Ingame_tutorial_hud : MonoBehaviour {


    /// <summary>
    /// Root panel that EnableItem shows and the delayed coroutine hides.
    /// </summary>
    public GameObject _tutorial;

    public Image _tutorial_image_arrow;
    public Image _tutorial_image_background;
    public Text _tutorial_text;

    /// <summary>
    /// Arrow sprites picked per item in Enable.
    /// </summary>
    public Sprite arrow_left;
    public Sprite arrow_right;
    public Sprite arrow_up;
    public Sprite arrow_down;

    GameObject activeItem;

    void OnEnable()
    {

    }

    public void Enable(Ingame_collision_tutorial.tutorial_item item)
    {
        // Reset on every call, since an earlier item may have hidden the arrow.
        _tutorial_image_arrow.gameObject.SetActive(true);
        _tutorial_image_background.gameObject.SetActive(true);

        if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_1_swipe_up_avoid_barrels)
        {
            _tutorial_image_arrow.sprite = arrow_up;
            _tutorial_text.text = "Swipe up to avoid barrels";
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_1_swipe_right_collect_candycanes)
        {
            _tutorial_image_arrow.sprite = arrow_right;
            _tutorial_text.text = "Swipe right to collect potion";
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_1_swipe_left_avoid_trees)
        {
            _tutorial_image_arrow.sprite = arrow_left;
            _tutorial_text.text = "Swipe left to avoid trees";
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_2_swipe_down_collect_rocking_horse)
        {
            _tutorial_image_arrow.sprite = arrow_down;
            _tutorial_text.text = "Swipe down to collect";
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_2_swipe_up_avoid_log)
        {
            _tutorial_image_arrow.sprite = arrow_up;
            _tutorial_text.text = "Swipe up to avoid logs";
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_3_swipe_up_deliver_Gift)
        {
            // For this tap prompt only the text and background are shown; the arrow is hidden.
            _tutorial_image_arrow.sprite = arrow_up;
            _tutorial_text.text = "Tap to deliver a gift in yellow chimneys";
            _tutorial_image_arrow.gameObject.SetActive(false);
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_chunk1_4_swipe_down_avoid_icetold)
        {
            _tutorial_image_arrow.gameObject.SetActive(false);
            _tutorial_image_arrow.sprite = arrow_down;
            _tutorial_text.text = "Collect the horn to scare of the troll";
        }
        else if (item == Ingame_collision_tutorial.tutorial_item.tutorial_complete)
        {
            _tutorial_image_arrow.sprite = arrow_up;
            _tutorial_text.text = "Great job! Now fly";
            _tutorial_image_arrow.gameObject.SetActive(false);
            _tutorial_image_background.gameObject.SetActive(true);


            // The flag is set and then saved under SettingsNames.tutorial_complete, so the
            // completion is persisted as soon as this prompt appears.
            Ingame_settings.GetInst().property_toturial_complete = true;
            Ingame_settings.GetInst().SavePlayerSettings(Ingame_settings.SettingsNames.tutorial_complete);
        }

        // An item with no matching branch keeps the previous sprite and text, but the panel is
        // still shown.
        EnableItem();
    }

    public void EnableItem()
    {
        _tutorial.SetActive(true);
        activeItem = _tutorial;

        // The timer of an earlier prompt is stopped, so a prompt shown at 0 s and again at 1.5 s
        // is hidden at 3.5 s.
        StopAllCoroutines();
        StartCoroutine(DisableItem(_tutorial));

    }

    /// <summary>
    /// Hides the given object after two seconds of scaled game time, unless StopAllCoroutines in
    /// EnableItem cancels it first.
    /// </summary>
    IEnumerator DisableItem(GameObject go)
    {
        yield return new WaitForSeconds(2f);
        go.SetActive(false);
    }

    public void DisableAll()
    {
        _tutorial.SetActive(false);
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's counters and their texts. The score counts while the run goes on, ten points a
/// second times the multiplier the player has earned.
/// </summary>
public class ingame_HUD : MonoBehaviour
{
    public static int chunkCurrent = 0;

    public int count_candycane;
    public int count_packagesdelivered;
    public int count_score;
    public int count_Health;
    public bool BellActivated;

    public Text text_candycane;
    public Text text_packagesdelivered;
    public Text text_score;
    public Image heart_button_bottom;
    public Button pause_button;
    public RectTransform panel_pause;

    private bool _counting = false;
    private bool _paused = false;
    private float _score;

    public void StartGame()
    {
        _counting = true;
    }

    public void ContinueUpdateAfterCookieUse()
    {
        _counting = true;
    }

    void Update()
    {
        if (_counting)
        {
            // Counting stops with the run and only a revive starts it again.
            if (!Ingame_script_handler._Ingame_playerController.GameStarted)
            {
                _counting = false;
            }
            else
            {
                _score += Time.deltaTime * 10f * Ingame_settings.GetInst().property_score_multiplier;
                count_score = (int)_score;
            }
        }
        text_candycane.text = count_candycane.ToString();
        text_packagesdelivered.text = count_packagesdelivered.ToString();
        text_score.text = count_score.ToString();
    }

    public void DeliverPackage()
    {
        count_packagesdelivered++;
        Debug.Log("ingame_HUD.DeliverPackage() -> " + count_packagesdelivered);
    }

    /// <summary>
    /// Stops time and shows the pause panel; a second call resumes.
    /// </summary>
    public void Pause()
    {
        _paused = !_paused;
        Time.timeScale = _paused ? 0f : 1f;
        panel_pause.gameObject.SetActive(_paused);
        Debug.Log("ingame_HUD.Pause() -> paused:" + _paused);
    }

    public void ResetValues()
    {
        count_candycane = 0;
        count_packagesdelivered = 0;
        count_score = 0;
        count_Health = 3;
        chunkCurrent = 0;
        BellActivated = false;
        _score = 0;
        _counting = false;
        _paused = false;
        Time.timeScale = 1f;
        panel_pause.gameObject.SetActive(false);
        pause_button.gameObject.SetActive(false);
        heart_button_bottom.fillAmount = 1f;
    }
}

/*
 * Turns a single touch, or the left mouse button when no finger is down, into one of four swipe
 * directions or a click, and reports the result to one registered handler. Update runs detection
 * only while the player controller reports the game as started. The press position is stored when
 * the press begins and compared with the release position when it ends. SetMethodToCall is
 * expected to have registered a handler before the first release, because each result is passed
 * straight to that delegate. The detection path reports only SD_UP, SD_DOWN, SD_LEFT, SD_RIGHT and
 * SD_CLICK.
 */
using UnityEngine;

public class Ingame_swipe : MonoBehaviour 
{

    /// <summary>
    /// Signature of the handler that receives each detected direction or click.
    /// </summary>
    public delegate void Callback(SWIPE_DIRECTION iDirection);
    /// <summary>
    /// Handler invoked on every release; only SetMethodToCall writes it.
    /// </summary>
    private Callback m_cCallback;
    private Callback m_cCurrentCallback;

    public enum SWIPE_DIRECTION
    {
        SD_UP,
        SD_DOWN,
        SD_LEFT,
        SD_RIGHT,
        SD_UP_RIGHT,
        SD_DOWN_RIGHT,
        SD_DOWN_LEFT,
        SD_UP_LEFT,
        SD_TOUCH,
        SD_CLICK
    }

    public bool m_bActiveVisualFeedback = true;
    public bool m_bLeftClick = true;
    
    private bool m_bSwipePressed = false;
    private Vector3 m_vStarSwipePos;
    private Vector3 m_vEndSwipePos;
    private Vector3 m_vSwipeDirection;

    private int m_iNumberOfPoints;
    private int m_iInputMouse = 0;

    public float Sensibility = 0.2f;
    public float m_fHeightSensibility = 0.2f;
    public float m_fWidthSensibility = 0.2f;

    Vector2 firstPressPos;
    Vector2 secondPressPos;
    Vector2 currentSwipe;

    Vector2 firstClickPos;
    Vector2 secondClickPos;

    /// <summary>
    /// Shortest press-to-release distance, in screen pixels as reported by Input, that counts as a
    /// swipe; shorter movements are reported as SD_CLICK.
    /// </summary>
    public float minSwipeLength = 100f;

    public enum Swipe { None, Up, Down, Left, Right }

    /// <summary>
    /// Shared by all instances; the code here only ever resets it to None.
    /// </summary>
    public static Swipe swipeDirection;

	void OnEnable () 
    {
	}

    /// <summary>
    /// Presses that begin before the game starts are not recorded, so a release just after start is
    /// measured from whatever start position was stored last.
    /// </summary>
    void Update()
    {
        if (Ingame_script_handler._Ingame_playerController.GameStarted )
        {
            DetectSwipe();
        }
        
    }

    #region public method ------------------------------------------------------------------
/// <summary>
/// Replaces the handler rather than adding one: the previously stored delegate is removed before
/// the new one is added, and the result is remembered for the next call. Registering A and then B
/// leaves only B, and passing the same handler twice still leaves a single copy.
/// </summary>
public void SetMethodToCall(Callback iCallback)
{
   if(m_cCurrentCallback != null)
   {
       m_cCallback -= m_cCurrentCallback;
   }

   m_cCallback += iCallback;
   m_cCurrentCallback = m_cCallback;
}
#endregion

    public void DetectSwipe()
    {
        // Touch input takes priority and only the first touch is tracked; the mouse branch runs
        // only on frames with no touches.
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);
            if (t.phase == TouchPhase.Began)
            {
                firstPressPos = new Vector2(t.position.x, t.position.y);
            }
            if (t.phase == TouchPhase.Ended)
            {
                secondPressPos = new Vector2(t.position.x, t.position.y);
                // Delta from press to release in pixels; for example, a press at (200, 300) and a
                // release at (350, 360) give (150, 60).
                currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);

                // Short movements count as a tap: a delta of (30, 40) has length 50, which is
                // under the default 100, so only SD_CLICK is sent.
                if (minSwipeLength > currentSwipe.magnitude)
                {
                    swipeDirection = Swipe.None;
                    m_cCallback.Invoke(SWIPE_DIRECTION.SD_CLICK);
                    return;
                }

                // After normalising, the larger absolute component decides the axis, so (150, 60)
                // becomes about (0.93, 0.37) and is reported as SD_RIGHT.
                currentSwipe.Normalize();

                // Quadrants are tested in order, so a zero component falls into the first matching
                // branch. An exact 45-degree diagonal here goes to SD_RIGHT because the comparison
                // is strict.
                if (currentSwipe.y >= 0 && currentSwipe.x >= 0)
                {
                    if (currentSwipe.y > currentSwipe.x)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_UP);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_RIGHT);
                    }
                }
                else if (currentSwipe.y <= 0 && currentSwipe.x >= 0)
                {
                    if (currentSwipe.y * -1f > currentSwipe.x)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_DOWN);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_RIGHT);
                    }
                }
                else if (currentSwipe.y >= 0 && currentSwipe.x <= 0)
                {
                    if (currentSwipe.y > currentSwipe.x * -1f)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_UP);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_LEFT);
                    }
                }
                else if (currentSwipe.y <= 0 && currentSwipe.x <= 0)
                {
                    // For example, (-40, -130) normalises to about (-0.29, -0.96); 0.96 is greater
                    // than 0.29, so SD_DOWN is sent.
                    if (currentSwipe.y * -1f > currentSwipe.x * -1f)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_DOWN);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_LEFT);
                    }
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            // Mouse fallback with the left button; the start position is stored on the frame the
            // button goes down.
            if (Input.GetMouseButtonDown(0))
            {
                firstClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            else
            {
                // Every frame without a fresh button press resets the shared swipeDirection.
                swipeDirection = Swipe.None;
            }

            if (Input.GetMouseButtonUp(0))
            {
                secondClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                currentSwipe = new Vector3(secondClickPos.x - firstClickPos.x, secondClickPos.y - firstClickPos.y);

                // Uses the same threshold and quadrant rules as the touch branch, applied to the
                // mouse positions.
                if (currentSwipe.magnitude < minSwipeLength)
                {
                    swipeDirection = Swipe.None;
                    m_cCallback.Invoke(SWIPE_DIRECTION.SD_CLICK);
                    return;
                }

                currentSwipe.Normalize();

                if (currentSwipe.y >= 0 && currentSwipe.x >= 0)
                {
                    if (currentSwipe.y > currentSwipe.x)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_UP);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_RIGHT);
                    }
                }
                else if (currentSwipe.y <= 0 && currentSwipe.x >= 0)
                {
                    if (currentSwipe.y * -1f > currentSwipe.x)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_DOWN);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_RIGHT);
                    }
                }
                else if (currentSwipe.y >= 0 && currentSwipe.x <= 0)
                {
                    if (currentSwipe.y > currentSwipe.x * -1f)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_UP);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_LEFT);
                    }
                }
                else if (currentSwipe.y <= 0 && currentSwipe.x <= 0)
                {
                    if (currentSwipe.y * -1f > currentSwipe.x * -1f)
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_DOWN);
                    }
                    else
                    {
                        m_cCallback.Invoke(SWIPE_DIRECTION.SD_LEFT);
                    }
                }
                else
                {
                    return;
                }

            }
        }
    }

}

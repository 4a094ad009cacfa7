/*
 * Runs the player's sleigh in a forward-scrolling game. It keeps the sleigh on a grid of six lanes
 * (three columns by two rows), moves it along z every frame and tweens it between lanes when
 * swipes arrive. A click throws a gift at a chimney in range, and trolls in range are scared while
 * the HUD bell is active. A round starts with OnEnable, which calls SetPositions, then Reset, then
 * BeginCountDown; the countdown ends in StartGameAfterCountDown, which sets GameStarted and starts
 * the speed ramp and the troll-scaring loop. SetPositions has to run before Reset or SetMove,
 * because both read the lane table it builds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using System.Collections.Generic;


/// <summary>
/// Gets swipe input through the callback that Reset registers with the Ingame_swipe component on
/// the same GameObject.
/// </summary>
public class Ingame_playerController : MonoBehaviour
{

    #region #### PUBLIC VARIABLES ####


    // Script communication variables

    #region Holder script reference

    [HideInInspector]
    public List<Ingame_chimney> _chimneys;

    /// <summary>
    /// Ice trolls near the track. GetClosetsIcetrold removes each troll it returns from this list,
    /// so a troll is scared at most once.
    /// </summary>
    [HideInInspector]
    public List<Ingame_icetrold> _icetrolds;

    /// <summary>
    /// The object that moves forward in Update and tweens between lanes; its position is also the
    /// distance reference for finding chimneys and trolls.
    /// </summary>
    public Transform _playercontroller;
    /// <summary>
    /// Reset takes the music AudioSource from this transform.
    /// </summary>
    public Transform _playercontroller_root;
    /// <summary>
    /// Reset parents the active santa here at local position zero, so the model follows the
    /// controller.
    /// </summary>
    public Transform _playercontroller_santaParent;
    public GameObject SantaObj;
    /// <summary>
    /// SphereCollider switched on and off by ActivateDeactivat_magnet_collision.
    /// </summary>
    public GameObject trigger_magnet;
    /// <summary>
    /// SphereCollider switched on for one second by Activate_usecookie_collider_short.
    /// </summary>
    public GameObject trigger_usecookie;

    // Player parents

    [HideInInspector]
    public GameObject _santa_child;            // Santa model

    [HideInInspector]
    public GameObject _santa_root;            // To which whom to sayta hooked into

    [HideInInspector]
    public Animator _santa_animator;

    /// <summary>
    /// Gifts spawn here, and ThrowGift measures the chimney distance from this point.
    /// </summary>
    [HideInInspector]
    public Transform _santa_right_hand;

    
    // Present
    [HideInInspector]
    public GameObject _present;

    /// <summary>
    /// Reindeer roots are copied from the active santa's Ingame_santa_objects in Reset.
    /// </summary>
    [HideInInspector]
    public GameObject _reindeer1_root;

    [HideInInspector]
    public GameObject _reindeer2_root;

    [HideInInspector]
    public GameObject _reindeer3_root;

    // Startup
    public GameObject _startchunk;
    
    #endregion


    #region Santa Animations ingame

    /// <summary>
    /// Member names are passed to the Animator with ToString(), so each name must match an Animator
    /// trigger; ThrowGift fires punch.
    /// </summary>
    public enum SantaAnimations_ingame
    {
        punch,
        emotion2,
        idle4
    }
    #endregion

    #region Santa Animations main menu

    public enum SantaAnimations_menu
    {
        punch,
        hit,
        emotion2,
        talk1,
        idle4,
        idle5,
        jumpy,
        emotion3,
        emotion5
    }
    #endregion

    #region Reindeer Ingame Animations

    public enum ReindeerAnimations
    {
        WLObjDeer_Walking,
        WLObjDeer_Running_B,
        WLObjDeer_Looking,
        WLObjDeer_Sleeping,
        WLObjDeer_Drinking 
    }
    #endregion

    #region Reindeer Menu Animations

    public enum ReindeerMenuAnimations
    {
        deer_dance_2E,
        deer_dance_1D,
        deer_dance_1E,
        deer_dance_1B,
        deer_dance_1M,
        deer_dance_2A,
        deer_dance_1G,
        deer_dance_2C
    }

    #endregion

    #region Grinch Anmimations

    public enum GrinchIcetroldAnimations
    {
        troll_idle,
        troll_die,
        troll_attack1,
        troll_run
    }

    #endregion

    //################################
    //       IMPORTANT VARIABLES
    //################################
    public struct Point
    {
        /// <summary>
        /// Grid indices. Reset sets _currentPosition_index to (1, 1) for the middle-bottom start;
        /// SetMove tracks the lane through _Player_Position rather than this struct.
        /// </summary>
        public int x;
        public int y;
        public Point(int px, int py)
        {
            x = px;
            y = py;
        }

    }


    public Point _currentPosition_index;
    /// <summary>
    /// Forward speed in units per second. Reset sets it to 4.0 (tutorial complete) or 3.1, and
    /// IncreaseSpeed raises it in 0.2 steps.
    /// </summary>
    public float santaSpeed;
    /// <summary>
    /// Reset destroys whatever is held here before asking Ingame_santa for the active santa and
    /// storing it again.
    /// </summary>
    public GameObject santa;

    #endregion

    #region #### PRIVATE VARIABLES ####

    // Position
    private float santa_z = 0;
    /// <summary>
    /// Z target for lane tweens. Update sets it to the current z plus the distance covered during
    /// one full tween.
    /// </summary>
    private float distance_leantween = 0;
    private System.Action<bool> callback_delay_leantween_rotate;

    // Transform
    private float degree;

    // Speeds and limits
    public float santaSpeed_moveVertical = 6f;
    public float santaSpeed_moveHorizontal = 8f;
   
    /// <summary>
    /// IncreaseSpeed checks this before adding 0.2, so the speed can settle on or just past 10.
    /// </summary>
    private float santaSpeed_limit = 10f;

    // Rotation values
    private Quaternion upRotation = new Quaternion(-0.2f, 0, 0, 1f);
    private Quaternion downRotation = new Quaternion(0.2f, 0, 0, 1f);
    private Quaternion Rotation_right = new Quaternion(0, 0.2f, 0, 1f);
    private Quaternion Rotation_left = new Quaternion(0, -0.2f, 0, 1f);

    // Leantween
    private float movespeed_leantween = 0.3f;

    // Player Movement
    public enum Player_Movement { rigth, left, up, down, none };

    /// <summary>
    /// The six lane slots; SetPositions gives their world x/y coordinates.
    /// </summary>
    public enum Player_Position { left_top, left_bottom, middle_top, middle_bottom, right_top, right_bottom };

    // Santa rotation
    Vector3 rotation = new Vector3(0, 0, 0);
    Vector3 rotation_default = new Vector3(0, 0, 0);
    #endregion
	

    #region #### PUBLIC VARIABLES ####
    /// <summary>
    /// Set by SetMove but not read anywhere in this class.
    /// </summary>
    public Player_Movement _Player_Movement = Player_Movement.none;
    /// <summary>
    /// The current lane. SetMove changes it only for moves that stay inside the 3x2 grid.
    /// </summary>
    public Player_Position _Player_Position = Player_Position.middle_bottom;
    

    /// <summary>
    /// Maps each lane to a world (x, y). It is rebuilt by SetPositions and read by Reset and
    /// SetMove.
    /// </summary>
    public Dictionary<Player_Position, Vector2> _positions;
    
    /// <summary>
    /// Gates forward motion in Update, swipe handling, and the troll-scaring loop.
    /// </summary>
    public bool GameStarted = false;
    public AudioSource _AudioSource;

    #endregion



    #region Intro count down

    /// <summary>
    /// BeginCountDown steps this down from 3, and Reset sets it back to 3.
    /// </summary>
    public int countDownIndex = 3;
    public Text text_countdown_1;
    public Text text_countdown_2;
    public Text text_countdown_3;
    public Text text_countdown_go;

    #endregion

    public enum Movement { rigth, left, up, down, none };
    public Movement _Movement = Movement.none;


    // Process varaibles
    bool Grinchhorn_corutine_isrunning = false;

    /// <summary>
    /// Component on the active santa that supplies the root, hand, reindeer and present references.
    /// </summary>
    private Ingame_santa_objects santa_script;

    private Ingame_swipe.SWIPE_DIRECTION m_enCurrentDirection;
    


    // Use this for initialization
    void Awake ()
    {
      
        // Both lists start empty each time the component awakes.
        _chimneys = new List<Ingame_chimney>();
        _icetrolds = new List<Ingame_icetrold>();

        // Captures the controller's initial local rotation components as the rest pose; SetMove
        // starts from it and delay_leantween_rotate tweens back to it.
        rotation_default = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);

    }


    // ############# Check the closets Chimney  ###############
    public GameObject GetClosetsChiney(Transform santa)
    {
        // Holds the best candidate so far and stays null when no chimney is in range.
        GameObject item = null;

        if (_chimneys != null)
        {
            if (santa != null)
            {
                // Go through list
                for (int i = _chimneys.Count - 1; i > -1; i--)
                {
                    // The loop runs from the end, so RemoveAt can drop a dead entry without
                    // skipping the next one.
                    Ingame_chimney item_chiney = _chimneys[i];

                    // Destroyed Unity objects compare equal to null, so chimneys destroyed
                    // elsewhere are pruned here.
                    if (item_chiney != null)
                    {
                        // How far the chimney is ahead of the given transform along the travel
                        // axis.
                        float chiney_z = item_chiney.gameObject.transform.position.z - santa.position.z;

                        // Only chimneys 3 to 12 units ahead qualify. Example: santa at z 40 and
                        // chimney at z 50 gives 10, which qualifies; a chimney at z 42 gives 2 and
                        // is skipped.
                        if (chiney_z > 3.0f && chiney_z < 12)
                        {
                            if (item != null)
                            {
                                // Keeps the candidate with the smaller z, which is the nearest
                                // chimney still ahead.
                                if (item.transform.position.z > item_chiney.gameObject.transform.position.z)
                                {
                                    item = item_chiney.gameObject;
                                }
                            }
                            else
                            {
                                item = item_chiney.gameObject;
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("__Ingame_playerController().GetClosetsChiney() -> item == null");
                        _chimneys.RemoveAt(i);
                    }
                } // end loop

                // The chosen chimney leaves the list, so later clicks cannot target it again.
                if (item != null) _chimneys.Remove(item.GetComponent<Ingame_chimney>());
            }
            else
            {
                Debug.Log("__Ingame_playerController().GetClosetsChiney() -> santa == null");
            }
        }
        else
        {
            Debug.Log("__Ingame_playerController().GetClosetsChiney() -> _chimneys == null");
        }


        // Returns null when the list or the santa is null, or when no chimney is 3 to 12 units
        // ahead.
        return item;
    } // eof GetClosetsChiney

    /// <summary>
    /// Checks the distance again, this time from the right hand, with a window of 0 to 12 units.
    /// DeliverGiftAttemt has already removed the chimney from _chimneys before this check runs.
    /// </summary>
    public void ThrowGift(GameObject chimney)
    {
        float chiney_z = chimney.transform.position.z - _santa_right_hand.position.z;

        // where are they agains eahc other?
        if (chiney_z > 0 && chiney_z < 12)
        {
            Ingame_audio_assistant.GetInst().Play_ingame_throw_gift();

            // The punch trigger plays the throwing animation.
            _santa_animator.SetTrigger(SantaAnimations_ingame.punch.ToString());

            // Create Gift and destroy the gameobject after 3 seconds
            var prefab_gift = Resources.Load("prefabs/mics/Present-30") as GameObject;
            // The gift is created at the hand and scaled down. It is then parented to the chimney
            // and snapped to its position, so it appears at the chimney at once and moves with it.
            var gift = Instantiate(prefab_gift, new Vector3(_santa_right_hand.position.x, _santa_right_hand.position.y, _santa_right_hand.position.z), Quaternion.Euler(0, 90, 0));
            gift.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
            gift.transform.parent = chimney.gameObject.transform;

            gift.transform.position = chimney.transform.position;

            // The gift is destroyed after 3 s, and the hit sound plays 0.4 s after the throw
            // sound.
            StartCoroutine(DestroyGift(3, gift));
            StartCoroutine(GiftDeliveredSound(0.4f));

            // Counts the delivery on the HUD and plays the chimney effect.
            Ingame_script_handler._Ingame_hud.DeliverPackage();
            Ingame_script_handler._Ingame_animations.Play_gift_throw_chimney_effect(chimney.transform);
        }
    }


    // Callback method to delay the destroyment
    public IEnumerator DestroyWithDelay(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);

        Destroy(obj);

    }

    /// <summary>
    /// Waits waitTime seconds, then destroys the gift spawned by ThrowGift.
    /// </summary>
    IEnumerator DestroyGift(float waitTime, GameObject gift)
    {
        yield return new WaitForSeconds(waitTime);
        
        Destroy(gift);

    }


    /// <summary>
    /// Plays the chimney hit sound after the delay, so it follows the throw sound.
    /// </summary>
    IEnumerator GiftDeliveredSound(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Ingame_audio_assistant.GetInst().Play_ingame_gift_hit_chimney();
    }

    // ############# Check the closets Icetrolls  ###############
    public List<GameObject> GetClosetsIcetrold(Transform santa)
    {
        // Collects every troll 0 to 7 units ahead of santa and removes each one from _icetrolds as
        // it goes.
        List<GameObject> item = new List<GameObject>();

        // Any exception, such as a null santa, is logged, and the trolls collected so far are
        // still returned.
        try
        {
                    // Go through list
                    for (int i = _icetrolds.Count - 1; i > -1; i--)
                    {
                        Ingame_icetrold item_icetrold = _icetrolds[i];

                        if (item_icetrold != null)
                        {

                            float icetrold_z = item_icetrold.gameObject.transform.position.z - santa.position.z;


                            if (icetrold_z > 0 && icetrold_z < 7)
                            {
                                item.Add(item_icetrold.gameObject);
                                // Removing at index i is fine because the loop runs backwards.
                                _icetrolds.RemoveAt(i);
                            }


                        }

                    } // end loop
        }
        catch (System.Exception ex)
        {
            Debug.Log("Ingame_playerController.GetClosetsIcetrold() - ex:" + ex.Message);
        }
        
        
        return item;
    } // eof GetClosetsIcetrold

    /// <summary>
    /// While GameStarted is true, the loop checks about every 0.3 s plus one frame. When the HUD
    /// bell is active, it scares every troll in range.
    /// </summary>
    public IEnumerator StartCoroutineGrinchorn()
    {
        if (Grinchhorn_corutine_isrunning == false)
        {
            Grinchhorn_corutine_isrunning = true;

            while (GameStarted)
            {
                // 300 * 0.001 gives a 0.3 s wait.
                yield return new WaitForSeconds(300.0f * 0.001f);

              
                if (Ingame_script_handler._Ingame_hud.BellActivated == true)
                {
                    try
                    {
                        if (_playercontroller == null)
                        {
                            Debug.Log("Ingame_playerController.StartCoroutineGrinchorn() -> _playercontroller==null");
                        }
                        else
                        {
                            // Trolls returned here are already off the list, so each one is scared
                            // once.
                            List<GameObject> go = GetClosetsIcetrold(_playercontroller);
                            foreach (GameObject item in go)
                            {
                                ScareGrinch(item);

                            }


                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Errors go to MYErrorHandling, and the loop keeps running.
                        MYErrorHandling.HandleError("Ingame_playerController.StartCoroutineGrinchorn() ex:" + ex.Message);
                    }
                    


                  
                }

                Grinchhorn_corutine_isrunning = false;
                                
                

                yield return null;
            } // end while game is active
        }

        // Reached when GameStarted turns false or the loop was skipped.
        Grinchhorn_corutine_isrunning = false;

    } // end coroutine StartCoroutineGrinchorn()

    /// <summary>
    /// Over 2.5 s, moves the troll 1.5 units along x and up to height 3, and adds a rotation built
    /// from its local rotation components plus 25 on x and z.
    /// </summary>
    public void ScareGrinch(GameObject go)
    {
        Debug.Log("ScareGrinch _> name:"+go.name);

        //Method iTweensetting
        Vector3 move = new Vector3(go.transform.position.x + 1.5f, 3, go.transform.position.z);
        Vector3 rotate = new Vector3(go.transform.localRotation.x + 25, go.transform.localRotation.y, go.transform.localRotation.z + 25);
  
        iTween.MoveTo(go, move, 2.5f);
        iTween.RotateAdd(go, rotate, 2.5f);

        Ingame_audio_assistant.GetInst().Play_menu_powerup_hownclick();

    }

    /// <summary>
    /// Order matters. It stops the speed ramp and music, replaces the santa, resets the speed and
    /// the lane, rewires santa references, swipe input and audio, then optionally resets chunks and
    /// starts the countdown.
    /// </summary>
    public void Reset(bool startCoundownCoroutine, bool resetChunks)
    {
        CancelInvoke("IncreaseSpeed");

        Ingame_audio_assistant.GetInst().StopMuicLooper();


        // Destroy Santa
        if (santa != null) Destroy(santa);

        // Set some variables
        santaSpeed = 4.0f;
        // Sets the countdown back to 3 so BeginCountDown shows the full 3-2-1-GO.
        countDownIndex = 3;

        // Overrides the 4.0 set just above: 4.0 once the tutorial is complete, otherwise 3.1.
        if (Ingame_settings.GetInst().property_toturial_complete)
        {
            santaSpeed = 4.0f;
        }
        else
        {
            santaSpeed = 3.1f;
        }
        


        // Needs SetPositions to have run, or the dictionary lookup throws. Z is set to 0, so the
        // run restarts from the origin.
        Vector2 position = _positions[Player_Position.middle_bottom];
        _playercontroller.transform.position = new Vector3(position.x, position.y, 0);
        _playercontroller.transform.rotation = Quaternion.identity;

        _currentPosition_index = new Point(1, 1);  //  Standardposition Santa


        // ################################################
        //      Santa
        // ################################################
        // Get the active santa
        santa = Ingame_script_handler._Ingame_santa.GetActiveSanta();
        // The active santa must carry Ingame_santa_objects, or the references below fail.
        santa_script = santa.GetComponent<Ingame_santa_objects>();

        // set parents
        _santa_root = santa_script.santa_root;
        _santa_child = santa_script.santa_child;
        _santa_right_hand = santa_script.santa_right_hand.transform;

        // rainders
        _reindeer1_root = santa_script.reindeerRoot_1;
        _reindeer2_root = santa_script.reindeerRoot_2;
        _reindeer3_root = santa_script.reindeerRoot_3;

        
        // Santa
        santa.transform.parent = _playercontroller_santaParent.transform;
        santa.transform.localPosition = new Vector3(0, 0, 0);
        _santa_animator = _santa_child.GetComponent<Animator>();

        // Present
        _present = santa_script.present;

        
        // ------------------------------------------
        //      Reindeers
        // ------------------------------------------
        // Reindeers are already childs from santa root

        // ------------------------------------------
        //    Swipe
        // ------------------------------------------

        // Register callback
        GetComponent<Ingame_swipe>().SetMethodToCall(new Ingame_swipe.Callback(MyCallbackMethod));

        // ------------------------------------------
        //  Sounds
        // ------------------------------------------

        Ingame_audio_assistant.GetInst().source_sfx = _playercontroller.GetComponent<AudioSource>();
        Ingame_audio_assistant.GetInst().source_music = _playercontroller_root.GetComponent<AudioSource>();
        Ingame_audio_assistant.GetInst().source_music.Stop();

        if (Ingame_settings.GetInst().property_music_on)
        {
            Ingame_audio_assistant.GetInst().PlayMusic();
        }
        
        // ------------------------------------------
        // Rotation fix
        // ----------------------------------------

                Vector3 rotationFix = new Vector3(_playercontroller.gameObject.transform.localEulerAngles.x, 0, _playercontroller.gameObject.transform.localRotation.z);
                // Over one second, tweens the controller's y rotation to 0, keeping its x angle.
                iTween.RotateTo(_playercontroller.gameObject, rotationFix, 1.0f);


        // ############ Chunk with Chimneys ################
        if (resetChunks)
        {
            // Resets the chunk manager's chunks when the caller asks for it.
            Ingame_chunk_manager._inst.Reset(true);
        } // end if

        // OnEnable passes false here and starts the countdown itself.
        if (startCoundownCoroutine)
        {
            StartCoroutine(BeginCountDown());
        }

        _Player_Position = Player_Position.middle_bottom;

    } // end Reset()

    /// <summary>
    /// Continues a run after a cookie is used. The cookie collider is on for one second, health is
    /// set to 2, GameStarted is set and the controller is tilted; then the HUD resumes and the
    /// troll loop restarts.
    /// </summary>
    public 
    void ResetAfterUseCookie()
    {

        Activate_usecookie_collider_short();

        _playercontroller.transform.rotation = Quaternion.identity;
                
        Ingame_script_handler._Ingame_hud.count_Health = 2;

        Ingame_script_handler._Ingame_playerController.GameStarted = true;
        _Player_Position = Player_Position.middle_bottom;

        // Tilts by -65 on x, relative to the local rotation components, over 0.15 s.
        LeanTween.rotate(_playercontroller.gameObject, new Vector3(_playercontroller.gameObject.transform.localRotation.x - 65, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z), movespeed_leantween / 2.0f);
        
        Ingame_script_handler._Ingame_hud.ContinueUpdateAfterCookieUse();
        StartCoroutine(StartCoroutineGrinchorn());

    } // eof ResetAfterUseCookie


    /// <summary>
    /// SetPositions must come before Reset, because Reset reads _positions.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("______________________________________________________________OnEnablet_________________________________");

        SetPositions();

        Reset(false, false);

        StartCoroutine(BeginCountDown());
    } // eof OnEnable
   
    void OnDisable()
    {
    }

    /// <summary>
    /// Runs when the countdown ends. It unlocks input and motion, shows the pause button, and
    /// starts the speed ramp and the troll loop.
    /// </summary>
    public void StartGameAfterCountDown()
    {

        GameStarted = true;

        Ingame_script_handler._Ingame_hud.StartGame();

        
        Ingame_script_handler._Ingame_hud.pause_button.gameObject.SetActive(true);
        
        // Start the increase of the speed after some time
        InvokeRepeating("IncreaseSpeed", 20.0f, 11.0f);

        StartCoroutine(StartCoroutineGrinchorn());

    } // end StartGameAfterCountDown

    /// <summary>
    /// Called by InvokeRepeating by name; renaming it would silently stop the ramp.
    /// </summary>
    public void IncreaseSpeed()
    {

        if (santaSpeed < santaSpeed_limit)
        {
            // Increase the speed step by step up to the limit
            santaSpeed += 0.2f;
        }

    } // end IncreaseSpeed

    //####################################
    //  METHOD: ActivateDeactivat_magnet_collision
    //####################################
    public void ActivateDeactivat_magnet_collision(bool activate)
    {
        if(activate)
        {
            trigger_magnet.gameObject.GetComponent<SphereCollider>().enabled = true;
        }
        else
        {
            trigger_magnet.gameObject.GetComponent<SphereCollider>().enabled = false;
        }
    }

    //####################################
    //  METHOD: Activate_usecookie_collider_short
    //####################################
    public void Activate_usecookie_collider_short()
    {
        trigger_usecookie.gameObject.GetComponent<SphereCollider>().enabled = true;
        // Invoke by name turns the collider off one second later.
        Invoke("Deactivate_usecookie_collider_delay", 1.0f);
    }

    void Deactivate_usecookie_collider_delay()
    {
        trigger_usecookie.gameObject.GetComponent<SphereCollider>().enabled = false;
    }


    /// <summary>
    /// Ignores every swipe until GameStarted is true. Directions go to SetMove, and a click tries a
    /// gift delivery.
    /// </summary>
    private void MyCallbackMethod(Ingame_swipe.SWIPE_DIRECTION iDirection)
    {
        if (Ingame_script_handler._Ingame_playerController.GameStarted == true)
        {
            switch (iDirection)
            {
                case Ingame_swipe.SWIPE_DIRECTION.SD_UP:
                    
                    if(Ingame_script_handler._Ingame_playerController.GameStarted == true)
                        SetMove(Player_Movement.up);

                    break;

                case Ingame_swipe.SWIPE_DIRECTION.SD_DOWN:

                    if (Ingame_script_handler._Ingame_playerController.GameStarted == true)
                        SetMove(Player_Movement.down);

                    break;

                case Ingame_swipe.SWIPE_DIRECTION.SD_LEFT:

                    if (Ingame_script_handler._Ingame_playerController.GameStarted == true)
                        SetMove(Player_Movement.left);

                    break;

                case Ingame_swipe.SWIPE_DIRECTION.SD_RIGHT:

                    if (Ingame_script_handler._Ingame_playerController.GameStarted == true)
                        SetMove(Player_Movement.rigth);

                    break;

                case Ingame_swipe.SWIPE_DIRECTION.SD_CLICK:

                    if (Ingame_script_handler._Ingame_playerController.GameStarted == true)
                        DeliverGiftAttemt();

                    break;
            }

        }
    }


    /// <summary>
    /// Finds the nearest chimney 3 to 12 units ahead of the controller. ThrowGift then checks again
    /// from the hand.
    /// </summary>
    private void DeliverGiftAttemt()
    {
        // Method only available when game is started
        GameObject chimey = GetClosetsChiney(_playercontroller);

        if (chimey != null)
        {
            ThrowGift(chimey);
        }
    }

    /// <summary>
    /// Each step falls through to the next. Starting at 3, it shows 3, 2 and 1 for 0.7 s each, then
    /// GO for 0.2 + 0.3 s, which is 2.6 s in total. A lower starting index skips the earlier steps.
    /// </summary>
    IEnumerator BeginCountDown()
    {
        if (countDownIndex == 3)
        {
            text_countdown_3.gameObject.SetActive(true);
            countDownIndex -= 1;
            yield return new WaitForSeconds(0.700f);
        }

        if (countDownIndex == 2)
        {
            text_countdown_3.gameObject.SetActive(false);
            text_countdown_2.gameObject.SetActive(true);
            countDownIndex -= 1;
            yield return new WaitForSeconds(0.700f);
        }

        if (countDownIndex == 1)
        {
            text_countdown_2.gameObject.SetActive(false);
            text_countdown_1.gameObject.SetActive(true);
            countDownIndex -= 1;
            yield return new WaitForSeconds(0.700f);
        }

        if (countDownIndex == 0)
        {
            text_countdown_1.gameObject.SetActive(false);
            text_countdown_go.gameObject.SetActive(true);
            countDownIndex -= 1;
            yield return new WaitForSeconds(0.200f);
        }

        if (countDownIndex == -1)
        {
            // Leaves the index at -2 once the countdown is done.
            countDownIndex -= 1;
        }


        // end count down
        yield return new WaitForSeconds(0.300f);
        text_countdown_go.gameObject.SetActive(false);

        // Start game!!!
        StartGameAfterCountDown();
    }

    /// <summary>
    /// Builds a new dictionary on each call, so the Add calls cannot hit duplicate keys. Columns
    /// sit at x 16.1, 17.18 and 18.2; rows sit at y 0.2 (bottom) and 1.4 (top).
    /// </summary>
    public void SetPositions()
    {
        _positions = new Dictionary<Player_Position, Vector2>();
        _positions.Add(Player_Position.left_top, new Vector2(16.1f, (1.2f + 0.2f)));
        _positions.Add(Player_Position.left_bottom, new Vector2(16.1f, 0.2f));
        _positions.Add(Player_Position.middle_top, new Vector2(17.18f, (1.2f + 0.2f)));
        _positions.Add(Player_Position.middle_bottom, new Vector2(17.18f, 0.2f));

        _positions.Add(Player_Position.right_top, new Vector2(18.2f, (1.2f + 0.2f)));
        _positions.Add(Player_Position.right_bottom, new Vector2(18.2f, 0.2f));
    }

    /// <summary>
    /// Updates the lane and picks a ±30 tilt for the move. A move that would leave the grid, such
    /// as up from a top lane, keeps the lane and the rest rotation but still runs the tweens.
    /// </summary>
    public void SetMove(Player_Movement mo)
    {
        rotation = rotation_default;

        if (mo == Player_Movement.up)
        {
            if (_Player_Position == Player_Position.left_bottom)
            {
                _Player_Position = Player_Position.left_top;
                // Tilts by -30 on x for an upward move.
                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x - 30, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.middle_bottom)
            {
                _Player_Position = Player_Position.middle_top;
                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x - 30, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.right_bottom)
            {
                _Player_Position = Player_Position.right_top;
                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x - 30, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);
            }
        }
        else if (mo == Player_Movement.down)
        {
            if (_Player_Position == Player_Position.left_top)
            {
                _Player_Position = Player_Position.left_bottom;

                // Tilts by +30 on x for a downward move.
                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x + 30, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.middle_top)
            {
                _Player_Position = Player_Position.middle_bottom;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x + 30, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.right_top)
            {
                _Player_Position = Player_Position.right_bottom;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x + 30, _playercontroller.gameObject.transform.localRotation.y, _playercontroller.gameObject.transform.localRotation.z);
            }
        }
        else if (mo == Player_Movement.left)
        {
            if (_Player_Position == Player_Position.right_top)
            {
                _Player_Position = Player_Position.middle_top;

                // Turns by -30 on y for a move to the left.
                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y - 30, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.right_bottom)
            {
                _Player_Position = Player_Position.middle_bottom;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y - 30, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.middle_top)
            {
                _Player_Position = Player_Position.left_top;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y - 30, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.middle_bottom)
            {
                _Player_Position = Player_Position.left_bottom;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y - 30, _playercontroller.gameObject.transform.localRotation.z);
            }
        }
        else if (mo == Player_Movement.rigth)
        {
            if (_Player_Position == Player_Position.left_top)
            {
                _Player_Position = Player_Position.middle_top;

                // Turns by +30 on y for a move to the right.
                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y + 30, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.left_bottom)
            {
                _Player_Position = Player_Position.middle_bottom;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y + 30, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.middle_top)
            {
                _Player_Position = Player_Position.right_top;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y + 30, _playercontroller.gameObject.transform.localRotation.z);
            }
            else if (_Player_Position == Player_Position.middle_bottom)
            {
                _Player_Position = Player_Position.right_bottom;

                rotation = new Vector3(_playercontroller.gameObject.transform.localRotation.x, _playercontroller.gameObject.transform.localRotation.y + 30, _playercontroller.gameObject.transform.localRotation.z);
            }
        }


        // LEAN TWEEN
        LeanTween.cancel(_playercontroller.gameObject);

        
        // After half the move time, the tilt tweens back to the rest pose.
        LeanTween.delayedCall(movespeed_leantween / 2.0f, new System.Action(delay_leantween_rotate));   // rotation back to normal
        LeanTween.rotate(_playercontroller.gameObject, rotation, movespeed_leantween / 2.0f);
        // Targets distance_leantween on z so the tween keeps up with forward motion. Example:
        // speed 4 at z 100 gives a target z of 100 + 4 × 0.3 = 101.2.
        LeanTween.move(_playercontroller.gameObject, new Vector3(_positions[_Player_Position].x , _positions[_Player_Position].y , distance_leantween), movespeed_leantween);
    }

    /// <summary>
    /// Tweens the controller back to rotation_default over 0.15 s.
    /// </summary>
    public void delay_leantween_rotate()
    {
        // rotation back to normal
        LeanTween.rotate(_playercontroller.gameObject, rotation_default, movespeed_leantween / 2.0f);
    }

    // Update is called once per frame
    public void Update ()
    {
        // Does nothing before the countdown ends or while GameStarted is false.
        if (GameStarted == true)
        {

            //Get Santa Z position and increase it
            santa_z = _playercontroller.position.z;
            // Moves forward by speed times frame time; at speed 4 and 0.02 s per frame, that is
            // 0.08 units.
            santa_z += santaSpeed * Time.deltaTime;

            distance_leantween = santa_z + (santaSpeed * movespeed_leantween);

            // Move to the new position
            _playercontroller.position = new Vector3(_playercontroller.position.x, _playercontroller.position.y, santa_z);

            // Escape pauses through the HUD, but only while the game runs.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Ingame_script_handler._Ingame_hud.Pause();
            }

        } // end if game is in progress
    }
}

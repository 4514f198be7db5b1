/*
 * Drives the player's motorbike. Each Update polls the boost and stunt touch buttons, then reads
 * the accelerometer tilt and sets wheel torque and brakes, animator parameters, roll and sideways
 * drift. OnGUI draws the controls, ammo, speed and distance, and saves the high score. Triggers
 * and collisions refill ammo or boost, pay cash through CashHandle, or end the run. A crash sets
 * game_over, swaps in a ragdoll, slows time, and leaves SetGameOver to set game_control.gameOver
 * later. Settings and progress live in the PlayerPrefs keys Sound, Help, Cash and HighScore, and
 * audio plays only while Sound is 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BikeControl : MonoBehaviour
{
    public virtual void Main()
    {
    }

    /// <summary>
    /// Only the front wheel receives motor torque; the rear wheel is used for braking.
    /// </summary>
    public WheelCollider wheel_front;

    public WheelCollider wheel_back;

    public Texture[] Rider_Tex;

    public Texture[] bike1_Tex;

    public Texture[] bike2_Tex;

    public GameObject[] nos_;

    public float tilt_speed;

    public Animator anim;

    public Animator anim_biker;

    public float max_speed;

    public float norm_speed;

    public float brake_torq;

    /// <summary>
    /// Target speed in km/h that the measured speed is held to; it is norm_speed normally and
    /// max_speed while boosting.
    /// </summary>
    public float speed_;

    public float tilt_max;

    public GameObject rg_doll;

    public GameObject rg_doll_rigid;

    public GameObject cur_body_hide;

    public SmoothFollow maincam;

    public GameControl game_control;

    public bool game_over;

    public float m_torq;

    /// <summary>
    /// Latched true once the animator reaches the drivestart state; until then neither drive torque
    /// nor boost is applied.
    /// </summary>
    public bool start_;

    public AudioClip eng_start;

    public AudioClip eng_drive;

    public AudioClip crash_clip;

    public AudioSource cheer;

    /// <summary>
    /// Set while the stunt button is held and the Action state has not started yet. It is consumed
    /// when Action is reached, paying 10 cash once per stunt.
    /// </summary>
    public bool cheer_;

    /// <summary>
    /// Next stunt value sent to the animator's special parameter; it cycles 1, 2, 3, 4, 1.
    /// </summary>
    private int special_action;

    public Texture help_;

    public Texture help_1;

    public BikerControl biker_;

    public bool help_bool;

    /// <summary>
    /// a.x holds the scaled tilt ×100, rounded, and drives sideways drift.
    /// </summary>
    public Vector3 a;

    private float speed_cur;

    /// <summary>
    /// Seconds left after the last payout; while it is positive, car-pass payouts are blocked.
    /// </summary>
    private float cash_time;

    public GUIStyle text_;

    public GUIStyle boost_btn;

    public GUIStyle stunt_btn;

    public GUIStyle punch_btn;

    public GUIStyle kick_btn;

    public GUIStyle shoot_btn;

    public GUIStyle meeter_;

    public GUIStyle meeter_km;

    public GUIStyle ammo_style;

    public GUIStyle boost_style;

    /// <summary>
    /// Boost percentage from 0 to 100. It drains 10 per second while boosting, so a full tank lasts
    /// 10 s.
    /// </summary>
    public float boost_amoutn;

    public GameObject showcash_anim;

    public GameObject showcash_anim10;

    public GameObject showcash_anim15;

    public bool hit_left;

    public bool hit_right;

    public AudioSource ohNo;

    public AudioSource ammo_collect;

    public AudioSource nitros_;

    private float fingerDownTime;

    public int tapCount;

    public float tapTimeWindow;

    public Rect touchZone;

    public bool touchPad;

    /// <summary>
    /// Finger that currently owns the boost button; -1 means none.
    /// </summary>
    public int lastFingerId;

    public float tapTimeDelta;

    public bool Fire_Btn;

    public bool Fire_Btn_down;

    /// <summary>
    /// Reference resolution (1280×800) for the GUI matrix and button placement.
    /// </summary>
    public float Swidth;

    public float Sheight;

    public Vector2 ratio;

    public Rect boostZone;

    public int StunttapCount;

    public float StunttapTimeWindow;

    public Rect StunttouchZone;

    public bool StunttouchPad;

    public int StuntlastFingerId;

    public float StunttapTimeDelta;

    public bool Stunt_Btn;

    public bool Stunt_Btn_down;

    public virtual void Start()
    {
        // The physics start gets a small forward z velocity so the bike is not at rest on the
        // first frame.
        this.speed_ = this.norm_speed;
        Vector3 velocity = rigidbody.velocity;
        velocity.z = 1.2f;
        rigidbody.velocity = velocity;
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            cheer.Play();
            StartCoroutine(BikeEngine());
        }
        // Until the first 100-cash hit the help overlay blinks once a second, starting after 8 s.
        if (PlayerPrefs.GetInt("Help", 0) == 0)
        {
            InvokeRepeating("showhelp", 8, 1);
        }
    }

    public virtual IEnumerator helpPause()
    {
        // WaitForSeconds uses scaled time, so this freezes the game and engine sound 8
        // game-seconds after the call.
        yield return new WaitForSeconds(8);
        help_bool = true;
        audio.Pause();
        Time.timeScale = 0;
    }

    /// <summary>
    /// Called every second by InvokeRepeating, so the help overlay blinks. While help_bool is true,
    /// roll from tilt and the engine-audio restart are also skipped.
    /// </summary>
    public virtual void showhelp()
    {
        if (!help_bool)
        {
            help_bool = true;
        }
        else
        {
            help_bool = false;
        }
    }

    public virtual IEnumerator BikeEngine()
    {
        // Plays the start clip after 1.3 s, then switches to the drive clip 3 s later on the same
        // AudioSource.
        yield return new WaitForSeconds(1.3f);
        audio.clip = eng_start;
        audio.Play();
        yield return new WaitForSeconds(3);
        audio.clip = eng_drive;
        audio.Play();
    }

    public virtual void Update()
    {
        // Keeps the nitro sound silent after a crash.
        if (game_over && PlayerPrefs.GetInt("Sound", 0) == 0 && nitros_.isPlaying)
        {
            nitros_.Stop();
        }
        if (cash_time > 0)
        {
            cash_time -= Time.deltaTime;
        }
        // While paused, the engine audio is paused and the rest of the frame is skipped, including
        // touch polling.
        if (game_control.pause_)
        {
            if (audio.isPlaying)
            {
                audio.Pause();
            }
            return;
        }
        // Touch polling runs first so Fire_Btn and Stunt_Btn reflect this frame's touches.
        StuntButton();
        FireButton();
        if (!audio.isPlaying && !game_over && !help_bool)
        {
            audio.Play();
        }
        // Rigidbody speed in m/s times 3.6 gives km/h.
        float speed = rigidbody.velocity.magnitude * 3.6f;
        speed_cur = speed;
        Vector3 acceleration = Input.acceleration;
        // The tilt is doubled and clamped to unit length.
        Vector3 vector = acceleration * 2;
        if (!(vector.sqrMagnitude <= 1))
        {
            vector.Normalize();
        }
        // Steering strength grows with speed, and is halved from 120 km/h. Example: tilt x 0.5 at
        // 84 km/h gives 0.5×84/140×1.5 = 0.45, so a.x = 45.
        if (speed < 120)
        {
            vector.x = vector.x * speed / this.norm_speed * 1.5f;
        }
        else
        {
            vector.x = vector.x * 0.5f * (speed / this.norm_speed) * 1.5f;
        }
        a.x = Mathf.Round(vector.x * 100);
        // Control only runs before the crash animation flag is set. After a crash the rear wheel
        // brakes hard and spin is cancelled.
        if (!anim.GetBool("crash"))
        {
            // Boost needs the button held, the drive started and boost left.
            if (Fire_Btn && start_ && !(boost_amoutn <= 0))
            {
                boost_amoutn -= Time.deltaTime * 10;
                anim.SetInteger("special", 25);
                anim_biker.SetInteger("special", 25);
                speed_ = this.max_speed;
                if (!help_bool)
                {
                    Vector3 eulerAngles2 = gameObject.transform.eulerAngles;
                    eulerAngles2.z = this.tilt_max * vector.x;
                    gameObject.transform.eulerAngles = eulerAngles2;
                }
                wheel_back.brakeTorque = 0;
                // The boost torque has the same negative sign as normal drive torque.
                wheel_front.motorTorque = -400.5f * this.m_torq;
                // The flames and nitro sound switch on only once the Nitro animator state is
                // playing. Pitch 1.6 marks nitro as active, so the whoosh starts once per boost.
                if (!nos_[0].active)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Nitro"))
                    {
                        nos_[0].active = true;
                        nos_[1].active = true;
                        if (audio.pitch != 1.6f && PlayerPrefs.GetInt("Sound", 0) == 0)
                        {
                            nitros_.Play();
                        }
                        audio.pitch = 1.6f;
                        maincam.distance_set = 4.7f;
                    }
                }
            }
            else
            {
                // On leaving boost, the pitch is restored and the nitro sound stopped, once.
                if (audio.pitch != 1)
                {
                    audio.pitch = 1;
                    if (PlayerPrefs.GetInt("Sound", 0) == 0)
                    {
                        nitros_.Stop();
                    }
                }
            }
            // This speed governor runs after the boost block and sets the final torque for the
            // frame. Below the target speed the front wheel drives at -m_torq; at or above it,
            // both wheels brake at 300 with no torque.
            if (speed < speed_ && start_)
            {
                wheel_back.brakeTorque = 0;
                wheel_front.brakeTorque = 0;
                wheel_front.motorTorque = -1 * m_torq;
            }
            else
            {
                wheel_back.brakeTorque = 300;
                wheel_front.brakeTorque = 300;
                wheel_front.motorTorque = 0;
            }
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.drivestart"))
            {
                start_ = true;
            }
            // Reaching Action with cheer_ armed pays 10, disarms cheer_, and advances
            // special_action to the next stunt, wrapping 4 back to 1.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action") && cheer_)
            {
                if (cheer_)
                {
                    this.CashHandle(10);
                }
                cheer_ = false;
                if (special_action < 4)
                {
                    special_action++;
                }
                else
                {
                    special_action = 1;
                }
            }
            // The stunt only plays while boost is not held.
            if (!Fire_Btn && Stunt_Btn)
            {
                if (special_action <= 4)
                {
                    anim.SetInteger("special", special_action);
                }
                anim_biker.SetInteger("special", special_action);
                if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Action"))
                {
                    cheer_ = true;
                }
                if (!help_bool)
                {
                    Vector3 eulerAngles3 = gameObject.transform.eulerAngles;
                    eulerAngles3.z = this.tilt_max * vector.x;
                    gameObject.transform.eulerAngles = eulerAngles3;
                }
            }
            else
            {
                // With neither stunt nor an active boost, the bike returns to normal: camera
                // distance 4, norm_speed, and no nitro flames.
                if (!Fire_Btn || !(boost_amoutn > 0))
                {
                    maincam.distance_set = 4;
                    if (anim.GetInteger("special") != 0)
                    {
                        // special and Hit are cleared only outside the Blend Tree state. The
                        // biker's reset also waits out MotorbikeShoot so a shot is not cut short.
                        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
                        {
                            anim.SetInteger("special", 0);
                            anim.SetInteger("Hit", 0);
                        }
                    }
                    if (anim_biker.GetInteger("special") != 0)
                    {
                        if (!anim_biker.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.MotorbikeShoot"))
                        {
                            if (!anim_biker.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Blend Tree"))
                            {
                                anim_biker.SetInteger("special", 0);
                                anim_biker.SetInteger("Hit", 0);
                                anim.SetInteger("Hit", 0);
                            }
                        }
                    }
                    wheel_back.motorTorque = 0;
                    speed_ = this.norm_speed;
                    if (!help_bool)
                    {
                        Vector3 eulerAngles4 = gameObject.transform.eulerAngles;
                        // Normal riding rolls harder than stunts or boost. Example: vector.x 0.45
                        // gives (30+10)×0.45 = 18° of roll.
                        eulerAngles4.z = (this.tilt_max + 10) * vector.x;
                        gameObject.transform.eulerAngles = eulerAngles4;
                    }
                    anim.SetFloat("speed", 0);
                    if (nos_[0].active)
                    {
                        nos_[0].active = false;
                        nos_[1].active = false;
                    }
                }
            }
            Vector3 eulerAngles5 = transform.eulerAngles;
            // Yaw is forced to 180 every frame, so physics cannot turn the bike.
            eulerAngles5.y = 180;
            transform.eulerAngles = eulerAngles5;
            Vector3 position = gameObject.transform.position;
            // Drift is a.x/5 units per second. Example: a.x 45 moves 9 units per second, then x is
            // clamped to the road range -6 to 11.
            position.x = gameObject.transform.position.x + Time.deltaTime * a.x / 5;
            gameObject.transform.position = position;
            Vector3 position2 = gameObject.transform.position;
            position2.x = Mathf.Clamp(gameObject.transform.position.x, -6, 11);
            gameObject.transform.position = position2;
            return;
        }
        wheel_back.brakeTorque = 4000;
        wheel_front.motorTorque = 0;
        rigidbody.angularVelocity = Vector3.zero;
    }

    public virtual void OnGUI()
    {
        // After a crash, OnGUI only keeps the nitro sound silent and draws nothing.
        if (game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                nitros_.Stop();
            }
            return;
        }
        if (game_control.pause_)
        {
            return;
        }
        if (game_control.gameOver)
        {
            return;
        }
        // These two are drawn in raw screen pixels, before AutoResize, so they line up with the
        // Awake zones that touch polling uses. Their return values are ignored because presses
        // come from FireButton and StuntButton.
        GUI.Button(StunttouchZone, string.Empty, stunt_btn);
        GUI.Button(touchZone, string.Empty, boost_btn);
        GUI.Label(boostZone, boost_amoutn.ToString("F0") + "%", boost_style);
        AutoResize((int)Swidth, (int)Sheight);
        // RepeatButton returns true on every GUI event while held, so the shoot request repeats
        // for as long as it is pressed.
        if (biker_.ammo_count > 0 && GUI.RepeatButton(new Rect(Swidth - 138, Sheight - 140, 120, 120), string.Empty, shoot_btn))
        {
            anim_biker.SetInteger("Hit", 3);
            anim_biker.SetInteger("special", 5);
        }
        // The fixed 12 matches the refill amount set on an Ammo pickup.
        GUI.Label(new Rect(Swidth / 2 - 184, Sheight - 100, 301, 58), biker_.ammo_count + "/" + 12, ammo_style);
        if (GUI.RepeatButton(new Rect(Swidth - 280, Sheight - 200, 120, 120), string.Empty, punch_btn))
        {
            anim.SetInteger("Hit", 1);
            anim_biker.SetInteger("Hit", 1);
            anim_biker.SetInteger("special", 5);
        }
        if (GUI.RepeatButton(new Rect(Swidth - 145, Sheight - 310, 120, 120), string.Empty, kick_btn))
        {
            anim.SetInteger("Hit", 2);
            anim_biker.SetInteger("Hit", 2);
            anim_biker.SetInteger("special", 5);
        }
        if (help_bool && PlayerPrefs.GetInt("Help", 0) == 0)
        {
            GUI.DrawTexture(new Rect(Swidth - help_.width, 80, help_.width, help_.height), help_);
            GUI.DrawTexture(new Rect(50, Sheight - help_1.height, help_1.width, help_1.height), help_1);
        }
        // Distance is the z position divided by 200, shown as km.
        float distance = gameObject.transform.position.z / 200;
        // The display shows the measured speed until it reaches the target, then the target, so it
        // never shows more than speed_.
        if (speed_cur < speed_)
        {
            GUI.Label(new Rect(Swidth / 2 + 40, Sheight - 240, 205, 42), speed_cur.ToString("F0") + " km/h \n  " + distance.ToString("F0") + " km", meeter_);
        }
        else
        {
            GUI.Label(new Rect(Swidth / 2 + 40, Sheight - 240, 205, 42), speed_.ToString("F0") + " km/h \n  " + distance.ToString("F0") + " km", meeter_);
        }
        // While the run beats the record, the high score is rewritten on every GUI call.
        if (distance > PlayerPrefs.GetFloat("HighScore", 0))
        {
            PlayerPrefs.SetFloat("HighScore", distance);
        }
    }

    /// <summary>
    /// Scales GUI coordinates from the reference size to the real screen. Example: 1920×1200
    /// against 1280×800 gives a scale of 1.5 on both axes.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 vector = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(vector.x, vector.y, 1));
    }

    public virtual void OnTriggerEnter(Collider obj)
    {
        // An Ammo pickup always sets ammo to 12, whatever was left.
        if (obj.gameObject.tag.Equals("Ammo"))
        {
            biker_.ammo_count = 12;
            if (PlayerPrefs.GetInt("Sound", 0) == 0)
            {
                ammo_collect.Play();
            }
        }
        // Boost adds 35, capped at 100. Example: 80 becomes 115, which is clamped to 100; at 100
        // the pickup is ignored.
        if (obj.gameObject.tag.Equals("Boost") && !(boost_amoutn >= 100))
        {
            boost_amoutn += 35;
            if (!(boost_amoutn <= 100))
            {
                boost_amoutn = 100;
            }
        }
    }

    /// <summary>
    /// Only 100, 10 and 15 are handled; any other amount does nothing. Each branch adds to the
    /// stored Cash total, starts the 2 s cash_time lockout, and plays its own popup.
    /// </summary>
    public virtual void CashHandle(int cash)
    {
        if (cash == 100)
        {
            cash_time = 2;
            int total = PlayerPrefs.GetInt("Cash", 0);
            total += 100;
            showcash_anim.SendMessage("PlayAnimation", (object)0);
            // The first 100 payout marks help as seen, stops the blinking and hides the overlay
            // for good.
            if (PlayerPrefs.GetInt("Help", 0) == 0)
            {
                PlayerPrefs.SetInt("Help", 1);
                CancelInvoke("showhelp");
                help_bool = false;
            }
            PlayerPrefs.SetInt("Cash", total);
        }
        if (cash == 10)
        {
            cash_time = 2;
            int total = PlayerPrefs.GetInt("Cash", 0);
            total += 10;
            showcash_anim10.SendMessage("PlayAnimation", (object)0);
            PlayerPrefs.SetInt("Cash", total);
        }
        if (cash == 15)
        {
            cash_time = 2;
            int total = PlayerPrefs.GetInt("Cash", 0);
            total += 15;
            showcash_anim15.SendMessage("PlayAnimation", (object)0);
            PlayerPrefs.SetInt("Cash", total);
        }
    }

    /// <summary>
    /// These flags are consumed by OnTriggerStay, which clears one when it lands a hit so each flag
    /// pays out at most once.
    /// </summary>
    public virtual void HitEnemyLeft()
    {
        hit_left = true;
    }

    public virtual void HitEnemyLeftFalse()
    {
        hit_left = false;
    }

    public virtual void HitEnemyRight()
    {
        hit_right = true;
    }

    public virtual void HitEnemyRightFalse()
    {
        hit_right = false;
    }

    public virtual void OnTriggerStay(Collider ob)
    {
        // For enemies other than cars, the side is decided by x. An enemy left of the bike needs
        // hit_left; one right of it needs hit_right.
        if (ob.gameObject.tag.Equals("Enemy") && !ob.gameObject.name.Contains("Car"))
        {
            if (!(ob.gameObject.transform.position.x >= gameObject.transform.position.x) && hit_left)
            {
                hit_left = false;
                ob.gameObject.SendMessage("GetHit");
                this.CashHandle(100);
            }
            else if (!(ob.gameObject.transform.position.x <= gameObject.transform.position.x) && hit_right)
            {
                hit_right = false;
                ob.gameObject.SendMessage("GetHit");
                this.CashHandle(100);
            }
        }
        // Passing a car pays 100 during a Stunt-tagged state and 15 otherwise. The cash_time
        // lockout allows at most one payout per 2 s.
        if (anim.GetCurrentAnimatorStateInfo(0).IsTag("Stunt") && !(cash_time > 0) && ob.gameObject.name.Contains("Car"))
        {
            this.CashHandle(100);
        }
        if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("Stunt") && !(cash_time > 0) && ob.gameObject.name.Contains("Car"))
        {
            this.CashHandle(15);
        }
    }

    /// <summary>
    /// Runs the same crash sequence as a SideHurdle or Enemy collision. The game_over guard ensures
    /// it runs once.
    /// </summary>
    public virtual void GetHit()
    {
        if (!game_over)
        {
            if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_over)
            {
                audio.loop = false;
                audio.volume = 1;
                audio.clip = crash_clip;
                audio.Play();
            }
            game_over = true;
            cur_body_hide.active = false;
            rg_doll.active = true;
            maincam.target = rg_doll_rigid.transform;
            // The ragdoll inherits the bike's velocity, then both get a forward push of 80 per
            // km/h. Example: at 100 km/h that is a force of 8000 on z.
            rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
            gameObject.rigidbody.velocity = Vector3.zero;
            gameObject.rigidbody.angularVelocity = Vector3.zero;
            rg_doll_rigid.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
            gameObject.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
            // Slow motion; SetGameOver restores normal time.
            Time.timeScale = 0.4f;
            StartCoroutine(SetGameOver());
            anim.SetBool("crash", true);
            // Sent to this object itself, so a Score handler must be on the same GameObject.
            gameObject.SendMessage("Score");
        }
    }

    public virtual void OnCollisionEnter(Collision ob)
    {
        // Only SideHurdle and Enemy contacts crash the bike here; other tags are ignored.
        if (ob.gameObject.tag.Equals("SideHurdle") || ob.gameObject.tag.Equals("Enemy"))
        {
            if (!game_over)
            {
                if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_over)
                {
                    audio.loop = false;
                    audio.volume = 1;
                    audio.clip = crash_clip;
                    audio.Play();
                }
                game_over = true;
                cur_body_hide.active = false;
                rg_doll.active = true;
                maincam.target = rg_doll_rigid.transform;
                rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
                gameObject.rigidbody.velocity = Vector3.zero;
                gameObject.rigidbody.angularVelocity = Vector3.zero;
                rg_doll_rigid.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
                gameObject.rigidbody.AddForce(new Vector3(0, 0, 80) * speed_cur);
                Time.timeScale = 0.4f;
                StartCoroutine(SetGameOver());
                anim.SetBool("crash", true);
                gameObject.SendMessage("Score");
            }
        }
    }

    /// <summary>
    /// Waits use scaled time, so at timeScale 0.4 the 1 s and 3 s waits last about 2.5 s and 7.5 s
    /// of real time. The game-over state is set only after the ad call.
    /// </summary>
    public virtual IEnumerator SetGameOver()
    {
        yield return new WaitForSeconds(1);
        if (PlayerPrefs.GetInt("Sound", 0) == 0 && !game_control.gameOver)
        {
            ohNo.Play();
        }
        yield return new WaitForSeconds(3);
        Time.timeScale = 1;
        AdsManager.SharedObject().ShowInterstitialAd();
        game_control.gameOver = true;
    }

    public virtual void OnCollisionStay(Collision ob)
    {
        // A Hurdle ends the run at once: gameOver is set directly, with no ragdoll, slow motion or
        // delay.
        if (ob.gameObject.tag.Equals("Hurdle") && !game_over)
        {
            game_over = true;
            game_control.gameOver = true;
            anim.SetBool("crash", true);
        }
    }

    public virtual void FireButton()
    {
        int count = Input.touchCount;
        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool inZone = false;
            Vector2 position = touch.position;
            // Touch positions start at the bottom left and GUI rects at the top left, so y is
            // flipped before the hit test.
            position.y = Screen.height - position.y;
            if (touchZone.Contains(position))
            {
                inZone = true;
            }
            // A finger inside the zone that does not own the button takes ownership, and each new
            // claim counts as a tap.
            if (inZone && (lastFingerId == -1 || lastFingerId != touch.fingerId))
            {
                lastFingerId = touch.fingerId;
                if (tapTimeWindow > 0)
                {
                    tapCount++;
                }
                else
                {
                    tapCount = 1;
                    tapTimeWindow = tapTimeDelta;
                }
                if (touch.phase == TouchPhase.Began)
                {
                    Fire_Btn_down = true;
                }
            }
            else
            {
                // Fire_Btn_down stays true only for the frame in which a touch claims the button.
                Fire_Btn_down = false;
            }
            // The button stays held as long as the owning finger is down, even if it slides out of
            // the zone. Ending or cancelling that touch releases it.
            if (lastFingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Fire_Btn = false;
                    Fire_Btn_down = false;
                    lastFingerId = -1;
                }
                else
                {
                    Fire_Btn = true;
                }
            }
        }
    }

    public virtual void Awake()
    {
        Swidth = 1280;
        Sheight = 800;
        // Sizes use only ratio.x so the buttons stay square. Example: a 1920×1200 screen gives
        // ratio 1.5, so touchZone is (10, 986, 180, 180) and the stunt zone sits one button higher
        // at y = 772.
        ratio.x = Screen.width / Swidth;
        ratio.y = Screen.height / Sheight;
        StunttouchZone = new Rect(10, Screen.height - 136 * ratio.x - 136 * ratio.x - 20, 120 * ratio.x, 120 * ratio.x);
        touchZone = new Rect(10, Screen.height - 136 * ratio.x - 10, 120 * ratio.x, 120 * ratio.x);
        boostZone = new Rect(110 * ratio.x + 22, Screen.height - 90 * ratio.x - 10, 170 * ratio.x, 36 * ratio.x);
    }

    /// <summary>
    /// Same claim-and-hold logic as FireButton, with separate state, so boost and stunt can be held
    /// by different fingers at once.
    /// </summary>
    public virtual void StuntButton()
    {
        int count = Input.touchCount;
        for (int i = 0; i < count; i++)
        {
            Touch touch = Input.GetTouch(i);
            bool inZone = false;
            Vector2 position = touch.position;
            position.y = Screen.height - position.y;
            if (StunttouchZone.Contains(position))
            {
                inZone = true;
            }
            if (inZone && (StuntlastFingerId == -1 || StuntlastFingerId != touch.fingerId))
            {
                StuntlastFingerId = touch.fingerId;
                if (StunttapTimeWindow > 0)
                {
                    StunttapCount++;
                }
                else
                {
                    StunttapCount = 1;
                    StunttapTimeWindow = StunttapTimeDelta;
                }
                if (touch.phase == TouchPhase.Began)
                {
                    Stunt_Btn_down = true;
                }
            }
            else
            {
                Stunt_Btn_down = false;
            }
            if (StuntlastFingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    Stunt_Btn = false;
                    Stunt_Btn_down = false;
                    StuntlastFingerId = -1;
                }
                else
                {
                    Stunt_Btn = true;
                }
            }
        }
    }

    /// <summary>
    /// Both finger ids start at -1, meaning no finger owns either button.
    /// </summary>
    public BikeControl()
    {
        this.max_speed = 220;
        this.norm_speed = 140;
        this.brake_torq = 500;
        this.tilt_max = 30;
        this.m_torq = 1050;
        this.special_action = 1;
        this.lastFingerId = -1;
        this.tapTimeDelta = 0.3f;
        this.StuntlastFingerId = -1;
        this.StunttapTimeDelta = 0.3f;
    }
}

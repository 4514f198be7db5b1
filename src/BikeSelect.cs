/*
 * Runs the bike selection screen: an arrow-driven carousel over the biker_ models, a cash readout,
 * and Buy or Play buttons chosen by whether the shown bike is unlocked. The selected index, cash,
 * sound setting and per-bike unlock flags all live in PlayerPrefs, so every read goes straight to
 * stored values and every change persists into the gameplay scene. Start slides in the saved bike,
 * OnGUI redraws the screen and handles clicks on each GUI pass, and loadNext or loadPre leave the
 * scene after hiding the banner ad.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class BikeSelect : MonoBehaviour
{
    public GameObject[] biker_;

    public GUIStyle left_, right_, back_, play_, buy_, cash_;
    public Texture title_;
    public Texture[] title_locked, title_unlocked;
    public Texture loading_;
    public bool load_ = false;
    /// <summary>
    /// Indexed by Bike_Num like biker_, title_locked and title_unlocked, so all four arrays need an
    /// entry for each bike.
    /// </summary>
    public int[] price_;
    /// <summary>
    /// pos_ is the showcase spot; pos_1 and pos_2 sit ten units to either side in x and serve as
    /// the off-stage entry and exit points for the carousel slides.
    /// </summary>
    public Vector3 pos_=new Vector3(0.4f,1,-7), pos_1 = new Vector3(10, 1, -7), pos_2 = new Vector3(-10, 1, -7);
    public GameObject objsound_;
    public AudioClip sound_clip, purchase_sound, selectBike_, buzz_;
    /// <summary>
    /// Design resolution the GUI rects are laid out in; AutoResize scales it to the real screen.
    /// </summary>
    public int Swidth = 1280, Sheight = 800;

    public virtual void Start()
    {
        // Bikes 0 and 1 are marked unlocked on every start, so they never need buying; any other
        // bike with no stored flag reads as locked (0).
        PlayerPrefs.SetInt("BikeLock" + 0, 1);
        PlayerPrefs.SetInt("BikeLock" + 1, 1);
        // A stored Sound value of 0 means sound is on, here and throughout this class.
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
            objsound_.audio.Play();
        // Slides the last selected bike to pos_ over 4 seconds.
        iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num", 0)], pos_, 4);
        StartCoroutine_Auto(soundPlay());
    }

    public virtual IEnumerator soundPlay()
    {
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            yield return new WaitForSeconds(1);
            audio.clip = selectBike_;
            audio.Play();
        }
    }
    public virtual void Update()
    {

        // Escape behaves like the Back button.
        if (Input.GetKeyDown(KeyCode.Escape))
            StartCoroutine_Auto(loadPre());
    }

    public virtual void OnGUI()
    {
        AutoResize(Swidth, Sheight);
        // Once Play is pressed only the loading texture is drawn, which also removes every button
        // for the 0.5 s before the scene changes.
        if (load_)
            GUI.DrawTexture(new Rect(Swidth / 2 - loading_.width / 2, Sheight - loading_.height - 20, loading_.width, loading_.height), loading_);
        else
        {
            // The left arrow is hidden at index 0. It slides the current bike out toward pos_1 (x
            // 10), decrements Bike_Num, places the new bike at pos_2 (x -10) and slides it in;
            // from index 2, bike 2 leaves toward x 10 and bike 1 enters from x -10.
            if (PlayerPrefs.GetInt("Bike_Num", 0) != 0 && GUI.Button(new Rect(50, Sheight / 2 - 49, 93, 98), string.Empty, left_))
            {
                if (PlayerPrefs.GetInt("Sound", 0) == 0)
                {
                    audio.clip = sound_clip;
                    audio.Play();
                }
                iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num", 0)], pos_1, 4);
                PlayerPrefs.SetInt("Bike_Num", PlayerPrefs.GetInt("Bike_Num", 0) - 1);
                biker_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position = pos_2;
                iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num", 0)], pos_, 4);
            }
            // The right arrow is hidden at the last index and mirrors the left one, exiting toward
            // pos_2 and entering from pos_1.
            if (PlayerPrefs.GetInt("Bike_Num", 0) >= biker_.Length - 1)
                ;
            else if (GUI.Button(new Rect(Swidth - 93 - 50, Sheight / 2 - 49, 93, 98), string.Empty, right_))
            {
                if (PlayerPrefs.GetInt("Sound", 0) == 0)
                {
                    audio.clip = sound_clip;
                    audio.Play();
                }
                iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num", 0)], pos_2, 4);
                PlayerPrefs.SetInt("Bike_Num", PlayerPrefs.GetInt("Bike_Num", 0) + 1);
                biker_[PlayerPrefs.GetInt("Bike_Num", 0)].transform.position = pos_1;
                iTween.MoveTo(biker_[PlayerPrefs.GetInt("Bike_Num", 0)], pos_, 4);
            }

            GUI.Label(new Rect(Swidth - 223 - 10, 10, 223, 67), string.Empty + PlayerPrefs.GetInt("Cash", 0), cash_);
            // A BikeLock key that was never stored reads as 0, which counts as locked.
            if (PlayerPrefs.GetInt("BikeLock" + PlayerPrefs.GetInt("Bike_Num", 0), 0) == 0)
            {
				GUI.DrawTexture(new Rect(Swidth/2-title_locked[PlayerPrefs.GetInt("Bike_Num", 0)].width/2, 200, title_locked[PlayerPrefs.GetInt("Bike_Num", 0)].width, title_locked[PlayerPrefs.GetInt("Bike_Num", 0)].height), title_locked[PlayerPrefs.GetInt("Bike_Num", 0)]);
                if (GUI.Button(new Rect(Swidth - 267 - 20, Sheight - 85, 267, 67), string.Empty, buy_))
                {
                    if (PlayerPrefs.GetInt("Sound", 0) == 0)
                    {
                        audio.clip = purchase_sound;
                        audio.Play();
                    }
                    // Price must be strictly below cash: with 500 cash a 500-priced bike plays the
                    // buzz. On success cash is reduced and the bike flagged unlocked, so the next
                    // GUI pass shows Play instead of Buy.
                    if (price_[PlayerPrefs.GetInt("Bike_Num", 0)] < PlayerPrefs.GetInt("Cash", 0))
                    {
                        if (PlayerPrefs.GetInt("Sound", 0) == 0)
                        {
                            audio.clip = purchase_sound;
                            audio.Play();
                        }
                        PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash", 0) - price_[PlayerPrefs.GetInt("Bike_Num", 0)]);

                        PlayerPrefs.SetInt("BikeLock" + PlayerPrefs.GetInt("Bike_Num", 0), 1);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("Sound", 0) == 0)
                        {
                            audio.clip = buzz_;
                            audio.Play();
                        }
                    }
                }
            }
            else
            {
				GUI.DrawTexture(new Rect(Swidth/2-title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)].width/2, 200, title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)].width, title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)].height), title_unlocked[PlayerPrefs.GetInt("Bike_Num", 0)]);
                if (GUI.Button(new Rect(Swidth - 267 - 20, Sheight - 85, 267, 67), string.Empty, play_))
                {
                    if (PlayerPrefs.GetInt("Sound", 0) == 0)
                    {
                        audio.clip = sound_clip;
                        audio.Play();
                    }
                    // Set before the coroutine starts so the next GUI pass switches to the loading
                    // view.
                    load_ = true;
                    StartCoroutine_Auto(loadNext());
                }
            }
            if (GUI.Button(new Rect(20, Sheight - 85, 267, 67), string.Empty, back_))
            {
                if (PlayerPrefs.GetInt("Sound", 0) == 0)
                {
                    audio.clip = sound_clip;
                    audio.Play();
                }
                StartCoroutine_Auto(loadPre());
            }
            // The title image is centred horizontally and anchored to the bottom edge.
            GUI.DrawTexture(new Rect(Swidth / 2 - title_.width / 2, Sheight - title_.height,
                    title_.width, title_.height), title_);
        }

    }
    public virtual IEnumerator loadNext()
    {
        
        // Hides the banner, waits half a second, then loads the gameplay scene by name; Bike_Num
        // stays in PlayerPrefs for that scene to read.
        AdsManager.SharedObject().HideBanner();
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel("gameplay_Harley 2");
    }
    public virtual IEnumerator loadPre()
    {
        
        // Same sequence as loadNext but returns to build index 0.
        AdsManager.SharedObject().HideBanner();
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Scales the GUI matrix per axis from the design size to the real screen: 1920x1200 against
    /// 1280x800 gives 1.5 on both axes, while 1920x1080 gives 1.5 by 1.35 and stretches the layout.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
    }
}

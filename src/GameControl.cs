/*
 * Runs the race session: it activates the bike chosen by the Bike_Num preference and aims the
 * camera at it. It pauses by setting Time.timeScale to 0 from Escape or an on-screen button, and
 * draws the HUD, pause and game-over screens with IMGUI. gameOver is set through GameOver, and en_
 * is the attack slot shared with EnemyBikerAI. All screens are laid out on a 1280 by 800 canvas
 * that AutoResize scales to the real screen.
 */
using UnityEngine;

[System.Serializable]
public class GameControl : MonoBehaviour
{
		public  bool gameOver;
		public  GameObject[] bikes_;
		public SmoothFollow cam_;
		public bool pause_; 			// toggles game pause
		public int Swidth = 1280;			// width of screen
		public int Sheight = 800;		// height of screen
		public Texture pauseMainBg;
		public Texture pause_bg;
		public Texture gameover_bg;
		public GUIStyle pause_btn;
		public GUIStyle cash_;
		public GUIStyle menu_btn;
		public GUIStyle retry_btn;
		public GUIStyle resume_btn;
		public Texture lb_tex;
		public GUIStyle yes_btn;
		public GUIStyle no_btn;
		public GameObject objsound_;
		public GUIStyle textStyle;
        public GUIStyle text_Style;
        public bool play_signin;
        /// <summary>
        /// The free state is the text "null", not a null reference; EnemyBikerAI calls Equals on
        /// this value.
        /// </summary>
        public string en_ = "null";
	
		void Start ()
		{
				AdsManager.SharedObject ().HideBanner ();
				// Bike_Num must be a valid index into bikes_; EnemySpawn reads the same entry.
				bikes_ [(PlayerPrefs.GetInt ("Bike_Num", 0))].active = true;
				if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
				}
				cam_.target = bikes_ [(PlayerPrefs.GetInt ("Bike_Num", 0))].transform;
		}

		void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (pause_ == false && gameOver == false) {
								pause_ = true;
								// With timeScale at 0, deltaTime-driven motion and WaitForSeconds
								// both stall; each pause popup button sets it back to 1 before
								// acting.
								Time.timeScale = 0;
								AdsManager.SharedObject ().ShowBanner ();
						} else if (pause_ == true) {
								pause_ = false;
								Time.timeScale = 1;
						}
				}
		}
		
		public void GameOver ()
		{
				gameOver = true;
		}
	
		void OnGUI ()
		{
				// Must run before drawing so every Rect below is in canvas units.
				AutoResize (Swidth, Sheight);
				if (pause_ == false && gameOver == false) {
						// Cash is read from PlayerPrefs every frame, so changes show at once.
						GUI.Label (new Rect (Swidth - 268, 10, 268, 90), "" + PlayerPrefs.GetInt ("Cash", 0), cash_);
						if (GUI.Button (new Rect (Swidth - 110,115, 90,62), "", pause_btn)) {
								pause_ = true;
								Time.timeScale = 0;
								AdsManager.SharedObject ().ShowBanner ();
						}
				}
				if(pause_ == true)
				PausePopUp();
				if(gameOver == true)
                GameOver_popup();
		}
	
		public void PausePopUp ()
		{			
				GUI.DrawTexture ( new Rect (0,0,Swidth,Sheight), pauseMainBg);
				GUI.DrawTexture (new Rect (0, Sheight / 2 - pause_bg.height / 2, pause_bg.width, pause_bg.height), pause_bg);
            if (GUI.Button (new Rect (144,Sheight/2+80, 267, 67), "", menu_btn)) {
						AdsManager.SharedObject ().HideBanner ();
						Time.timeScale = 1;
						Application.LoadLevel (0);
				}
            if (GUI.Button (new Rect (506,Sheight/2+80, 267, 67), "", retry_btn)) {
						AdsManager.SharedObject ().HideBanner ();
						Time.timeScale = 1;
						Application.LoadLevel (Application.loadedLevelName);
				}
            if (GUI.Button (new Rect (868,Sheight / 2+80, 267, 67), "", resume_btn)) {
						AdsManager.SharedObject ().HideBanner ();
						Time.timeScale = 1;
						pause_ = false;  
				}
		}  
	
		public void GameOver_popup ()
		{
				GUI.DrawTexture ( new Rect (0,0,Swidth,Sheight), pauseMainBg);
				GUI.DrawTexture (new Rect (0, Sheight / 2 - gameover_bg.height / 2,gameover_bg.width, gameover_bg.height), gameover_bg);
				// Distance is the bike's z divided by 200, shown rounded to whole km, so z 3000
				// reads 15 km.
				float distance = (bikes_ [(PlayerPrefs.GetInt ("Bike_Num", 0))].transform.position.z) / 200;
				GUI.Label (new Rect (Swidth / 2, Sheight / 2 + 25, 300, 100), "" + (distance.ToString ("F0")) + " km", textStyle);
                GUI.Label(new Rect(Swidth / 2, Sheight / 2 - 38, 300, 100), "" + (PlayerPrefs.GetFloat("HighScore",0).ToString("F0")) + " km", textStyle);
                if (GUI.Button(new Rect(Swidth / 2 - 267 - 60, Sheight / 2 + 110, 267, 67), "", menu_btn))
                {
                    Application.LoadLevel(0);
                }
                if (GUI.Button(new Rect(Swidth / 2 + 60, Sheight / 2 + 110, 267, 67), "", retry_btn))
                {
						Application.LoadLevel (Application.loadedLevelName);
				} 
		}
		
		public static void AutoResize(int screenWidth, int screenHeight)
		{
				// A 1920 by 1080 screen gives a scale of 1.5 by 1.35.
				Vector2 resizeRatio = new Vector2((float)Screen.width / screenWidth, (float)Screen.height / screenHeight);
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(resizeRatio.x, resizeRatio.y, 1f));
		}
		
}

/*
 * Drives one enemy motorbike that paces itself against the player, swerves between fixed x lanes
 * when something is ahead, and pulls alongside the player to kick. Each Update either brakes to a
 * halt (when destroyed, crashed, the game is over or the player is missing) or drives. When it
 * drives, speedControl sets norm_speed, torque or brakes follow that target, and the
 * EnemyBikerHitAI flag is cleared outside kick animations. AI then either picks a lane for
 * LineChange or claims GameControl.en_, the shared attack slot. A bullet, another enemy or GetHit
 * swaps the body for a ragdoll, and explodeSelf then sets dest_ and retags the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EnemyBikerAI : MonoBehaviour
{
		public WheelCollider wheel_front;
		public WheelCollider wheel_back;
		public GameObject rg_doll;
		public GameObject rg_doll_rigid;
		public GameObject cur_body_hide;
		public GameControl game_control;
		public Animator anim;
		public bool game_over;
		private float speed_cur;
		private NavMeshAgent agent;
		public GameObject target;
		public float speed;
		/// <summary>
		/// Target speed in km/h; speedControl rewrites it every active frame, so the inspector
		/// value matters only before the first one.
		/// </summary>
		public float norm_speed = 140;
		public float m_torq = 500;
		public bool Ai_;
		public bool dest_;
		public float timer_AI;
		private float timer_;
		public Transform w_l;
		public Transform w_r;
		public BikeControl player_control;
		public GameObject player_;
		/// <summary>
		/// Set to 3 s on each obstacle sighting; an attack can begin only once it reaches zero, and
		/// it counts down only while the bike is out of attack range.
		/// </summary>
		private float ai_timer;
		private float ai_timer2;
		public bool hitting;
		public EnemyBikerHitAI hit_bike;
		/// <summary>
		/// Tie-break when both sides are open: true keeps the right side, false the left; the lane
		/// branches in AI set it.
		/// </summary>
		private bool pri_right;
		private bool pri_left;
		public float cur_x;
		public float des_x;
		public AudioClip crash_sound;
		public GameObject explode;
	
		void Start ()
		{
				if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
						audio.Play ();
				}
				game_control = (GameControl)GameObject.FindWithTag ("GameController").GetComponent ("GameControl");
				player_ = GameObject.FindWithTag ("Player");
				player_control = (BikeControl)player_.GetComponent ("BikeControl");
		}

		void Update ()
		{
				// dest_ is set by explodeSelf right after a crash, so a wrecked bike stays pinned
				// here with heavy brakes.
				if (dest_ || game_control.gameOver) {
						gameObject.rigidbody.velocity = Vector3.zero;
						gameObject.rigidbody.angularVelocity = Vector3.zero;
						wheel_back.brakeTorque = 3000;
						wheel_front.brakeTorque = 3000;
						wheel_front.motorTorque = 0;
				} else if (!game_control.gameOver && player_ != null && game_over == false) {
						// Converts m/s to km/h: 40 m/s gives 144 km/h, which against the default
						// target of 140 takes the braking branch.
						float speed_kmh = gameObject.rigidbody.velocity.magnitude * 3.6f;
						speed_cur = speed_kmh;
						speedControl ();
            if (speed_kmh < norm_speed)
            {
									wheel_back.brakeTorque = 0;
									wheel_front.brakeTorque = 0;
									wheel_front.motorTorque = -1 * m_torq;
            }
            else if (speed_kmh >= norm_speed)
            {
	
									wheel_back.brakeTorque = 300;
									wheel_front.brakeTorque = 300;
									wheel_front.motorTorque = 0;
         
            }
            // The hit flag survives only while Kick1 or Kick2 plays, so a kick can strike the
            // player only during its animation.
            if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Kick1")) {
                if (!anim.GetCurrentAnimatorStateInfo (0).IsName ("Base Layer.Kick2")){
                    if (hit_bike.hit_ == true) {
						hit_bike.hit_ = false;
                }
				}
            }
						AI ();
						if (Ai_ == true) {
								LineChange ();
						}
				} else {
						gameObject.rigidbody.velocity = Vector3.zero;
						gameObject.rigidbody.angularVelocity = Vector3.zero;
						wheel_back.brakeTorque = 1000;
						wheel_front.brakeTorque = 1000;
						wheel_front.motorTorque = 0;
				}
		}
		

		/// <summary>
		/// Sets norm_speed from the z gap to the player. Within 2 units it copies the player's
		/// norm_speed. Behind, it adds the gap, so 10 behind a player at 120 gives 130. Ahead, it
		/// subtracts the gap and clamps to between 40 and the player's speed, so 30 ahead gives 90
		/// and 100 ahead gives 40. A gap of exactly 2 matches no branch and keeps the old value.
		/// </summary>
		public void speedControl ()
		{
				if (gameObject.transform.position.z > player_.transform.position.z - 2 && gameObject.transform.position.z < player_.transform.position.z + 2) {
						norm_speed = player_control.norm_speed;
				} else if (gameObject.transform.position.z < player_.transform.position.z - 2) {
						norm_speed = player_control.norm_speed + (player_.transform.position.z - gameObject.transform.position.z); 
				} else if (gameObject.transform.position.z > player_.transform.position.z + 2) {
						float gap = gameObject.transform.position.z - player_.transform.position.z;
						norm_speed = player_control.norm_speed - Mathf.Clamp (gap, 0, player_control.norm_speed);
						norm_speed = Mathf.Clamp (norm_speed, 40, player_control.norm_speed);
				}
		}

		/// <summary>
		/// Rays start 1 unit up: sideways from 1 unit either side reaching 100, and forward from 2
		/// units ahead reaching 150; a ray that hits nothing leaves its distance at 0.
		/// </summary>
		public void AI ()
		{
				RaycastHit rightHit = new RaycastHit ();
				RaycastHit leftHit = new RaycastHit ();
				RaycastHit forwardHit = new RaycastHit ();
				Physics.Raycast (new Vector3 (transform.position.x - 1, transform.position.y + 1, transform.position.z), Vector3.left, out leftHit, 100);
				Physics.Raycast (new Vector3 (transform.position.x + 1, transform.position.y + 1, transform.position.z), Vector3.right, out rightHit, 100);
				Physics.Raycast (new Vector3 (transform.position.x, transform.position.y + 1, transform.position.z + 2), Vector3.forward, out forwardHit, 150);
				bool right = false;
				bool left = false;
				// A forward hit under 35 units (0 meaning none) is an obstacle: lane steering
				// turns on and the attack timer restarts at 3 s.
				if (forwardHit.distance < 35 && forwardHit.distance != 0) {
						Ai_ = true;
						ai_timer = 3;
						ai_timer2 = 2;
						// A side counts as open only when its ray hit something more than 1.5
						// units away.
						if (rightHit.distance > 1.5f) {
								right = true;
						}
						if (leftHit.distance > 1.5f) {
								left = true;
						}
						if (left == true) {
								if (right == true) {
										if (pri_right == true) {
												left = false;
										} else {
												right = false;
										}
								}
						}
						// Lane bands on cur_x: near 4.5 go to 0 if left is open or 8.5 if right
						// is; 8 to 18.5 return to 4.5 and favour left next; near 0 go to -4 or
						// 4.5; -10 to -3.5 return to 0 if right is open and favour right next. So
						// with cur_x 4.5, both sides open and pri_right false, right is dropped
						// and des_x becomes 0.
						if (cur_x > 4 && cur_x < 5 && left == true) {
								des_x = 0;
						} else if (cur_x > 4 && cur_x < 5 && right == true) {
								des_x = 8.5f;
						} else if (cur_x < 18.5f && cur_x > 8) {
	                    des_x = 4.5f;
	                    pri_right = false;
	                    pri_left = true;
						} else if (cur_x > -1 && cur_x < 1 && left == true) {
								des_x = -4;
						} else if (cur_x > -1 && cur_x < 1 && right == true) {
								des_x = 4.5f;
						} else if (cur_x > -10 && cur_x < -3.5f) {
	                    if (right == true) {
	                        des_x = 0;
	                        pri_right = true;
	                        pri_left = false;
	                    }
						}
				} else {
						// Attack only within 5 z units of the player, after the obstacle timer has
						// expired, and while en_ is free ("null") or already holds this bike's
						// name.
						if (gameObject.transform.position.z > player_.transform.position.z - 5
						    && gameObject.transform.position.z < player_.transform.position.z + 5
						    && ai_timer <= 0
						    && (game_control.en_.Equals (gameObject.name) || game_control.en_.Equals ("null"))) {
								Ai_ = false;
								game_control.en_ = gameObject.name;
								// From the right, slide toward 1.3 right and 1 ahead of the player
								// at 3 units/s; once inside that and 0 to 2 units ahead, close to
								// 1 right and 0.7 ahead and set Hit to 1. The next block mirrors
								// this on the left with Hit 2.
								if (gameObject.transform.position.x > player_.transform.position.x + 1.3f) {
										gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (player_.transform.position.x + 1.3f, gameObject.transform.position.y, player_.transform.position.z + 1), 3 * Time.deltaTime);
								} else if (gameObject.transform.position.x <= player_.transform.position.x + 1.3f) {
										if (gameObject.transform.position.x > player_.transform.position.x) {
												if (gameObject.transform.position.z > player_.transform.position.z) {
														if (gameObject.transform.position.z < player_.transform.position.z + 2) {
																gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (player_.transform.position.x + 1, gameObject.transform.position.y, player_.transform.position.z + 0.7f), 3 * Time.deltaTime);
																anim.SetInteger ("Hit", 1);
														}
												}
										}
								}

								if (gameObject.transform.position.x < player_.transform.position.x - 1.3f) {
										gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (player_.transform.position.x - 1.3f, gameObject.transform.position.y, player_.transform.position.z + 1), 3 * Time.deltaTime);
								} else if (gameObject.transform.position.x >= player_.transform.position.x - 1.3f) {
										if (gameObject.transform.position.x < player_.transform.position.x) {
												if (gameObject.transform.position.z > player_.transform.position.z) {
														if (gameObject.transform.position.z < player_.transform.position.z + 2) {
																gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (player_.transform.position.x - 1, gameObject.transform.position.y, player_.transform.position.z + 0.7f), 3 * Time.deltaTime);
																anim.SetInteger ("Hit", 2);
														}
												}
										}
								}
						} else {
								// Leaving attack range frees the slot if this bike holds it and stops
								// the kick; the obstacle timer counts down only here.
								Ai_ = true;
								if (game_control.en_.Equals (gameObject.name)) {
										game_control.en_ = "null";
								}
								anim.SetInteger ("Hit", 0);
								if (ai_timer > 0) {
										ai_timer -= Time.deltaTime;
								}
						}
				}
                            if (ai_timer2 > 0)
                            {
                    ai_timer2 -= Time.deltaTime;
                }
		}
	
		/// <summary>
		/// Slides x toward des_x at 3 units per second, so moving from 4.5 to 0 takes 1.5 s; the
		/// result goes to cur_x for the next AI call.
		/// </summary>
		public void LineChange ()
		{
				gameObject.transform.position = Vector3.MoveTowards (gameObject.transform.position, new Vector3 (des_x, gameObject.transform.position.y, gameObject.transform.position.z), 3 * Time.deltaTime);
				cur_x = gameObject.transform.position.x;        
		}
	
		void LateUpdate ()
		{
				if (game_over == false) {
				}

		}



		/// <summary>
		/// A bullet crashes the bike only once, due to the game_over check, pays 100 via the
		/// player's CashHandle message and starts explodeSelf; touching an enemy crashes it with no
		/// reward, sound or explosion.
		/// </summary>
		void OnTriggerEnter (Collider ob)
		{
				if (ob.gameObject.tag.Equals ("Bullet") && game_over == false) {
						game_over = true;
						cur_body_hide.active = false;
						rg_doll.active = true;
						// The ragdoll takes the bike's velocity before the bike is zeroed;
						// swapping these lines would hand it zero.
						rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
						gameObject.rigidbody.velocity = Vector3.zero;
						gameObject.rigidbody.angularVelocity = Vector3.zero;
						rg_doll_rigid.rigidbody.AddForce (new Vector3 (0, 0, 80) * speed_cur, ForceMode.Force);
						gameObject.rigidbody.AddForce (new Vector3 (0, 0, 80) * speed_cur, ForceMode.Force);
						StartCoroutine (explodeSelf ());
						anim.SetBool ("crash", true);
						game_control.en_ = "null";
						player_.SendMessage ("CashHandle", 100);
						if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
								audio.clip = crash_sound;
								audio.loop = false;
								audio.Play ();
						}
				} else if (ob.gameObject.tag.Equals ("Enemy")) {
						game_over = true;
						cur_body_hide.active = false;
						rg_doll.active = true;
						rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
						gameObject.rigidbody.velocity = Vector3.zero;
						gameObject.rigidbody.angularVelocity = Vector3.zero;
						rg_doll_rigid.rigidbody.AddForce (new Vector3 (0, 0, 80) * speed_cur, ForceMode.Force);
						gameObject.rigidbody.AddForce (new Vector3 (0, 0, 80) * speed_cur, ForceMode.Force);
						anim.SetBool ("crash", true);
						game_control.en_ = "null";
				}
		}

		public void GetHit ()
		{
				game_over = true;
				cur_body_hide.active = false;
				rg_doll.active = true;
				rg_doll_rigid.rigidbody.velocity = gameObject.rigidbody.velocity;
				gameObject.rigidbody.velocity = Vector3.zero;
				gameObject.rigidbody.angularVelocity = Vector3.zero;
				rg_doll_rigid.rigidbody.AddForce (new Vector3 (0, 0, 80) * speed_cur, ForceMode.Force);
				gameObject.rigidbody.AddForce (new Vector3 (0, 0, 80) * speed_cur, ForceMode.Force);
				if (PlayerPrefs.GetInt ("Sound", 0) == 0) {
						audio.clip = crash_sound;
						audio.loop = false;
						audio.Play ();
				}
				StartCoroutine (explodeSelf ());
				anim.SetBool ("crash", true);
				game_control.en_ = "null";
		}
		/// <summary>
		/// While touching the player with the hit flag armed, the flag is consumed before GetHit is
		/// sent, so one kick lands once.
		/// </summary>
		public void OnTriggerStay (Collider ob)
		{
				if (ob.gameObject.tag.Equals ("Player")) {
						if(hit_bike.hit_ == true){
								hit_bike.hit_ = false;
								ob.gameObject.SendMessage ("GetHit");
						}
				}
		}

		public void StraightLine ()
		{
				w_l.localEulerAngles = new Vector3 (w_l.localEulerAngles.x, Mathf.LerpAngle (w_l.localEulerAngles.y, 0, Time.deltaTime * 4), w_l.localEulerAngles.z);
				w_r.localEulerAngles = new Vector3 (w_r.localEulerAngles.x, Mathf.LerpAngle (w_r.localEulerAngles.y, 0, Time.deltaTime * 4), w_r.localEulerAngles.z);
				gameObject.transform.localEulerAngles = new Vector3 (gameObject.transform.localEulerAngles.x, Mathf.LerpAngle (gameObject.transform.localEulerAngles.y, -90, Time.deltaTime * 2), gameObject.transform.localEulerAngles.z);
				gameObject.transform.eulerAngles = new Vector3 (0, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
				gameObject.transform.eulerAngles = new Vector3 (gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, 0);
		}

		public void LineChangeleft ()
		{
				gameObject.transform.localEulerAngles = new Vector3 (gameObject.transform.localEulerAngles.x, Mathf.LerpAngle (gameObject.transform.localEulerAngles.y, -100, Time.deltaTime * 1), gameObject.transform.localEulerAngles.z);
						
		}

		public void LineChangeright ()
		{
				gameObject.transform.localEulerAngles = new Vector3 (gameObject.transform.localEulerAngles.x, Mathf.LerpAngle (gameObject.transform.localEulerAngles.y, -80, Time.deltaTime * 1), gameObject.transform.localEulerAngles.z);
						
		}

		/// <summary>
		/// Sets dest_ at once, so the next Update brakes the wreck to a stop, then retags the
		/// object CarDestroy after 0.8 s.
		/// </summary>
		public IEnumerator explodeSelf ()
		{
				gameObject.rigidbody.mass = 50;
				dest_ = true;
				yield return new WaitForSeconds (0.8f);
				gameObject.tag = "CarDestroy";
		}

}

/*
 * Drives an opponent car: Update applies torque below a 40 km/h cap, runs AI on a timer to pick a
 * lane target, and LineChange slides the car toward it while the steering helpers turn the wheel
 * models and body. GameControl's gameOver switches it to full braking, and dest_ halts it once it
 * is destroyed. Bullet hits from collisions or triggers count down power_, and the last one starts
 * explodeSelf.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Opponent_AI : MonoBehaviour
{
	public WheelCollider[] wheels_;

	public Transform w_l;

	public Transform w_r;

	public bool game_over;

	public float m_torq;

	public float timer_AI;

	/// <summary>
	/// Counts down to the next AI decision; it starts at 0, so the first decision comes on the
	/// first active frame.
	/// </summary>
	private float timer_;

	public GameControl game_control;

	public bool Ai_;

	public bool dummy;

	public bool dest_;

	/// <summary>
	/// Hits to survive: with 3, two bullets bring it to 1 and the third explodes the car.
	/// </summary>
	public int power_ = 3;

	private float cur_x;

	/// <summary>
	/// Lane target on x; it starts at the spawn x, which keeps the car in its lane until AI picks
	/// another.
	/// </summary>
	private float des_x;

	public GameObject explode;

	public Opponent_AI()
	{
		power_ = 3;
	}

	public virtual void Awake()
	{
		game_control = (GameControl)GameObject.FindGameObjectWithTag("GameController").GetComponent("GameControl");
	}

	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("Sound", 0) == 0)
		{
			GetComponent<AudioSource>().Play();
		}
		cur_x = gameObject.transform.position.x;
		des_x = gameObject.transform.position.x;
	}

	public virtual void Update()
	{
		if (dest_)
		{
			return;
		}
		// Metres per second times 3.6 gives km/h, so the cap below is 40 km/h.
		float speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
		if (!game_control.gameOver)
		{
			if (Ai_)
			{
				if (!(timer_ <= 0f))
				{
					timer_ -= Time.deltaTime;
				}
				else
				{
					timer_ = timer_AI;
					AI();
				}
			}
			LineChange();
			if (speed < 40f)
			{
				wheels_[0].motorTorque = m_torq;
				wheels_[1].motorTorque = m_torq;
			}
			else
			{
				wheels_[0].motorTorque = 0f;
				wheels_[1].motorTorque = 0f;
			}
		}
		else
		{
			// After game over all four wheels brake, so wheels_ needs at least four entries.
			wheels_[0].motorTorque = 0f;
			wheels_[1].motorTorque = 0f;
			wheels_[0].brakeTorque = 100f;
			wheels_[1].brakeTorque = 100f;
			wheels_[2].brakeTorque = 100f;
			wheels_[3].brakeTorque = 100f;
			if (PlayerPrefs.GetInt("Sound", 0) == 0 && GetComponent<AudioSource>().isPlaying)
			{
				GetComponent<AudioSource>().Stop();
			}
		}
	}

	public virtual void AI()
	{
		RaycastHit rightHit = default(RaycastHit);
		RaycastHit leftHit = default(RaycastHit);
		Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Vector3.left, out leftHit, 100f);
		Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Vector3.right, out rightHit, 100f);
		// A side counts as free only when its ray, cast 1 unit up, hit something more than 4.5
		// units away.
		bool rightFree = rightHit.distance > 4.5f;
		bool leftFree = leftHit.distance > 4.5f;
		// More than 0.75 right of centre with the left free, the car heads back to x 0; the next
		// check mirrors this for the left side.
		if (cur_x > 0.75f && leftFree)
		{
			des_x = 0f;
			return;
		}
		if (cur_x < -0.75f && rightFree)
		{
			des_x = 0f;
			return;
		}
		// Yields 0 or 1; a blocked right falls through to the left, and with both sides blocked
		// des_x is kept.
		int direction = UnityEngine.Random.Range(0, 2);
		if (direction > 0 && rightFree)
		{
			des_x = 3.5f;
		}
		else if (leftFree)
		{
			des_x = -3.5f;
		}
	}

	public virtual void LineChange()
	{
		// Moves 0.2*deltaTime of the remaining gap per frame: at 60 fps, going from x 0 toward
		// 3.5, the first step is about 0.012.
		float newX = Mathf.Lerp(gameObject.transform.position.x, des_x, Time.deltaTime * 0.2f);
		Vector3 position = gameObject.transform.position;
		position.x = newX;
		gameObject.transform.position = position;
		cur_x = gameObject.transform.position.x;
		// Beyond 0.75 either side of the target the car steers toward it; inside that band it
		// straightens.
		if (cur_x > des_x + 0.75f)
		{
			LineChangeleft();
		}
		else if (cur_x < des_x - 0.75f)
		{
			LineChangeright();
		}
		else
		{
			StraightLine();
		}
	}

	public virtual void StraightLine()
	{
		float leftAngle = Mathf.LerpAngle(w_l.localEulerAngles.y, 0f, Time.deltaTime * 4f);
		Vector3 localEulerAngles = w_l.localEulerAngles;
		localEulerAngles.y = leftAngle;
		w_l.localEulerAngles = localEulerAngles;
		float rightAngle = Mathf.LerpAngle(w_r.localEulerAngles.y, 0f, Time.deltaTime * 4f);
		Vector3 localEulerAngles2 = w_r.localEulerAngles;
		localEulerAngles2.y = rightAngle;
		w_r.localEulerAngles = localEulerAngles2;
		// The body eases back to yaw -90, and world x and z tilt are zeroed outright every frame.
		float bodyAngle = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -90f, Time.deltaTime * 2f);
		Vector3 localEulerAngles3 = gameObject.transform.localEulerAngles;
		localEulerAngles3.y = bodyAngle;
		gameObject.transform.localEulerAngles = localEulerAngles3;
		Vector3 eulerAngles = gameObject.transform.eulerAngles;
		eulerAngles.x = 0f;
		gameObject.transform.eulerAngles = eulerAngles;
		Vector3 eulerAngles2 = gameObject.transform.eulerAngles;
		eulerAngles2.z = 0f;
		gameObject.transform.eulerAngles = eulerAngles2;
	}

	public virtual void LineChangeleft()
	{
		float leftAngle = Mathf.LerpAngle(w_l.localEulerAngles.y, -30f, Time.deltaTime * 2f);
		Vector3 localEulerAngles = w_l.localEulerAngles;
		localEulerAngles.y = leftAngle;
		w_l.localEulerAngles = localEulerAngles;
		float rightAngle = Mathf.LerpAngle(w_r.localEulerAngles.y, -30f, Time.deltaTime * 2f);
		Vector3 localEulerAngles2 = w_r.localEulerAngles;
		localEulerAngles2.y = rightAngle;
		w_r.localEulerAngles = localEulerAngles2;
		float bodyAngle = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -100f, Time.deltaTime);
		Vector3 localEulerAngles3 = gameObject.transform.localEulerAngles;
		localEulerAngles3.y = bodyAngle;
		gameObject.transform.localEulerAngles = localEulerAngles3;
	}

	public virtual void LineChangeright()
	{
		// Right turns ease the wheels toward +30 at deltaTime, half the left-turn rate, and ease
		// the body toward -80.
		float leftAngle = Mathf.LerpAngle(w_l.localEulerAngles.y, 30f, Time.deltaTime);
		Vector3 localEulerAngles = w_l.localEulerAngles;
		localEulerAngles.y = leftAngle;
		w_l.localEulerAngles = localEulerAngles;
		float rightAngle = Mathf.LerpAngle(w_r.localEulerAngles.y, 30f, Time.deltaTime);
		Vector3 localEulerAngles2 = w_r.localEulerAngles;
		localEulerAngles2.y = rightAngle;
		w_r.localEulerAngles = localEulerAngles2;
		float bodyAngle = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -80f, Time.deltaTime);
		Vector3 localEulerAngles3 = gameObject.transform.localEulerAngles;
		localEulerAngles3.y = bodyAngle;
		gameObject.transform.localEulerAngles = localEulerAngles3;
	}

	public virtual void OnCollisionEnter(Collision obj)
	{
		if (obj.gameObject.tag.Equals("Player"))
		{
			// Contact with the Player stops the car dead; Hit_Brake then sets game_over a second
			// later.
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			StartCoroutine(Hit_Brake());
		}
		// The dest_ check keeps hits on a wreck from starting explodeSelf again.
		if (obj.gameObject.tag.Equals("Bullet") && !dest_)
		{
			if (power_ > 1)
			{
				power_--;
			}
			else
			{
				StartCoroutine(explodeSelf());
			}
		}
	}

	public virtual void OnTriggerEnter(Collider obj)
	{
		if (obj.gameObject.tag.Equals("Bullet") && !dest_)
		{
			if (power_ > 1)
			{
				power_--;
			}
			else
			{
				StartCoroutine(explodeSelf());
			}
		}
	}

	public virtual IEnumerator explodeSelf()
	{
		// dest_ also stops Update and the torque is cut, so the wreck gets no torque or steering after this.
		gameObject.GetComponent<Rigidbody>().mass = 50f;
		dest_ = true;
		wheels_[0].motorTorque = 0f;
		wheels_[1].motorTorque = 0f;
		UnityEngine.Object.Instantiate(explode, gameObject.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(0.8f);
		// The tag changes 0.8 s after the explosion spawns; until then the object keeps its
		// previous tag.
		gameObject.tag = "CarDestroy";
	}

	public virtual IEnumerator Hit_Brake()
	{
		yield return new WaitForSeconds(1f);
		game_over = true;
	}
}

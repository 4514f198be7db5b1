/*
 * Runs the same lane-changing driver with no game-over check, no damage and no sound. Each frame
 * it may run AI on its timer, eases toward the chosen lane and applies torque up to 120 km/h.
 * Touching the Player zeroes its motion and sets game_over after one second.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Opponent_AI_Main : MonoBehaviour
{
	public WheelCollider[] wheels_;

	public Transform w_l;

	public Transform w_r;

	public bool game_over;

	public float m_torq;

	public float timer_AI;

	/// <summary>
	/// Public, so the inspector can delay the first AI decision; after each decision it resets to
	/// timer_AI.
	/// </summary>
	public float timer_;

	public bool Ai_;

	private float cur_x;

	/// <summary>
	/// Lane target x; Start sets it to the spawn x, so the car holds its line until AI runs.
	/// </summary>
	private float des_x;

	public Opponent_AI_Main()
	{
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		cur_x = gameObject.transform.position.x;
		des_x = gameObject.transform.position.x;
	}

	public virtual void Update()
	{
		// Metres per second times 3.6 gives km/h; the cap below is 120 km/h.
		float speed = GetComponent<Rigidbody>().velocity.magnitude * 3.6f;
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
		if (speed < 120f)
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

	public virtual void AI()
	{
		RaycastHit rightHit = default(RaycastHit);
		RaycastHit leftHit = default(RaycastHit);
		Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Vector3.left, out leftHit, 100f);
		Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Vector3.right, out rightHit, 100f);
		// Each side is free only when its ray, cast 1 unit above the pivot, hit something more
		// than 4.5 units away.
		bool rightFree = rightHit.distance > 4.5f;
		bool leftFree = leftHit.distance > 4.5f;
		// When the car is off centre by more than 0.75 and the side toward centre is free, the
		// target snaps back to x 0 before any random choice.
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
		// Gives 0 or 1 with equal odds; a blocked right falls back to left, and with both sides
		// blocked the old target stays.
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
		// At 30 fps the step is deltaTime*0.2, about 0.0067 of the gap, so going from x 0 toward
		// -3.5 the car moves about 0.023.
		float newX = Mathf.Lerp(gameObject.transform.position.x, des_x, Time.deltaTime * 0.2f);
		Vector3 position = gameObject.transform.position;
		position.x = newX;
		gameObject.transform.position = position;
		cur_x = gameObject.transform.position.x;
		// The car is more than 0.75 right of its target, so it steers left.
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
		// Straightening eases the wheels twice as fast as the body, then zeroes world x and z
		// tilt.
		float leftAngle = Mathf.LerpAngle(w_l.localEulerAngles.y, 0f, Time.deltaTime * 4f);
		Vector3 localEulerAngles = w_l.localEulerAngles;
		localEulerAngles.y = leftAngle;
		w_l.localEulerAngles = localEulerAngles;
		float rightAngle = Mathf.LerpAngle(w_r.localEulerAngles.y, 0f, Time.deltaTime * 4f);
		Vector3 localEulerAngles2 = w_r.localEulerAngles;
		localEulerAngles2.y = rightAngle;
		w_r.localEulerAngles = localEulerAngles2;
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
		float leftAngle = Mathf.LerpAngle(w_l.localEulerAngles.y, 30f, Time.deltaTime);
		Vector3 localEulerAngles = w_l.localEulerAngles;
		localEulerAngles.y = leftAngle;
		w_l.localEulerAngles = localEulerAngles;
		float rightAngle = Mathf.LerpAngle(w_r.localEulerAngles.y, 30f, Time.deltaTime);
		Vector3 localEulerAngles2 = w_r.localEulerAngles;
		localEulerAngles2.y = rightAngle;
		w_r.localEulerAngles = localEulerAngles2;
		// Right turns aim the body at -80, mirroring the -100 used for left turns around the
		// straight -90.
		float bodyAngle = Mathf.LerpAngle(gameObject.transform.localEulerAngles.y, -80f, Time.deltaTime);
		Vector3 localEulerAngles3 = gameObject.transform.localEulerAngles;
		localEulerAngles3.y = bodyAngle;
		gameObject.transform.localEulerAngles = localEulerAngles3;
	}

	public virtual void OnCollisionEnter(Collision obj)
	{
		if (obj.gameObject.tag.Equals("Player"))
		{
			// The hit zeroes linear and angular velocity; torque resumes on the next Update, since
			// nothing here stops it.
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			StartCoroutine(Hit_Brake());
		}
	}

	public virtual IEnumerator Hit_Brake()
	{
		yield return new WaitForSeconds(1f);
		game_over = true;
	}
}

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerControl : MonoBehaviour {

	public Text debugText;
	public float thrust = 10f;
	public float spinSpeed = 0.5f;

	private Rigidbody rb;
	private GameObject Thruster;
	private ParticleSystem ps;
	private ParticleSystem thrusterPs;
	private float lift;
	private int wait;
	private int isAlive = 1;
	
	// Use this for initialization
	void Start () {
		Thruster = GameObject.Find ("Thruster");
		rb = GetComponent<Rigidbody> ();
		ps = GetComponent<ParticleSystem> ();
		thrusterPs = Thruster.GetComponent<ParticleSystem> ();

		// we always need to rotate forward a bit to looking like flying
		rb.AddRelativeForce(Vector3.forward * 1000f);
		debugText.text = string.Empty;
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {

		float Horizontal = Input.GetAxis ("Horizontal");
		float Vertical = Input.GetAxis("Vertical");
		float Rotate = Input.GetAxis ("Rotate");
		float Jump = Input.GetAxis ("Jump");

		// We need to calculate how our plane will act
		// in the air, since its simulated flight.
		// Here are the components defined:
		// X value = sideways slip velocity
		// Y value = vertical air speed
		// Z speed = forward air speed
		float x = Vector3.Dot (transform.right.normalized, rb.velocity);
		float y = Vector3.Dot (transform.up.normalized, rb.velocity);
		float z = Vector3.Dot (transform.forward.normalized, rb.velocity);
		
		Vector3 control = new Vector3( Vertical, Horizontal, Rotate);
		
		// For the purposes of our plane,
		// pitch rotation = Up/Down = Vertical = X
		// yaw rotation = Left/Right = Horizontal = Y
		// and roll rotation = Rotation = Z
		rb.AddRelativeTorque (control * spinSpeed * isAlive);

		// lift is a function of speed
		if (z < 5) {
			lift = 0f;
		} else if (z < 20) {
			// Lift climbs from 2.5 at z = 5 to just under 10 near z = 20, then stays at 10.
			lift = z/2;
		} else {
			lift = 10;
		}

		Vector3 liftForce = new Vector3 (0, lift, Jump * thrust);
		rb.AddRelativeForce(liftForce * isAlive);

		// Thruster puffs stop after a crash even if Jump is still held, because isAlive is 0.
		if ((isAlive != 0) && (Jump != 0)) {
			thrusterPs.Emit(10);
		}

		// reduce spinning out too slowly
		if ((Horizontal == 0.0f) && (Vertical == 0.0f) && (Rotate == 0.0f) && (isAlive == 1)){
			// With no input, each step keeps 90% of the spin, so after 10 steps about 35% is left.
			rb.angularVelocity = rb.angularVelocity * 0.9f;
		}

		drag (x, 0.25f, 1);
		drag (y, 0.9f, 2);
		// Forward drag is tiny, so top speed is set mostly by thrust; with thrust 10 and Jump 1,
		// speed levels off near 10/0.001 = 10000.
		drag (z, 0.001f, 3);
		debugText.text = "airspeed" + z + "\nLift" + lift + "\nwait:" + wait + " " + rb.velocity.magnitude;

		// wait a while after you crash to load a new scene.
		if (isAlive == 0) 
		{
			// The restart countdown only advances while the wreck is almost still, and it keeps
			// its count if the body moves again.
			if (rb.velocity.magnitude <= 0.01f) 
			{
				// After 100 still physics steps the scene reloads, which is 2 seconds at Unity's
				// default 0.02 s step.
				if (wait >= 100) 
				{
					SceneManager.LoadScene ("Main");
				} 
				else 
				{
					wait += 1;
				}
			}
		}
	}

	// be boom  and respawn, ya?
	void OnCollisionEnter(Collision collision)
	{
		if(isAlive == 1) 
		{
			explode ();
			// isAlive is also a force multiplier, so 0 cuts every player torque and force, and the
			// check above stops a second burst.
			isAlive = 0;
		}
	}

	// gib yourself
	void explode()
	{
		ps.startSpeed = 20f;
		ps.Emit (50);
		// The burst uses speed 20; later emission particles use 2.
		ps.startSpeed = 2f;
		var emission = ps.emission;
		emission.enabled = true;
	}

	// because it's my script, and I want a bit of extra realism
	void drag(float speed, float drag, int direction)
	{
		Vector3 dragForce = new Vector3 (0, 0, 0);
		switch (direction) {
		case 1: // sideways slip
			dragForce = new Vector3 (speed * drag, 0, 0); // left and right
			break;
		case 2: // Air brakes on wings
			dragForce = new Vector3 (0, speed * drag, 0); // up and down 
			break;
		case 3:
			dragForce = new Vector3 (0, 0, speed * drag);
			break;
		default:
			break;
		}

		// do the drag
		rb.AddRelativeForce (-dragForce);

	}
}

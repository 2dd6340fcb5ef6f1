// does Unity's part: builds the Main scene, calls the script's messages, runs the physics steps
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs PlayerControl without the engine: Load rebuilds a one-plane scene and calls Start, Step
/// calls FixedUpdate and then moves the plane through one 0.02 s step, and Main drives both from
/// standard input. Axis values and the scene list are static, so axes set on one line stay in force
/// on later lines, and Load has to clear the scene before rebuilding it.
/// </summary>
public static class Host {

	// each line: "Axis=value ... steps"
	static void Main () {
		var player = Load ();
		for (string line; (line = Console.ReadLine ()) != null;) {
			var words = line.Split (' ');
			// Every word but the last sets an axis, so a line holding only a step count keeps the
			// earlier axis values.
			foreach (var word in words[..^1])
				Input.axes[word.Split ('=')[0]] = float.Parse (word.Split ('=')[1]);
			for (int i = int.Parse (words[^1]); i > 0; i--) {
				Step (player);
				// The reload happens inside the step loop, so the remaining steps of this line run
				// on the fresh plane.
				if (SceneManager.loaded != null) {
					Console.WriteLine ("loaded " + SceneManager.loaded);
					player = Load ();
				}
			}
			Console.WriteLine (player.debugText.text + "\nheight " + player.transform.position.y + " thruster " + GameObject.Find ("Thruster").GetComponent<ParticleSystem> ().particleCount + " explosion " + player.GetComponent<ParticleSystem> ().particleCount);
		}
	}

	public static PlayerControl Load () {
		GameObject.scene.Clear ();
		SceneManager.loaded = null;
		new GameObject ("Thruster").AddComponent<ParticleSystem> ();
		var plane = new GameObject ("Plane");
		plane.transform.position = new (0, 10, 0);
		plane.AddComponent<Rigidbody> ();
		plane.AddComponent<ParticleSystem> ();
		var player = plane.AddComponent<PlayerControl> ();
		player.debugText = new GameObject ("Text").AddComponent<Text> ();
		Call (player, "Start");
		return player;
	}

	// one 0.02 s physics step
	public static void Step (PlayerControl player) {
		Call (player, "FixedUpdate");
		var t = player.transform;
		var rb = player.GetComponent<Rigidbody> ();
		var spin = rb.angularVelocity * 0.02f;
		t.right = Turn (t.right, spin);
		t.up = Turn (t.up, spin);
		t.forward = Turn (t.forward, spin);
		rb.velocity += new Vector3 (0, -9.81f * 0.02f, 0);
		// Landing calls OnCollisionEnter only when the step began in the air; a fall at -1000 from
		// height 10 moves about 20 down, is clamped to 0 and collides once, while a plane already
		// resting on the ground does not collide again.
		bool flying = t.position.y > 0;
		t.position += rb.velocity * 0.02f;
		if (t.position.y <= 0) {
			t.position.y = 0;
			rb.velocity = rb.angularVelocity = new ();
			if (flying)
				Call (player, "OnCollisionEnter", new Collision ());
		}
	}

	// small-angle turn, then normalized
	static Vector3 Turn (Vector3 axis, Vector3 spin) => (axis + new Vector3 (spin.y * axis.z - spin.z * axis.y, spin.z * axis.x - spin.x * axis.z, spin.x * axis.y - spin.y * axis.x)).normalized;

	// Unity calls the private messages by name
	static void Call (PlayerControl player, string message, params object[] args) => typeof (PlayerControl).GetMethod (message, BindingFlags.NonPublic | BindingFlags.Instance).Invoke (player, args);
}

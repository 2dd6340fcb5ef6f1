/*
 * Drives PlayerControl through Host.Load and Host.Step and checks its debug text, velocities and
 * particle counts against fixed numbers; the axes are static, so the constructor clears them
 * before each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerControlTests {

	public PlayerControlTests () { Input.axes.Clear (); }

	static int Puffs () => GameObject.Find ("Thruster").GetComponent<ParticleSystem> ().particleCount;

	[Theory]
	[InlineData (-18, 0)]
	[InlineData (-8, 6)]
	[InlineData (10, 10)]
	public void StartPushesAndLiftFollowsAirspeed (int change, int lift) {
		var player = Host.Load ();
		Assert.Equal ("", player.debugText.text);
		// Start is expected to leave a forward speed of 20, so -18 gives airspeed 2 with lift 0,
		// -8 gives 12 with lift 6, and 10 gives 30 with lift 10.
		player.GetComponent<Rigidbody> ().velocity += Vector3.forward * change;
		Host.Step (player);
		Assert.StartsWith ("airspeed" + (20 + change) + "\nLift" + lift + "\n", player.debugText.text);
	}

	[Fact]
	public void JumpThrustsAndPuffs () {
		var player = Host.Load ();
		Input.axes["Jump"] = 1;
		for (int i = 0; i < 10; i++)
			Host.Step (player);
		Assert.InRange (player.GetComponent<Rigidbody> ().velocity.z, 21.9f, 22f);
		Assert.Equal (100, Puffs ());
	}

	[Fact]
	public void StickTurnsAndSpinFades () {
		var player = Host.Load ();
		var rb = player.GetComponent<Rigidbody> ();
		Input.axes["Vertical"] = 1;
		Input.axes["Horizontal"] = 0.5f;
		Input.axes["Rotate"] = -1;
		Host.Step (player);
		Assert.Equal (new Vector3 (0.01f, 0.005f, -0.01f), rb.angularVelocity);
		Input.axes.Clear ();
		Host.Step (player);
		// With the stick released, each component must drop to 0.9 of its value in a single step.
		Assert.Equal (new Vector3 (0.009f, 0.0045f, -0.009f), rb.angularVelocity);
	}

	[Fact]
	public void CrashExplodesOnceAndReloads () {
		var player = Host.Load ();
		var ps = player.GetComponent<ParticleSystem> ();
		player.GetComponent<Rigidbody> ().velocity = new (0, -1000, 0);
		Host.Step (player);
		Assert.Equal ((50, 2f, true), (ps.particleCount, ps.startSpeed, ps.emission.enabled));
		// with Jump held it falls again: no puffs, the count holds, no second burst
		Input.axes["Jump"] = 1;
		player.transform.position = new (0, 1, 0);
		for (int i = 0; i < 123; i++)
			Host.Step (player);
		// The Main request must come on exactly the 124th step after the crash step.
		Assert.Null (SceneManager.loaded);
		Host.Step (player);
		// Host.Load is not called here, so ps and Puffs still read the old plane and the old
		// Thruster.
		Assert.Equal (("Main", 50, 0), (SceneManager.loaded, ps.particleCount, Puffs ()));
	}
}

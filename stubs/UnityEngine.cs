// stands in for the Unity engine: the members PlayerControl calls, and state the example drives
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new (0, 0, 1);
		public float magnitude => System.MathF.Sqrt (Dot (this, this));
		/// <summary>
		/// A zero vector gives NaN components here, whereas Unity returns the zero vector when the
		/// magnitude is tiny.
		/// </summary>
		public Vector3 normalized => this * (1 / magnitude);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a) => a * -1;
		public static Vector3 operator * (Vector3 a, float b) => new (a.x * b, a.y * b, a.z * b);
	}

	public class Transform {
		public Vector3 position, right = new (1, 0, 0), up = new (0, 1, 0), forward = Vector3.forward;
	}

	public class GameObject {
		// the example clears it on each load
		public static List<GameObject> scene = new ();
		public string name;
		public Transform transform = new ();
		List<Component> components = new ();
		public GameObject (string name) { this.name = name; scene.Add (this); }
		public static GameObject Find (string name) => scene.Find (o => o.name == name);
		public T GetComponent<T> () where T : Component => components.Find (c => c is T) as T;
		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component { }
	public class Collision { }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		// local to world, force mode Force on mass 1 over one 0.02 s step
		Vector3 World (Vector3 local) => (transform.right * local.x + transform.up * local.y + transform.forward * local.z) * 0.02f;
		public void AddRelativeForce (Vector3 force) { velocity += World (force); }
		public void AddRelativeTorque (Vector3 torque) { angularVelocity += World (torque); }
	}

	public class ParticleSystem : Component {
		public class EmissionModule { public bool enabled; }
		public float startSpeed;
		public int particleCount;
		public EmissionModule emission = new ();
		public void Emit (int count) { particleCount += count; }
	}

	public static class Input {
		public static Dictionary<string, float> axes = new ();
		/// <summary>
		/// An axis that was never set reads 0 here, whereas Unity throws for an axis not defined in
		/// its input settings.
		/// </summary>
		public static float GetAxis (string axisName) => axes.GetValueOrDefault (axisName);
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// the scene last asked for
		public static string loaded;
		/// <summary>
		/// Only records the name, unlike Unity, which loads the scene.
		/// </summary>
		public static void LoadScene (string sceneName) { loaded = sceneName; }
	}
}

// Stand-in for the Unity engine: the members the game's scripts call, and the player loop that the host
// (example/) drives frame by frame. No rendering: a ray meets spheres, an agent walks straight.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine {
	public class Object {
		public string name;
		/// <summary>
		/// Only null counts as false here; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool (Object o) => o != null;
	}

	public class GameObject : Object {
		public static readonly List<GameObject> all = new ();	// the open scene's objects (stand-in only)
		public GameObject parent;	// stand-in only: Unity keeps the hierarchy on Transform
		public string tag = "Untagged";
		public Transform transform;
		internal readonly List<Component> components = new ();
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add (this);
		}

		/// <summary>
		/// Turning an object off calls no OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) {
				wake ();
			}
		}

		internal void wake () {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour> ().ToList ()) {
				m.wake ();
			}
			foreach (GameObject g in all.Where (g => g.parent == this && g.activeSelf).ToList ()) {
				g.wake ();
			}
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new () {
			// Adding a component calls nothing here. Unity runs Awake and OnEnable at once on an
			// active object, while this stub waits for the object's next activation or the scene
			// load.
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) => all.Find (g => g.name == name && g.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position, forward = new (0, 0, 1);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal void call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);

		internal void wake () {
			if (!awoken) {
				awoken = true;
				call ("Awake");
			}
			if (enabled) {
				call ("OnEnable");
			}
		}

		public void Invoke (string method, float time) => Engine.invokes.Add ((this, method, Time.time + time, 0));
		public void InvokeRepeating (string method, float time, float repeatRate) => Engine.invokes.Add ((this, method, Time.time + time, repeatRate));
		public void CancelInvoke () => Engine.invokes.RemoveAll (i => i.who == this);
		public void CancelInvoke (string method) => Engine.invokes.RemoveAll (i => i.who == this && i.method == method);
		public static void print (object message) => Console.WriteLine (message);
	}

	// Stand-in only: the player loop. The host advances play a frame at a time.
	public static class Engine {
		public const float step = 1 / 30f;
		internal static readonly List<(MonoBehaviour who, string method, float at, float every)> invokes = new ();

		public static void play (float seconds) {
			for (int n = (int)Math.Round (seconds / step); n > 0; n--) {
				frame ();
			}
		}

		public static void frame () {
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (var i in invokes.Where (i => i.at <= Time.time).ToList ()) {
				if (invokes.Remove (i)) {
					if (i.every > 0) {
						invokes.Add ((i.who, i.method, i.at + i.every, i.every));
					}
					i.who.call (i.method);
				}
			}
			List<MonoBehaviour> fresh;
			while ((fresh = live<MonoBehaviour> ().Where (m => m.enabled && !m.started).ToList ()).Count > 0) {
				foreach (MonoBehaviour m in fresh) {
					m.started = true;
					m.call ("Start");
				}
			}
			foreach (MonoBehaviour m in live<MonoBehaviour> ().ToList ()) {
				if (m.started && m.enabled && m.gameObject.activeInHierarchy) {
					m.call ("Update");
				}
			}
			foreach (NavMeshAgent a in live<NavMeshAgent> ().Where (a => a.enabled)) {
				a.move ();
			}
			Input.down.Clear ();
			SceneManagement.SceneManager.apply ();
		}

		internal static IEnumerable<T> live<T> () => GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ());
	}

	public static class Time {
		public static float deltaTime, time, timeSinceLevelLoad, timeScale = 1;
	}

	public enum KeyCode { F, Z }

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new ();
		public static void press (KeyCode key) => down.Add (key);	// stand-in only: the host's key press
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new (a.x * d, a.y * d, a.z * d);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public float magnitude => (float)Math.Sqrt (Dot (this, this));
		public Vector3 normalized => this * (1 / magnitude);
	}

	public class Collider : Component {
		public float radius = 1;	// a sphere around its object
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = default;
			Vector3 d = direction.normalized;
			foreach (Collider c in Engine.live<Collider> ()) {
				Vector3 o = c.transform.position - origin;
				float along = Vector3.Dot (o, d), miss = Vector3.Dot (o, o) - along * along;
				float at = along - (float)Math.Sqrt (Math.Max (0, c.radius * c.radius - miss));
				if (along > 0 && miss <= c.radius * c.radius && at <= maxDistance) {
					maxDistance = at;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Animator : Behaviour { }

	public class AnimationState {
		public float speed = 1;
	}

	public class Animation : Behaviour {
		readonly Dictionary<string, AnimationState> states = new ();
		string playing;
		public AnimationState this [string name] => states.TryGetValue (name, out AnimationState s) ? s : states [name] = new AnimationState ();
		/// <summary>
		/// Play always returns true and never ends, so IsPlaying stays true until another Play.
		/// Unity returns false for a clip it lacks and stops a non-looping clip when it finishes.
		/// </summary>
		public bool Play (string animation) {
			playing = animation;
			return true;
		}
		public bool IsPlaying (string name) => playing == name;
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		/// <summary>
		/// Plays nothing; Unity's plays the clip once.
		/// </summary>
		public void PlayOneShot (AudioClip clip) { }
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Random {
		static readonly System.Random dice = new ();
		/// <summary>
		/// NextDouble never reaches 1, so maxInclusive itself never comes out, while Unity's float
		/// Range can return it.
		/// </summary>
		public static float Range (float minInclusive, float maxInclusive) => minInclusive + (float)dice.NextDouble () * (maxInclusive - minInclusive);
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> store = new ();
		/// <summary>
		/// Values live only in memory for the run; Unity saves them between runs.
		/// </summary>
		public static int GetInt (string key) => store.GetValueOrDefault (key) is int i ? i : 0;
		public static float GetFloat (string key) => store.GetValueOrDefault (key) is float f ? f : 0;
		public static void SetInt (string key, int value) => store [key] = value;
		public static void SetFloat (string key, float value) => store [key] = value;
		public static bool HasKey (string key) => store.ContainsKey (key);
		public static void DeleteAll () => store.Clear ();
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public float fillAmount = 1;
	}
}

namespace UnityEngine.AI {
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public Vector3 destination;

		internal void move () {
			Vector3 way = destination - transform.position;
			float reach = speed * Time.deltaTime;
			transform.position = way.magnitude <= reach ? destination : transform.position + way.normalized * reach;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		static int active, next = -1;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;	// the host builds the scene here
		public static Scene GetActiveScene () => new Scene { buildIndex = active };
		public static void LoadScene (int sceneBuildIndex) => next = sceneBuildIndex;

		internal static void apply () {	// at the end of the frame, as in Unity
			if (next < 0) {
				return;
			}
			active = next;
			next = -1;
			GameObject.all.Clear ();
			Engine.invokes.Clear ();
			Time.timeSinceLevelLoad = 0;
			sceneLoaded?.Invoke (GetActiveScene (), LoadSceneMode.Single);
			foreach (GameObject g in GameObject.all.Where (g => g.parent == null && g.activeSelf).ToList ()) {
				g.wake ();
			}
		}
	}
}

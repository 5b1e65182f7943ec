// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts call, and the host's side (Host) that the start and the tests drive. It draws nothing and
// plays no sound; what the game shows or plays is written to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator == (Object a, Object b) {
			return ReferenceEquals(a, b) || (a is null || a.destroyed) && (b is null || b.destroyed);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object o) {
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode () {
			return base.GetHashCode();
		}

		public static void Destroy (GameObject obj, float t = 0.0f) {
			Host.doomed.Add((obj, Time.time + t));
		}

		public static void DontDestroyOnLoad (GameObject obj) {
			Host.kept.Add(obj);
		}

		/// <summary>
		/// Copies the object and its components' fields; the copy wakes at once.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = original.transform.localScale;
			foreach(Component c in original.components){
				copy.AddComponent(c.copy());
			}
			return copy;
		}

		public static T[] FindObjectsOfType<T> () where T : Component {
			return Host.objects.Where(o => o.active).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		public Transform transform;
		internal bool active = true;
		internal bool inScene = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The host's way to add a component whose fields are already set, as a scene sets them.
		/// </summary>
		public T AddComponent<T> (T component) where T : Component {
			component.gameObject = this;
			components.Add(component);
			if(active && inScene){
				component.awake();
			}
			return component;
		}

		public void SetActive (bool value) {
			active = value;
			if(value && inScene){
				components.ForEach(c => c.awake());
			}
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Host.objects.Where(o => o.active && o.tag == tag).ToArray();
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
	}

	public class Transform {

		public Vector3 position;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
		public Quaternion rotation;
		public GameObject gameObject;
	}

	public class Component : Object {

		public GameObject gameObject;
		public bool enabled = true;
		internal bool awoken, started;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}

		/// <summary>
		/// A new component with this one's public fields, as Instantiate copies what a scene holds.
		/// </summary>
		internal virtual Component copy () {
			Component c = (Component)Activator.CreateInstance(GetType());
			foreach(FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)){
				f.SetValue(c, f.GetValue(this));
			}
			return c;
		}

		internal void awake () {
			if(!awoken){
				awoken = true;
				call("Awake");
			}
		}

		internal object call (string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class MonoBehaviour : Component {

		public static void print (object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine (IEnumerator routine) {
			Host.step(new Host.Routine { owner = this, body = routine });
		}
	}

	public class Collider : Component {}

	public class Renderer : Component {

		public Material material = new Material();

		internal override Component copy () {
			Renderer r = (Renderer)base.copy();
			r.material = new Material { color = material.color };
			return r;
		}
	}

	public class Material {

		public Color color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}

	public class AudioClip : Object {

		public float length;
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public float volume = 1.0f;
		public bool loop, playOnAwake;
		float end = -1.0f;

		public bool isPlaying {
			get { return end >= 0.0f && (loop || Time.time < end); }
		}

		void Awake () {
			if(playOnAwake){
				Play();
			}
		}

		public void Play () {
			end = Time.time + clip.length;
			Console.WriteLine("sound " + clip.name + (loop ? " looping" : "") + " at volume " + volume);
		}

		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound " + clip.name + " once");
		}
	}

	public static class AudioListener {

		public static float volume = 1.0f;
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {

		public static float time, deltaTime, timeScale = 1.0f;
	}

	public static class Random {

		static System.Random generator = new System.Random();

		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}

		public static float value {
			get { return (float)generator.NextDouble(); }
		}
	}

	public static class Mathf {

		public static float PingPong (float t, float length) {
			float r = t % (length * 2.0f);
			return length - Math.Abs(r - length);
		}

		public static float Clamp01 (float value) {
			return Math.Clamp(value, 0.0f, 1.0f);
		}
	}

	public struct Vector2 {

		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0.0f);
		}
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			float d = Distance(current, target);
			return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
		}

		public override string ToString () {
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Quaternion {}

	public struct Color {

		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red {
			get { return new Color(1.0f, 0.0f, 0.0f, 1.0f); }
		}

		public static Color green {
			get { return new Color(0.0f, 1.0f, 0.0f, 1.0f); }
		}

		public override string ToString () {
			return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
		}
	}

	public static class Gizmos {

		public static Color color;

		public static void DrawLine (Vector3 from, Vector3 to) {
			Console.WriteLine("gizmo line " + from + " to " + to + " " + color);
		}
	}

	public static class Application {

		public static void OpenURL (string url) {
			Console.WriteLine("open " + url);
		}
	}

	public static class PlayerPrefs {

		internal static Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static int GetInt (string key, int defaultValue = 0) {
			return values.TryGetValue(key, out object v) ? (int)v : defaultValue;
		}

		public static void SetString (string key, string value) {
			values[key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			return values.TryGetValue(key, out object v) ? (string)v : defaultValue;
		}

		public static void DeleteAll () {
			values.Clear();
		}
	}

	public static class Screen {

		public static int sleepTimeout;
	}

	public static class SleepTimeout {

		public const int NeverSleep = -1;
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {

		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>
	/// Touches and keys come in from the Host. As on a phone, the mouse is simulated from the first
	/// touch: down when it begins, up when it ends.
	/// </summary>
	public static class Input {

		internal static Touch[] touchesThisFrame = new Touch[0];
		internal static KeyCode? keyThisFrame;
		internal static bool keyWentDown;
		public static Vector3 mousePosition;

		public static Touch[] touches {
			get { return touchesThisFrame; }
		}

		public static bool GetKeyDown (KeyCode key) {
			return keyWentDown && keyThisFrame == key;
		}

		public static bool GetMouseButtonDown (int button) {
			return touchesThisFrame.Length > 0 && touchesThisFrame[0].phase == TouchPhase.Began;
		}

		public static bool GetMouseButtonUp (int button) {
			return touchesThisFrame.Length > 0 && touchesThisFrame[0].phase == TouchPhase.Ended;
		}
	}

	public struct Ray {

		public Vector3 origin;
	}

	public struct RaycastHit {

		public Transform transform;
	}

	/// <summary>
	/// Looks straight down: screen x and y are world x and z.
	/// </summary>
	public class Camera {

		public static Camera main = new Camera();

		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray { origin = new Vector3(position.x, 0.0f, position.y) };
		}
	}

	public static class Physics {

		/// <summary>
		/// Hits the highest object with a Collider whose x-z box (position +- localScale / 2)
		/// holds the point.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			foreach(GameObject o in Host.objects){
				Vector3 p = o.transform.position;
				Vector3 s = o.transform.localScale;
				if(o.active && o.GetComponent<Collider>() != null
					&& Math.Abs(ray.origin.x - p.x) <= s.x / 2.0f && Math.Abs(ray.origin.z - p.z) <= s.z / 2.0f
					&& (hitInfo.transform == null || p.y > hitInfo.transform.position.y)){
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	/// <summary>
	/// The host's side: the scene, frames, input, scene loads and gizmos.
	/// </summary>
	public static class Host {

		internal class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal float until;
			internal int frame;
		}

		/// <summary>
		/// Builds the named scene in place of a scene file.
		/// </summary>
		public static Action<string> loader;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<(GameObject obj, float time)> doomed = new List<(GameObject, float)>();
		static List<Routine> routines = new List<Routine>();
		internal static string activeScene = "", sceneToLoad;
		static int frameCount;

		/// <summary>
		/// An object outside the scene, for Instantiate: its components don't wake.
		/// </summary>
		public static GameObject Prefab (string name) {
			GameObject prefab = new GameObject(name) { inScene = false };
			objects.Remove(prefab);
			return prefab;
		}

		public static GameObject Find (string name) {
			return objects.FirstOrDefault(o => o.name == name);
		}

		/// <summary>
		/// Empties the scene and the saved values and sets the clock back, as a fresh start.
		/// </summary>
		public static void Reset () {
			foreach(GameObject o in objects){
				o.destroyed = true;
			}
			objects.Clear();
			kept.Clear();
			doomed.Clear();
			routines.Clear();
			PlayerPrefs.DeleteAll();
			sceneToLoad = null;
			Time.time = 0.0f;
			Time.timeScale = 1.0f;
		}

		/// <summary>
		/// Clears the scene, all but the objects kept on load, and asks the loader for the named one.
		/// </summary>
		public static void Load (string scene) {
			foreach(GameObject o in objects.Where(o => !kept.Contains(o))){
				o.destroyed = true;
			}
			objects.RemoveAll(o => o.destroyed);
			activeScene = scene;
			Console.WriteLine("scene " + scene);
			loader?.Invoke(scene);
		}

		/// <summary>
		/// One frame: Start and Update, then the coroutines, then destroys and a scene load.
		/// </summary>
		public static void Frame (float seconds = 0.02f) {
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach(Component c in objects.ToArray().Where(o => o.active).SelectMany(o => o.components.ToArray())){
				if(c.gameObject.destroyed || !c.enabled || !c.awoken){
					continue;
				}
				if(!c.started){
					c.started = true;
					if(c.call("Start") is IEnumerator start){
						((MonoBehaviour)c).StartCoroutine(start);
					}
				}
				c.call("Update");
			}
			foreach(Routine r in routines.ToArray()){
				if(r.owner.gameObject.destroyed){
					routines.Remove(r);
				}
				else if(r.frame < frameCount && Time.time >= r.until){
					routines.Remove(r);
					step(r);
				}
			}
			Input.touchesThisFrame = new Touch[0];
			Input.keyThisFrame = null;
			foreach(var d in doomed.ToArray().Where(d => d.time <= Time.time)){
				doomed.Remove(d);
				d.obj.destroyed = true;
				objects.Remove(d.obj);
			}
			if(sceneToLoad != null){
				string scene = sceneToLoad;
				sceneToLoad = null;
				Load(scene);
			}
		}

		/// <summary>
		/// Frames at 50 a second.
		/// </summary>
		public static void Wait (float seconds) {
			for(int i = 0; i < Math.Round(seconds * 50.0f); i++){
				Frame();
			}
		}

		/// <summary>
		/// A touch on the object that begins in one frame and ends in the next.
		/// </summary>
		public static void Tap (GameObject target) {
			Vector2 at = new Vector2(target.transform.position.x, target.transform.position.z);
			Input.mousePosition = at;
			foreach(TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended }){
				Input.touchesThisFrame = new[] { new Touch { phase = phase, position = at } };
				Frame();
			}
		}

		/// <summary>
		/// A key held for the given number of frames.
		/// </summary>
		public static void Press (KeyCode key, int frames = 1) {
			for(int i = 0; i < frames; i++){
				Input.keyThisFrame = key;
				Input.keyWentDown = i == 0;
				Frame();
			}
		}

		public static void DrawGizmos () {
			foreach(Component c in objects.Where(o => o.active).SelectMany(o => o.components)){
				c.call("OnDrawGizmos");
			}
		}

		internal static void step (Routine r) {
			if(r.body.MoveNext()){
				r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0.0f);
				r.frame = frameCount;
				routines.Add(r);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {

		public string name;
	}

	public static class SceneManager {

		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadScene (string sceneName) {
			Host.sceneToLoad = sceneName;
		}

		public static Scene GetActiveScene () {
			return new Scene { name = Host.activeScene };
		}
	}
}

namespace UnityEngine.UI {}

namespace UnityEngine.Networking {}

namespace UnityEngine.Advertisements {}

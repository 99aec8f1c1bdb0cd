// Stand-in for Unity's objects (UnityEngine): game objects with their components and a transform
// hierarchy, and the components the game only reads and writes values on. No physics, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static implicit operator bool (Object o) => o is not null;

		/// <summary>The game object leaves the scene at the end of the frame.</summary>
		public static void Destroy (Object obj) => Engine.Destroy ((GameObject)obj);

		/// <summary>A copy of a game object, its components and children, placed in the scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Clone (null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal virtual Component Copy () => (Component)MemberwiseClone ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal bool alive, started;
		List<(IEnumerator routine, double resumeAt)> routines = new List<(IEnumerator, double)> ();

		internal bool Live => enabled && gameObject.inScene && gameObject.activeInHierarchy;

		internal override Component Copy ()
		{
			var copy = (MonoBehaviour)base.Copy ();
			copy.alive = copy.started = false;
			copy.routines = new List<(IEnumerator, double)> ();
			return copy;
		}

		/// <summary>Calls the method of that name, private or public, if the script has one.</summary>
		internal object Send (string message, object value = null)
		{
			if (!methods.TryGetValue ((GetType (), message), out MethodInfo method)) {
				methods [(GetType (), message)] = method = GetType ().GetMethod (message, Any);
			}
			if (method == null) {
				return null;
			}
			object[] args = method.GetParameters ().Length == 0 ? null : new[] { value };
			return method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>Runs the coroutine to its first yield; the engine resumes it each frame.</summary>
		public void StartCoroutine (string methodName) => Step ((IEnumerator)Send (methodName));

		void Step (IEnumerator routine)
		{
			if (routine.MoveNext ()) {
				routines.Add ((routine, Time.now + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
			}
		}

		/// <summary>Runs on the coroutines whose wait is over, on scaled time.</summary>
		internal void Resume ()
		{
			var due = routines.Where (r => r.resumeAt <= Time.now + 1e-4).Select (r => r.routine).ToList ();
			routines.RemoveAll (r => due.Contains (r.routine));
			due.ForEach (Step);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool inScene = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; } = true;
		public Renderer renderer => GetComponent<Renderer> ();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			activeSelf = value;
			foreach (GameObject o in Engine.Tree (this)) {
				Engine.Sync (o);
			}
		}

		/// <summary>A Transform subclass (RectTransform) takes the place of the plain Transform.</summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			if (component is Transform t) {
				components.Remove (transform);
				transform = t;
			}
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);

		/// <summary>Calls the method of that name on every script of this object.</summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour script in GetComponents<MonoBehaviour> ()) {
				script.Send (methodName, value);
			}
		}

		internal GameObject Clone (Transform parent)
		{
			var copy = new GameObject (name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			foreach (Component component in components.Where (c => c != transform)) {
				Component c = component.Copy ();
				c.gameObject = copy;
				copy.components.Add (c);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone (copy.transform);
			}
			return copy;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the local position and rotation.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt (Transform target) => LookAt (target.position);

		/// <summary>Turns forward toward the point, with no roll.</summary>
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float m = d.magnitude;
			if (m > 0f) {
				rotation = Quaternion.Euler (new Vector3 (MathF.Asin (-d.y / m), MathF.Atan2 (d.x, d.z), 0f) * Quaternion.Deg);
			}
		}

		/// <summary>A child by name, or by a path of names such as "cop_car/CopCar"; inactive ones too.</summary>
		public Transform Find (string path)
		{
			Transform found = this;
			foreach (string name in path.Split ('/')) {
				found = found?.children.FirstOrDefault (c => c.gameObject.name == name);
			}
			return found;
		}

		public Transform FindChild (string name) => Find (name);
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class Camera : Behaviour
	{
		public static Camera current;

		/// <summary>The camera of the first active object tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where (o => o.tag == "MainCamera" && o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c != null);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class Material : Object
	{
	}

	public class Sprite : Object
	{
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = new Color (1f, 1f, 1f);
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
	}

	public enum ConfigurableJointMotion
	{
		Locked,
		Limited,
		Free
	}

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
	}

	public class Collider : Component
	{
	}

	public class ExecuteInEditMode : Attribute
	{
	}
}

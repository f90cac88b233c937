// Stand-in for the Unity engine: objects, game objects, components, behaviours and coroutines.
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

		internal virtual bool destroyed => false;

		// A destroyed object compares equal to null and tests false
		private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static Object FindObjectOfType(Type type)
		{
			NotConstructing("FindObjectOfType");
			return FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
		}

		// Unity refuses its API to a component's constructor and field initializers
		internal static bool constructing;
		internal static void NotConstructing(string member)
		{
			if (constructing)
				throw new InvalidOperationException(member + " is not allowed to be called from a MonoBehaviour constructor, call it in Awake or Start instead.");
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		internal bool dead;
		private bool _active = true;

		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			this.transform = this.AddComponent<Transform>();
			all.Add(this);
		}

		internal override bool destroyed => this.dead;

		public bool activeInHierarchy => this._active && !this.dead && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			// Only sets the flag in this stub. Unity also calls OnEnable or OnDisable on the
			// object's behaviours.
			this._active = value;
		}

		// Runs the constructor, then Awake at once, or after the whole level while one is being built
		public Component AddComponent(Type type)
		{
			constructing = true;
			Component component;
			try
			{
				component = (Component)Activator.CreateInstance(type, true);
			}
			finally
			{
				constructing = false;
			}
			component.gameObject = this;
			this.components.Add(component);
			if (Application.building)
				Application.awaking.Add(component);
			else
				component.Call("Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)this.AddComponent(typeof(T));

		public T GetComponent<T>() where T : Component => this.components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() where T : Component
		{
			if (!this.activeInHierarchy)
				return null;
			return this.GetComponent<T>() ?? this.transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// Matches the whole name only. Unity's Find also accepts a path of parent and child names
		/// separated by a slash.
		/// </summary>
		public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		public static GameObject FindWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

		// Calls the named method, public or private, on each behaviour of the object
		public void SendMessage(string methodName, object value = null)
		{
			// A behaviour without the method is skipped silently here. Unity's SendMessage by
			// default logs an error when no component receives the message.
			foreach (Behaviour behaviour in this.components.OfType<Behaviour>().ToArray())
				behaviour.Call(methodName, value);
		}
	}

	public class Component : Object
	{
		private static Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		public GameObject gameObject { get; internal set; }

		internal override bool destroyed => this.gameObject?.dead == true;

		public Transform transform => this.gameObject.transform;
		public string tag => this.gameObject.tag;
		public AudioSource audio => this.GetComponent<AudioSource>();
		public Rigidbody2D rigidbody2D => this.GetComponent<Rigidbody2D>();
		public Collider2D collider2D => this.GetComponent<Collider2D>();

		public T GetComponent<T>() where T : Component => this.gameObject.GetComponent<T>();

		public T GetComponentInChildren<T>() where T : Component => this.gameObject.GetComponentInChildren<T>();

		public void SendMessage(string methodName, object value = null)
		{
			this.gameObject.SendMessage(methodName, value);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!s_Methods.TryGetValue((type, name), out MethodInfo method))
				s_Methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		// A message found by name; what it throws is logged and the frame goes on
		internal void Call(string message, object value = null)
		{
			MethodInfo method = Method(this.GetType(), message);
			if (method == null)
				return;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException);
			}
		}
	}

	public class Transform : Component
	{
		private Transform _parent;
		private Vector2 _local;
		internal List<Transform> children = new List<Transform>();

		public Transform parent
		{
			get { return this._parent; }
			set
			{
				Vector2 world = this.position;
				this._parent?.children.Remove(this);
				this._parent = value;
				value?.children.Add(this);
				this.position = world;
			}
		}

		public Vector2 position
		{
			// Positions here are 2D sums of parent and local offsets. Unity's Transform uses
			// Vector3 and also applies the parents' rotation and scale.
			get { return this._parent == null ? this._local : this._parent.position + this._local; }
			set { this._local = this._parent == null ? value : value - this._parent.position; }
		}
	}

	public class Behaviour : Component
	{
		internal bool started;

		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

		public Coroutine StartCoroutine(string methodName)
		{
			return Coroutine.Start(this, (IEnumerator)Method(this.GetType(), methodName).Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine routine in Coroutine.running)
				if (ReferenceEquals(routine.owner, this) && routine.methodName == methodName)
					routine.done = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float until;

		public WaitForSeconds(float seconds)
		{
			this.until = Time.time + seconds;
		}
	}

	// A routine runs at once up to its first yield, then once a frame when what it waits on is over
	public sealed class Coroutine
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal bool done;
		private IEnumerator _routine;
		private object _wait;
		private int _frame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine coroutine = new Coroutine { owner = owner, methodName = methodName, _routine = routine };
			running.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		private bool ready
		{
			get
			{
				if (this._frame >= Time.frameCount)
					return false;
				if (this._wait is WaitForSeconds seconds)
					return Time.time >= seconds.until;
				return !(this._wait is Coroutine routine) || routine.done;
			}
		}

		private void Step()
		{
			this._frame = Time.frameCount;
			try
			{
				if (this._routine.MoveNext())
				{
					this._wait = this._routine.Current;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.Log(e);
			}
			this.done = true;
		}

		internal static void RunAll()
		{
			foreach (Coroutine coroutine in running.ToArray())
			{
				// A routine ends only when its owner is destroyed. Unity also stops coroutines
				// when the owner's object is deactivated.
				if (!coroutine.owner)
					coroutine.done = true;
				if (!coroutine.done && coroutine.ready)
					coroutine.Step();
			}
			running.RemoveAll(c => c.done);
		}
	}
}

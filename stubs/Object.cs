// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): the members the game's scripts call, kept in memory. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool mDestroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		/// <summary>
		/// A deep copy of the object, its children and its components with their field values; fields that
		/// point into the copied tree point into the copy. The copy has no parent.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = source.Copy(map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (Object made in map.Values)
				made.Remap(map);
			// Active copies wake, as new scene objects do.
			foreach (GameObject made in map.Values.OfType<GameObject>())
				made.active = made.active;
			return map[original];
		}

		public static void Destroy(Object obj)
		{
			// Happens at once, where Unity waits until after the frame's updates; the components
			// of a destroyed object are not marked, so they still differ from null, unlike Unity.
			obj.mDestroyed = true;
			GameObject gameObject = obj as GameObject;
			if ((object)gameObject != null) {
				foreach (Transform child in gameObject.transform.mChildren.ToArray())
					Destroy(child.gameObject);
				gameObject.transform.parent = null;
				GameObject.mScene.Remove(gameObject);
			}
			Component component = obj as Component;
			if ((object)component != null)
				component.mGameObject.mComponents.Remove(component);
		}

		void Remap(Dictionary<Object, Object> map)
		{
			for (Type type = GetType(); type != typeof(Object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Object value = field.GetValue(this) as Object;
					Object made;
					if ((object)value != null && map.TryGetValue(value, out made))
						field.SetValue(this, made);
				}
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object obj) { return obj != null; }

		public override bool Equals(object other) { return base.Equals(other); }

		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> mScene = new List<GameObject>();
		internal List<Component> mComponents = new List<Component>();
		bool mActive = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		GameObject(string name, bool withTransform)
		{
			this.name = name;
			mScene.Add(this);
			if (withTransform)
				AddComponent(typeof(Transform));
		}

		/// <summary>Activating an object wakes the scripts that have not had their Awake yet.</summary>
		public bool active {
			get { return mActive; }
			set {
				mActive = value;
				if (value)
					foreach (MonoBehaviour behaviour in mComponents.OfType<MonoBehaviour>().ToArray())
						behaviour.Wake();
			}
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }

		public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }

		public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform.mChildren)
				child.gameObject.SetActiveRecursively(state);
		}

		/// <summary>Adds the component and, on an active object, calls its Awake.</summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.mGameObject = this;
			mComponents.Add(component);
			if (mActive && component is MonoBehaviour)
				((MonoBehaviour)component).Wake();
			return component;
		}

		public Component GetComponent(Type type)
		{
			return mComponents.FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type)
		{
			return mComponents.FirstOrDefault(c => c.GetType().Name == type);
		}

		/// <summary>Calls the method on each script of this object; a coroutine is started.</summary>
		public void SendMessage(string methodName, params object[] value)
		{
			// A method no script has is skipped silently; Unity by default logs a "has no
			// receiver" error.
			foreach (MonoBehaviour behaviour in mComponents.OfType<MonoBehaviour>().ToArray())
				behaviour.Call(methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Names only; Unity's Find also follows a path such as "a/b".
			return mScene.FirstOrDefault(g => g.mActive && g.name == name);
		}

		public static GameObject FindWithTag(string tag)
		{
			// An undefined tag gives null here; Unity throws an exception.
			return mScene.FirstOrDefault(g => g.mActive && g.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return mScene.Where(g => g.mActive && g.tag == tag).ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Every shape gets a BoxCollider and unit bounds; Unity fits the collider to the
			// shape, a SphereCollider for a sphere, and makes a plane ten units wide.
			GameObject primitive = new GameObject(type.ToString());
			((Renderer)primitive.AddComponent(typeof(Renderer))).bounds = new Bounds(Vector3.zero, Vector3.one);
			primitive.AddComponent(typeof(BoxCollider));
			return primitive;
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(name, false);
			map[this] = copy;
			copy.tag = tag;
			copy.mActive = mActive;
			foreach (Component component in mComponents) {
				Component made = component.Copy();
				made.mGameObject = copy;
				copy.mComponents.Add(made);
				map[component] = made;
			}
			foreach (Transform child in transform.mChildren) {
				Transform made = child.gameObject.Copy(map).transform;
				made.mParent = copy.transform;
				copy.transform.mChildren.Add(made);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject.transform; } }

		public Renderer renderer { get { return mGameObject.renderer; } }

		public Animation animation { get { return mGameObject.animation; } }

		public bool active { get { return mGameObject.active; } set { mGameObject.active = value; } }

		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }

		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }

		/// <summary>
		/// Lists and arrays in fields, such as Renderer.materials, end up shared with the original;
		/// Unity's Instantiate gives a clone its own serialized copies.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwake;
		internal bool mStarted;

		internal void Wake()
		{
			if (mAwake)
				return;
			mAwake = true;
			Call("Awake");
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		/// <summary>Calls a method by name, as the engine does with its messages; a coroutine is started.</summary>
		internal void Call(string methodName, params object[] args)
		{
			MethodInfo[] methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			MethodInfo method = methods.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
			if (method == null) {
				method = methods.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == 0);
				args = new object[0];
			}
			if (method == null)
				return;
			IEnumerator routine = method.Invoke(this, args) as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
		}

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.mAwake = false;
			copy.mStarted = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		/// <summary>A copy of the scale, as Unity returns it: setting a member of it changes nothing.</summary>
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			// Adds the parents' positions only; Unity also applies their rotation and scale.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 world = position;
				if ((object)mParent != null)
					mParent.mChildren.Remove(this);
				mParent = value;
				if ((object)value != null)
					value.mChildren.Add(this);
				position = world;
			}
		}

		public int childCount { get { return mChildren.Count; } }

		/// <summary>Finds a descendant by a path of child names such as "a/b".</summary>
		public Transform Find(string path)
		{
			Transform at = this;
			foreach (string part in path.Split('/')) {
				at = at.mChildren.FirstOrDefault(c => c.name == part);
				if ((object)at == null)
					return null;
			}
			return at;
		}

		public Transform FindChild(string path) { return Find(path); }

		/// <summary>
		/// Moves along world axes; Unity's Translate by default moves along the object's own
		/// rotated axes.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }

		internal override Component Copy()
		{
			Transform copy = (Transform)base.Copy();
			copy.mParent = null;
			copy.mChildren = new List<Transform>();
			return copy;
		}
	}
}

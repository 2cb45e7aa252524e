// Stand-in for the Unity engine (which can't be had here): the object model that the game's
// scripts are written against. Objects, components and behaviours keep the state that the
// EngineHost's frame loop uses to run the scripts' messages as Unity would.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string _name = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object other) => ReferenceEquals(this, other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>Destroys a GameObject with all below it; an asset is only marked destroyed.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go && go != null)
			{
				EngineHost.Destroy(go);
			}
			else if (obj != null)
			{
				obj.destroyed = true;
			}
		}

		public static Object Instantiate(Object original) => EngineHost.Instantiate(original, null, null);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			EngineHost.Instantiate(original, position, rotation);

		public static T FindObjectOfType<T>() where T : Object =>
			EngineHost.ActiveObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.transform.root.gameObject.persistent = true;
		}

		internal Object CloneAsset()
		{
			Object copy = (Object)MemberwiseClone();
			copy.name = name + "(Clone)";
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
		public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool awoken;
		internal bool started;

		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine);

		public void Invoke(string methodName, float time) => EngineHost.Invoke(this, methodName, time);
	}
}

// Stand-in for the Unity engine (which can't be had here): GameObjects with their components and
// the Transform hierarchy. A child follows its parent's position and rotation; the parent's scale
// is not applied to its children.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool _activeSelf = true;

		/// <summary>
		/// A plain field takes any string here, while Unity's tag property throws when given a tag
		/// that is not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			EngineHost.objects.Add(this);
		}

		public bool activeSelf => _activeSelf;
		public bool activeInHierarchy => _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		/// <summary>On an active object the behaviour wakes at once (Awake, then OnEnable).</summary>
		public Component AddComponent(Type componentType)
		{
			Component component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && component is Behaviour behaviour)
			{
				EngineHost.Wake(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public void SetActive(bool value) => SetActiveTree(value, false);
		public void SetActiveRecursively(bool state) => SetActiveTree(state, true);

		void SetActiveTree(bool value, bool recursive)
		{
			List<GameObject> tree = transform.Subtree().ToList();
			bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
			foreach (GameObject g in recursive ? tree : tree.Take(1))
			{
				g._activeSelf = value;
			}
			for (int i = 0; i < tree.Count; i++)
			{
				if (tree[i].activeInHierarchy != before[i])
				{
					EngineHost.ActiveChanged(tree[i]);
				}
			}
		}

		public void SendMessage(string methodName) => EngineHost.SendMessage(new[] { this }, methodName, false, null);
		public void SendMessage(string methodName, object value) => EngineHost.SendMessage(new[] { this }, methodName, true, value);

		/// <summary>Sends to this object and its active children.</summary>
		public void BroadcastMessage(string methodName) =>
			EngineHost.SendMessage(transform.Subtree().Where(g => g == this || g.activeInHierarchy), methodName, false, null);

		/// <summary>
		/// Only an exact match on the name is found here; Unity's Find also reads a name containing
		/// '/' as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => EngineHost.ActiveObjects().FirstOrDefault(g => g.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, and an empty array in
		/// FindGameObjectsWithTag, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindWithTag(string tag) => EngineHost.ActiveObjects().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.ActiveObjects().Where(g => g.tag == tag).ToArray();
	}

	public sealed class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		/// <summary>A null target leaves the rotation as it is, as in Unity.</summary>
		public void LookAt(Transform target) { if (target != null) LookAt(target.position); }

		/// <summary>This transform's object and all below it, depth first.</summary>
		internal IEnumerable<GameObject> Subtree() => new[] { gameObject }.Concat(children.ToList().SelectMany(c => c.Subtree()));
	}
}

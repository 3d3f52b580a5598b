// Stand-in for Unity's engine (UnityEngine): GameObject and Transform, without rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake here, unlike Unity, which runs Awake during AddComponent on an active
			// object.
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}

		// Calls the method of that name, of any access, on every behaviour of this active object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
				{
					MethodInfo m = c is MonoBehaviour ? Engine.Method(c.GetType(), methodName) : null;
					if (m == null) continue;
					got = true;
					ParameterInfo[] p = m.GetParameters();
					object arg = value;
					if (p.Length == 1 && value is IConvertible && p[0].ParameterType != value.GetType() && typeof(IConvertible).IsAssignableFrom(p[0].ParameterType))
						arg = Convert.ChangeType(value, p[0].ParameterType, CultureInfo.InvariantCulture);
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { arg }, null);
				}
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		// A name or a path of names; active objects only.
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; t != null && i < parts.Length; i++) t = t.FindChild(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => mParent;
			// Keeps localPosition as is; Unity's parent setter keeps the world position and
			// changes the local one.
			set
			{
				mParent?.children.Remove(this);
				mParent = value;
				value?.children.Add(this);
			}
		}

		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
		public Vector3 position => parent is null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
	}
}

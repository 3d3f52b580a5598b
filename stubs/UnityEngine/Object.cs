// Stand-in for Unity's engine (UnityEngine): Object, Component and MonoBehaviour, as Unity gives them, plainly.
using System.Collections;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool gone;

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) => (a is null || a.gone) ? (b is null || b.gone) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		internal Object Clone() => (Object)MemberwiseClone();

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go) Engine.doomed.Add(go);
		}

		public static Object Instantiate(Object original) => Engine.Instantiate((GameObject)original);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value, SendMessageOptions options) => gameObject.SendMessage(methodName, value, options);
	}

	public class MonoBehaviour : Component
	{
		// Runs to the first yield now, then on once a frame after Update.
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) Engine.routines.Add((this, routine));
		}
	}
}

// Stand-in for Unity's engine (UnityEngine): an orthographic camera, no rendering.
namespace UnityEngine
{
	public sealed class Camera : Component
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Active<Camera>()) if (c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// World units per pixel, and the viewport's centre on the screen.
		float Unit => orthographicSize / (rect.height * Screen.height / 2f);
		Vector3 Centre => new Vector3((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height, 0);

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 d = p - Centre;
			return transform.position + new Vector3(d.x * Unit, d.y * Unit, 0);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return Centre + new Vector3(d.x / Unit, d.y / Unit, 0);
		}
	}
}

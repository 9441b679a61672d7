// Stand-in for the Unity engine's Component and Behaviour (UnityEngine), and small built-in components: colliders, Rigidbody, Camera, ParticleSystem; Physics.Raycast hits the collider of the object that the host puts under the pointer (no geometry).
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

		internal virtual void ResetForClone(GameObject go)
		{
			gameObject = go;
			destroyed = false;
		}

		// Runs the life cycle that the object's activation state calls for (MonoBehaviour).
		internal virtual void Refresh() { }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (!destroyed && gameObject != null) Refresh();
			}
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
	}

	public class Camera : Behaviour
	{
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
	}

	public class ParticleSystem : Component
	{
		public bool IsAlive(bool withChildren) { return false; }
	}

	public struct Ray { }

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// Any ray from the pointer hits what the host says is under it (EngineHost.SetMouse), if it has an enabled collider.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			Collider c = Input.pointed ? Input.pointed.GetComponent<Collider>() : null;
			hitInfo = default(RaycastHit);
			if (!c || !c.enabled || !c.gameObject.activeInHierarchy)
				return false;
			hitInfo.collider = c;
			return true;
		}
	}
}

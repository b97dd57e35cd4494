// Stand-in for the Unity engine: the scene's objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). Positions are world positions; nothing is rendered. Host runs the frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>False for null, as Unity's check is.</summary>
		public static implicit operator bool(Object o)
		{
			return (object)o!=null;
		}
		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.Live<T>();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components=new List<Component>();
		public string tag="Untagged";
		public bool activeSelf { get; private set; }=true;
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name="GameObject")
		{
			this.name=name;
			transform=new Transform { gameObject=this };
			components.Add(transform);
			Host.objects.Add(this);
		}
		public bool activeInHierarchy
		{
			get { return activeSelf&&(transform.parent==null||transform.parent.gameObject.activeInHierarchy); }
		}
		public bool CompareTag(string tag)
		{
			return this.tag==tag;
		}
		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}
		/// <summary>Awake runs at once when the object is active, else when it first becomes active.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component=new T();
			component.gameObject=this;
			components.Add(component);
			if(activeInHierarchy)
			{
				Host.Awake(component);
			}
			return component;
		}
		public void SetActive(bool value)
		{
			bool was=activeInHierarchy;
			activeSelf=value;
			if(was!=activeInHierarchy)
			{
				Host.Activated(activeInHierarchy);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name=value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}
		/// <summary>Looks at this object first, then up its parents.</summary>
		public T GetComponentInParent<T>() where T : class
		{
			for(Transform t=transform;t!=null;t=t.parent)
			{
				T found=t.gameObject.GetComponent<T>();
				if(found!=null)
				{
					return found;
				}
			}
			return null;
		}
		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled=true;
		internal bool awoken;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine up to its first yield now; the frames run the rest.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this,routine);
		}
		/// <summary>Stops only the coroutine that was started with this same enumerator.</summary>
		public void StopCoroutine(IEnumerator routine)
		{
			Host.StopCoroutine(this,routine);
		}
		public void StopAllCoroutines()
		{
			Host.StopCoroutine(this,null);
		}
		public void StopCoroutine(Coroutine routine)
		{
			if(routine!=null)
			{
				routine.stopped=true;
			}
		}
		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		private Transform m_Parent;
		private readonly List<Transform> children=new List<Transform>();
		public Vector3 position;
		public Quaternion rotation=Quaternion.identity;

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if(m_Parent!=null)
				{
					m_Parent.children.Remove(this);
				}
				m_Parent=value;
				if(value!=null)
				{
					value.children.Add(this);
				}
			}
		}
		/// <summary>A direct child by name, or null.</summary>
		public Transform Find(string name)
		{
			return children.FirstOrDefault(c=>c.name==name);
		}
		public Transform GetChild(int index)
		{
			return children[index];
		}
		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}
		public void LookAt(Vector3 worldPosition)
		{
			rotation=Quaternion.LookRotation(worldPosition-position);
		}
		public void SetPositionAndRotation(Vector3 position,Quaternion rotation)
		{
			this.position=position;
			this.rotation=rotation;
		}
	}
}

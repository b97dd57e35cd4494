// Stand-in for the host, the Unity player that runs the scene: it keeps the scene's objects, steps
// frames (Start, Update, the coroutines that are due, then the Animators), delivers trigger entries
// and gives Animator states the length of their clips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects=new List<GameObject>();
		private static readonly List<Coroutine> coroutines=new List<Coroutine>();
		private static double time;
		private static int frame;

		/// <summary>Empties the scene and sets the clock back to zero.</summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			time=0;
			frame=0;
			Time.time=0;
			Time.deltaTime=0;
		}
		/// <summary>One frame of deltaTime seconds.</summary>
		public static void Step(float deltaTime)
		{
			frame++;
			time+=deltaTime;
			Time.deltaTime=deltaTime;
			Time.time=(float)time;
			RunStarts();
			foreach(Behaviour behaviour in Live<Behaviour>())
			{
				if(behaviour.enabled)
				{
					Send(behaviour,"Update");
				}
			}
			foreach(Coroutine routine in coroutines.ToArray())
			{
				if(!routine.stopped&&frame>=routine.frame&&time>=routine.resumeAt-1e-4)
				{
					Resume(routine);
				}
			}
			coroutines.RemoveAll(c=>c.stopped);
			foreach(Animator animator in Live<Animator>())
			{
				animator.Update(deltaTime);
			}
		}
		/// <summary>Steps frames of deltaTime seconds until the given seconds have passed.</summary>
		public static void Run(float seconds,float deltaTime=0.02f)
		{
			for(int i=(int)Math.Round(seconds/deltaTime);i>0;i--)
			{
				Step(deltaTime);
			}
		}
		/// <summary>
		/// other's collider enters trigger's: OnTriggerEnter goes to every script on trigger, disabled
		/// ones too, when both objects are active and each has an enabled collider.
		/// </summary>
		public static void Enter(GameObject trigger,GameObject other)
		{
			RunStarts();
			Collider entering=other.components.OfType<Collider>().FirstOrDefault(c=>c.enabled);
			if(trigger.activeInHierarchy&&other.activeInHierarchy&&entering!=null&&trigger.components.OfType<Collider>().Any(c=>c.enabled))
			{
				foreach(MonoBehaviour script in trigger.components.OfType<MonoBehaviour>().ToArray())
				{
					Send(script,"OnTriggerEnter",entering);
				}
			}
		}
		/// <summary>Gives the animator's state the length of its clip, in seconds.</summary>
		public static void SetClipLength(Animator animator,string state,float length)
		{
			animator.lengths[state]=length;
		}

		internal static void Awake(Component component)
		{
			if(component is Behaviour behaviour&&!behaviour.awoken)
			{
				behaviour.awoken=true;
				Send(behaviour,"Awake");
			}
		}
		/// <summary>Wakes what became active; stops the coroutines of what became inactive.</summary>
		internal static void Activated(bool active)
		{
			if(active)
			{
				foreach(Component component in Live<Component>())
				{
					Awake(component);
				}
			}
			else
			{
				foreach(Coroutine routine in coroutines.Where(c=>!c.owner.gameObject.activeInHierarchy))
				{
					routine.stopped=true;
				}
			}
		}
		internal static Coroutine StartCoroutine(MonoBehaviour owner,IEnumerator routine)
		{
			if(!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '"+owner.name+"' is inactive!");
				return null;
			}
			Coroutine coroutine=new Coroutine { owner=owner,routine=routine };
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}
		/// <summary>Stops the owner's coroutine started with routine, or all of them for null.</summary>
		internal static void StopCoroutine(MonoBehaviour owner,IEnumerator routine)
		{
			foreach(Coroutine coroutine in coroutines.Where(c=>c.owner==owner&&(routine==null||c.routine==routine)))
			{
				coroutine.stopped=true;
			}
		}

		/// <summary>The components of type T on the active objects.</summary>
		internal static T[] Live<T>()
		{
			return objects.Where(o=>o.activeInHierarchy).SelectMany(o=>o.components).OfType<T>().ToArray();
		}
		private static void RunStarts()
		{
			foreach(Behaviour behaviour in Live<Behaviour>())
			{
				if(behaviour.enabled&&!behaviour.started)
				{
					behaviour.started=true;
					Send(behaviour,"Start");
				}
			}
		}
		/// <summary>Runs to the next yield; null waits one frame, WaitForSeconds its seconds.</summary>
		private static void Resume(Coroutine coroutine)
		{
			try
			{
				if(!coroutine.routine.MoveNext())
				{
					coroutine.stopped=true;
					return;
				}
			}
			catch(Exception ex)
			{
				coroutine.stopped=true;
				Debug.LogError(ex);
				return;
			}
			WaitForSeconds wait=coroutine.routine.Current as WaitForSeconds;
			coroutine.frame=frame+1;
			coroutine.resumeAt=time+(wait!=null?wait.seconds:0);
		}
		/// <summary>Calls the script's message method, private ones too; an exception is logged, as Unity does.</summary>
		private static void Send(Component target,string message,params object[] args)
		{
			for(Type type=target.GetType();type!=null;type=type.BaseType)
			{
				MethodInfo method=type.GetMethod(message,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
				if(method!=null&&method.GetParameters().Length==args.Length)
				{
					try
					{
						method.Invoke(target,args);
					}
					catch(TargetInvocationException ex)
					{
						Debug.LogError(ex.InnerException);
					}
					return;
				}
			}
		}
	}
}

// Builds scene objects with the engine stand-in; each test starts from an empty scene.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

public abstract class Scene
{
	protected Scene()
	{
		Host.Reset();
	}

	protected static GameObject Obj(string name,GameObject parent=null,float z=0,bool active=true)
	{
		GameObject obj=new GameObject(name);
		obj.transform.parent=parent!=null?parent.transform:null;
		obj.transform.position=new Vector3(0,0,z);
		obj.SetActive(active);
		return obj;
	}
	/// <summary>A character with the given tag and a collider that can enter triggers.</summary>
	protected static GameObject Actor(string tag,float z=0)
	{
		GameObject actor=Obj(tag,null,z);
		actor.tag=tag;
		actor.AddComponent<CapsuleCollider>();
		return actor;
	}
	/// <summary>A trigger child of parent holding the script T, on a box collider or else a capsule.</summary>
	protected static T Trigger<T>(string name,GameObject parent,bool box=true) where T : MonoBehaviour, new()
	{
		GameObject trigger=Obj(name,parent);
		(box?(Collider)trigger.AddComponent<BoxCollider>():trigger.AddComponent<CapsuleCollider>()).isTrigger=true;
		return trigger.AddComponent<T>();
	}
	/// <summary>What the scene logs as errors while the action runs.</summary>
	protected static string Errors(Action action)
	{
		TextWriter before=Console.Error;
		StringWriter errors=new StringWriter();
		Console.SetError(errors);
		try
		{
			action();
		}
		finally
		{
			Console.SetError(before);
		}
		return errors.ToString();
	}
}

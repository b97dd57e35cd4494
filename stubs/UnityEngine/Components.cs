// Stand-in for the Unity engine: colliders, the Animator and the AudioSource. There is no physics:
// Host delivers trigger entries. The Animator keeps its parameters and current state, and each
// state is as long as the host says its clip is.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled=true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
	}

	public class CapsuleCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string,float> lengths=new Dictionary<string,float>();
		private readonly Dictionary<string,bool> bools=new Dictionary<string,bool>();
		private string state="";
		public bool applyRootMotion;

		public void SetBool(string name,bool value)
		{
			bools[name]=value;
		}
		public bool GetBool(string name)
		{
			return bools.TryGetValue(name,out bool value)&&value;
		}
		public void Play(string stateName)
		{
			state=stateName;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			lengths.TryGetValue(state,out float length);
			return new AnimatorStateInfo(state,length);
		}
	}

	public struct AnimatorStateInfo
	{
		private readonly string state;
		public float length { get; }

		internal AnimatorStateInfo(string state,float length)
		{
			this.state=state;
			this.length=length;
		}
		public bool IsName(string name)
		{
			return state==name;
		}
	}

	public class AudioSource : Behaviour
	{
	}
}

// Stand-in for the Unity engine: colliders, the Animator and audio. There is no physics: Host
// delivers trigger entries. The Animator keeps its parameters, current state and IK goals, and each
// state is as long as the host says its clip is; a played state becomes current at the Animator's
// next update. No sound is played.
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
		private readonly Dictionary<string,int> integers=new Dictionary<string,int>();
		private readonly Dictionary<AvatarIKGoal,Vector3> goals=new Dictionary<AvatarIKGoal,Vector3>();
		private string state="";
		private string next;
		public bool applyRootMotion;

		public void SetBool(string name,bool value)
		{
			bools[name]=value;
		}
		public bool GetBool(string name)
		{
			return bools.TryGetValue(name,out bool value)&&value;
		}
		public void SetInteger(string name,int value)
		{
			integers[name]=value;
		}
		public int GetInteger(string name)
		{
			integers.TryGetValue(name,out int value);
			return value;
		}
		public void SetIKPosition(AvatarIKGoal goal,Vector3 goalPosition)
		{
			goals[goal]=goalPosition;
		}
		public Vector3 GetIKPosition(AvatarIKGoal goal)
		{
			goals.TryGetValue(goal,out Vector3 position);
			return position;
		}
		public void Play(string stateName)
		{
			next=stateName;
		}
		/// <summary>Evaluates the Animator: a state that was played becomes the current one.</summary>
		public void Update(float deltaTime)
		{
			if(next!=null)
			{
				state=next;
				next=null;
			}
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

	public enum AvatarIKGoal
	{
		LeftFoot,
		RightFoot,
		LeftHand,
		RightHand
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name,int lengthSamples,int channels,int frequency,bool stream)
		{
			return new AudioClip { name=name,length=(float)lengthSamples/frequency };
		}
	}
}

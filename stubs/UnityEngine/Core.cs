// Stand-in for the Unity engine: vectors, rotations, time, coroutine waits, logging and the
// Inspector's attributes.
using System;
using System.Collections;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x,float y,float z)
		{
			this.x=x;
			this.y=y;
			this.z=z;
		}
		public static Vector3 zero { get { return new Vector3(0,0,0); } }
		public float magnitude { get { return (float)Math.Sqrt(x*x+y*y+z*z); } }

		public static float Distance(Vector3 a,Vector3 b)
		{
			return (a-b).magnitude;
		}
		/// <summary>Moves current toward target by at most maxDistanceDelta, without passing it.</summary>
		public static Vector3 MoveTowards(Vector3 current,Vector3 target,float maxDistanceDelta)
		{
			Vector3 toTarget=target-current;
			float distance=toTarget.magnitude;
			if(distance<=maxDistanceDelta||distance==0)
			{
				return target;
			}
			return current+toTarget*(maxDistanceDelta/distance);
		}
		public static Vector3 operator +(Vector3 a,Vector3 b) { return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z); }
		public static Vector3 operator -(Vector3 a,Vector3 b) { return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z); }
		public static Vector3 operator *(Vector3 a,float d) { return new Vector3(a.x*d,a.y*d,a.z*d); }
		public override string ToString()
		{
			return "("+x.ToString("F2")+", "+y.ToString("F2")+", "+z.ToString("F2")+")";
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity { get { return new Quaternion { w=1 }; } }

		/// <summary>Degrees about z, then x, then y, as Unity turns them.</summary>
		public static Quaternion Euler(Vector3 euler)
		{
			double h=Math.PI/360;
			double cx=Math.Cos(euler.x*h),sx=Math.Sin(euler.x*h);
			double cy=Math.Cos(euler.y*h),sy=Math.Sin(euler.y*h);
			double cz=Math.Cos(euler.z*h),sz=Math.Sin(euler.z*h);
			return new Quaternion
			{
				x=(float)(cy*sx*cz+sy*cx*sz),
				y=(float)(sy*cx*cz-cy*sx*sz),
				z=(float)(cy*cx*sz-sy*sx*cz),
				w=(float)(cy*cx*cz+sy*sx*sz)
			};
		}
		/// <summary>The rotation whose forward is the given direction, with no roll.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			double toDegrees=180/Math.PI;
			float yaw=(float)(Math.Atan2(forward.x,forward.z)*toDegrees);
			float pitch=(float)(-Math.Atan2(forward.y,Math.Sqrt(forward.x*forward.x+forward.z*forward.z))*toDegrees);
			return Euler(new Vector3(pitch,yaw,0));
		}
		public override string ToString()
		{
			return "("+x.ToString("F2")+", "+y.ToString("F2")+", "+z.ToString("F2")+", "+w.ToString("F2")+")";
		}
	}

	public static class Time
	{
		/// <summary>Seconds since the last frame, as the host stepped it.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>Resumes a coroutine once this many seconds of game time have passed.</summary>
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds=seconds;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int frame;
		internal bool stopped;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header=header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}
}

// Stand-in for the Unity engine's navigation: an agent walks its object straight toward its
// destination at its speed and stops at the stopping distance, unless stopped or off. No path finding.
using System;

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		private Vector3 m_Destination;
		private bool hasPath;
		public bool isStopped;
		public float stoppingDistance;
		public float speed=3.5f;

		public Vector3 destination
		{
			get { return m_Destination; }
			set
			{
				m_Destination=value;
				hasPath=true;
			}
		}
		void Update()
		{
			float left=Vector3.Distance(transform.position,m_Destination)-stoppingDistance;
			if(hasPath&&!isStopped&&left>0)
			{
				transform.position=Vector3.MoveTowards(transform.position,m_Destination,Math.Min(speed*Time.deltaTime,left));
			}
		}
	}
}

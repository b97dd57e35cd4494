/*
 * Steers the NavMeshAgent each frame toward a destination transform, re-reading its position so a
 * moving target is followed. While patrolling, the destination is the current patrol point,
 * advanced once the agent is within its stopping distance; ActivateAI and DeactivateAI switch
 * agent and script together, and Run sets the agent to runSpeed.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Virtual.AI
{
	/// <summary>
	/// Walks the character's NavMeshAgent to destination and keeps following it. While isPetrolling,
	/// it walks between the patrol points instead.
	/// </summary>
	public class HumanAIMovement : MonoBehaviour {
		public Transform destination;
		public bool isPetrolling;
		public Transform[] patrolPoints;
		public float runSpeed=5f;
		private int patrolPoint;

		void Update()
		{
			NavMeshAgent agent=GetComponent<NavMeshAgent>();
			if(!agent.enabled)
			{
				return;
			}
			if(isPetrolling)
			{
				// Wraps around: with 3 points, index 2 goes back to 0; patrolPoints needs at least
				// one point while isPetrolling is set.
				if(Vector3.Distance(transform.position,patrolPoints[patrolPoint].position)<=agent.stoppingDistance)
				{
					patrolPoint=(patrolPoint+1)%patrolPoints.Length;
				}
				destination=patrolPoints[patrolPoint];
			}
			if(destination!=null)
			{
				agent.destination=destination.position;
			}
		}
		public void setDestination(Transform target)
		{
			destination=target;
		}
		public void setDestination(Transform target,float stoppingDistance)
		{
			destination=target;
			GetComponent<NavMeshAgent>().stoppingDistance=stoppingDistance;
		}
		public void ActivateAI()
		{
			GetComponent<NavMeshAgent>().enabled=true;
			enabled=true;
		}
		public void DeactivateAI()
		{
			GetComponent<NavMeshAgent>().enabled=false;
			enabled=false;
		}
		public void Run()
		{
			GetComponent<NavMeshAgent>().speed=runSpeed;
		}
	}
}

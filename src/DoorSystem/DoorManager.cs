using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Managers;
using DoorSystem.Serialized;
namespace DoorSystem
{
	/// <summary>
	/// Door with "InSide" and "OutSide" trigger children. Entering from one side plays the door
	/// animation, swaps room contents, and walks the character through to the MoveIn or MoveOut
	/// target.
	/// </summary>
	public class DoorManager : MonoBehaviour {
		//On Door Open
		public GameObject RoomItems;
		//On Door shut
		public GameObject previousRoomItems;
		//Tags
		public List<TagWithState> Tags;
		//inner door object
		private GameObject inSide;
		//out door object
		private GameObject outSide;
		//move player insidewards
		private Transform moveIn;
		//move palyer outwards
		private Transform moveOut;
		//reference
		private PlayerSwitching playerSwitch;
		//animatior
		private Animator m_Animator;
		private Transform outsideObject;
		[HideInInspector]public bool doorOpened;
		//target position for player
		private Vector3 targetPosition;
		//walk direction
		private Vector3 moveDirection;
		//player

		private GameObject m_Player;
		//switches
		
		//is door in side open?
		private bool isInSide;
		//is door out side open?
		private bool isOutSide;
		//if player is moving?
		private bool isMoving;
		//if player is navmesh agent?
		private bool isNavMesh;
		//if the object is not a player,the door shut the moment animation starts due to zero animation pausing
		//we add a bit amount of waiting time for non state objects
		
		public bool playPlayerAnimation=true;
		private float shutDoorWait=0.5f;
		private Vector3 destination=Vector3.zero;
		// Use this for initialization
		
		void Start () {
			// A missing child makes .gameObject or .transform throw here. That is caught and
			// logged, and the field stays null.
			try
			{
			 m_Animator=GetComponent<Animator>();
			}catch(System.Exception ex)
			{
				Debug.LogError("Animator Not found at "+gameObject.name);
			}
			try
			{
				inSide=transform.Find("InSide").gameObject;
			}catch(System.Exception ex)
			{
				Debug.LogError("InSide Object is nqot found in childrens of "+gameObject.name);
			}
			try
			{
				outSide=transform.Find("OutSide").gameObject;
			}catch(System.Exception ex)
			{
				Debug.LogError("OutSide Object is not found in childrens of "+gameObject.name);
			}
			try
			{
				playerSwitch=FindObjectOfType<PlayerSwitching>();
				
			}catch(System.Exception ex)
			{
				Debug.LogError("PlayerSwitching Object is not found in Scene.");
			}
			try
			{
				moveIn=transform.Find("MoveIn").transform;
			}catch(System.Exception ex)
			{
				Debug.LogError("MoveIn Object is not found in childrens of "+gameObject.name);
			}
			try
			{
				moveOut=transform.Find("MoveOut").transform;
			}catch(System.Exception ex)
			{
				Debug.LogError("MoveOut Object is not found in childrens of "+gameObject.name);
			}
			
		}
		/// <summary>
		/// Outside trigger method to pull player towards inside of door.
		/// </summary>
		public void PullOutSideTriggerEnter(GameObject player)
		{
			// Both triggers are hidden during the transition so neither can fire again partway
			// through.
			m_Animator.SetBool("inside",true);
			outSide.SetActive(false);
			inSide.SetActive(false);
			// The extra close delay is reset on every entry.
			shutDoorWait=0.5f;
			if(RoomItems!=null)
			{
				RoomItems.SetActive(true);
			}
			if(previousRoomItems!=null)
			{
				previousRoomItems.SetActive(false);
			}
			m_Player=player;
			if(playPlayerAnimation)
			{
				// Joystick input is frozen until the shutDoor coroutine re-enables it. This
				// requires a PlayerSwitching object in the scene.
				playerSwitch.joystick.GetComponent<EasyJoystick>().enable=false;
				playerSwitch.getCurrentPlayer().GetComponent<JoystickEvent>().Stop();
				targetPosition=moveIn.position;
				Vector3 lookAt=moveIn.position;
				// The height is flattened so the character only turns around the vertical axis.
				lookAt.y=player.transform.position.y;
				player.transform.LookAt(lookAt);
				// Root motion lets the walk animation carry the character forward.
				player.GetComponent<Animator>().applyRootMotion=true;
				isMoving=true;
			}
			StartCoroutine(shutDoorOutSide(player));
		}
		/// <summary>
		/// Pull player out side of the door.
		/// </summary>
		public void PullInSideTriggerEnter(GameObject player)
		{
			// Reverse of the outside path: RoomItems goes off and previousRoomItems comes back on.
			m_Animator.SetBool("openDoor",true);
			inSide.SetActive(false);
			outSide.SetActive(false);
			shutDoorWait=0.5f;
			m_Player=player;
			
			if(RoomItems!=null)
			{
				RoomItems.SetActive(false);
			}
			if(previousRoomItems!=null)
			{
				previousRoomItems.SetActive(true);
			}
			if(playPlayerAnimation)
			{
				playerSwitch.joystick.GetComponent<EasyJoystick>().enable=false;
				playerSwitch.getCurrentPlayer().GetComponent<JoystickEvent>().Stop();
				targetPosition=moveOut.position;
				Vector3 lookAt=moveOut.position;
				lookAt.y=player.transform.position.y;
				player.transform.LookAt(lookAt);
				player.GetComponent<Animator>().applyRootMotion=true;
				isMoving=true;
			}
			StartCoroutine(shutDoorInSide(player));
		}
		public void PullOutSideTriggerNonStateEnter(GameObject player)
		{
			m_Animator.SetBool("inside",true);
			outSide.SetActive(false);
			inSide.SetActive(false);
			shutDoorWait=0.5f;
			m_Player=player;
			
			// The NavMeshAgent is disabled so it does not fight the scripted move. Its destination
			// is saved and restored once the door closes.
			if(m_Player.GetComponent<NavMeshAgent>()!=null)
			{
				destination=m_Player.GetComponent<NavMeshAgent>().destination;
				m_Player.GetComponent<NavMeshAgent>().enabled=false;
				isNavMesh=true;
			}
			
			
			if(playPlayerAnimation)
			{
				targetPosition=moveIn.position;
				Vector3 lookAt=moveIn.position;
				lookAt.y=player.transform.position.y;
				player.transform.LookAt(lookAt);
				player.GetComponent<Animator>().applyRootMotion=true;
				isMoving=true;
			}
			StartCoroutine(shutDoorOutSide(player));
		}
		/// <summary>
		/// Pull player out side of the door.
		/// </summary>
		public void PullInSideTriggerNonStateEnter(GameObject player)
		{
			m_Animator.SetBool("openDoor",true);
			inSide.SetActive(false);
			outSide.SetActive(false);
			shutDoorWait=0.5f;
			m_Player=player;
			
			if(m_Player.GetComponent<NavMeshAgent>()!=null)
			{
				destination=m_Player.GetComponent<NavMeshAgent>().destination;
				m_Player.GetComponent<NavMeshAgent>().enabled=false;
				isNavMesh=true;
			}
			
			
			if(playPlayerAnimation)
			{
				targetPosition=moveOut.position;
				Vector3 lookAt=moveOut.position;
				lookAt.y=player.transform.position.y;
				player.transform.LookAt(lookAt);
				player.GetComponent<Animator>().applyRootMotion=true;
				isMoving=true;
			}
			StartCoroutine(shutDoorInSide(player));
		}
		/// <summary>
		/// Moves m_Player toward targetPosition at 2 units per second, once per frame, until
		/// isMoving is cleared.
		/// </summary>
		IEnumerator MoveTowards()
		{
			while(isMoving)
			{
				if(isMoving&&m_Player!=null)
				{
					m_Player.transform.position=Vector3.MoveTowards(m_Player.transform.position,targetPosition,Time.deltaTime*2f);
				}
				yield return null;
				
			}
		}
		/// <summary>
		/// Actual door animation
		/// </summary>
		IEnumerator shutDoorOutSide(GameObject player=null)
		{
			float walkwait=0;
			if(player != null && playPlayerAnimation)
			{
				//when player is atteahing to the object its playing a walk animation and moving towards target position
			player.GetComponent<Animator>().Play("WalkThroughDoor");
			// Play takes effect at the Animator's next update, so it is updated now for the length
			// read to be WalkThroughDoor's.
			player.GetComponent<Animator>().Update(0f);
			walkwait=player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
			// For a 2 s clip, the coroutine waits 1 s, starts the move, then waits 2/1.1 ≈ 1.82 s
			// before giving control back.
			yield return new WaitForSeconds(walkwait/2);
			StartCoroutine(MoveTowards());
			}
			
			// When the walk is skipped, walkwait stays 0 and this wait is zero.
			yield return new WaitForSeconds(walkwait/1.1f);
			if(playPlayerAnimation)
			{
			playerSwitch.joystick.GetComponent<EasyJoystick>().enable=true;
			player.GetComponent<Animator>().applyRootMotion=false;
			}
			StopCoroutine(MoveTowards());
			isMoving=false;
			// The door closes shutDoorWait (0.5 s) after the walk ends.
			yield return new WaitForSeconds(shutDoorWait);
			StopCoroutine(MoveTowards());
			
			m_Animator.SetBool("inside",false);
			outSide.SetActive(true);
			inSide.SetActive(true);
			// The agent is restored only if this door disabled it.
			if(isNavMesh&&m_Player.GetComponent<NavMeshAgent>()!=null)
			{
				m_Player.GetComponent<NavMeshAgent>().enabled=true;
				m_Player.GetComponent<NavMeshAgent>().destination=destination;
				isNavMesh=false;
			}
			
		}
		/// <summary>
		/// Actual door animation
		/// </summary>
		IEnumerator shutDoorInSide(GameObject player=null)
		{
			float walkwait=0;
			if(player != null&&playPlayerAnimation)
			{
				//when player is atteahing to the object its playing a walk animation and moving towards target position
			player.GetComponent<Animator>().Play("WalkThroughDoor");
			
			player.GetComponent<Animator>().Update(0f);
			walkwait=player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
			yield return new WaitForSeconds(walkwait/2);
			StartCoroutine(MoveTowards());
			}
			yield return new WaitForSeconds(walkwait/1.1f);
			
			if(playPlayerAnimation)
			{
			// On this path the character is snapped exactly onto the target at the end of the
			// walk.
			player.transform.position=targetPosition;
			playerSwitch.joystick.GetComponent<EasyJoystick>().enable=true;
			player.GetComponent<Animator>().applyRootMotion=false;
			}
			
			isMoving=false;
			yield return new WaitForSeconds(shutDoorWait);
			StopCoroutine(MoveTowards());
			
			m_Animator.SetBool("openDoor",false);
			inSide.SetActive(true);
			outSide.SetActive(true);
			if(isNavMesh&&m_Player.GetComponent<NavMeshAgent>()!=null)
			{
				m_Player.GetComponent<NavMeshAgent>().enabled=true;
				m_Player.GetComponent<NavMeshAgent>().destination=destination;
				isNavMesh=false;
			}
			
		}
	}
}

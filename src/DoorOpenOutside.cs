/*
 * Opens a door from its outer trigger for objects with a listed tag. It hides the parent's first
 * child, shows RoomItems and enables and restarts the DoubleCheck on RoomItems' "DoubleCheck"
 * child. After two seconds it moves the entering object once, and after three more it closes the
 * door and restores both colliders and the inside child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenOutside : MonoBehaviour {
	public GameObject RoomItems;
	public string[] Tags;
	private Animator m_Animator;
	private BoxCollider boxcollider;
	private Transform insideObject;
	private Managers.LevelManager levelManager;
	void Start()
	{
	  m_Animator=GetComponentInParent<Animator>();
	  boxcollider=GetComponentInParent<BoxCollider>();
	  // The parent's first child is taken as the inside trigger, so child order in the hierarchy
	  // matters.
	  insideObject=transform.parent.GetChild(0).transform;
	  levelManager=Managers.LevelManager.instance;
	}
	private void OnTriggerEnter(Collider other)
	{
		print("Parent = "+transform.parent.name);
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				m_Animator.SetBool("openDoor",true);
				insideObject.gameObject.SetActive(false);
				// With this trigger off, no new entry can restart the sequence until shutDoor
				// turns it back on.
				GetComponent<BoxCollider>().enabled=false;
				RoomItems.SetActive(true);
				GameObject dCheck=RoomItems.transform.Find("DoubleCheck").gameObject;
				dCheck.GetComponent<DoubleCheck>().enabled=true;
				dCheck.GetComponent<DoubleCheck>().StartCountDown();
				StartCoroutine(shutDoor(other.gameObject));
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
				}
			}
		}
	}
	IEnumerator shutDoor(GameObject player)
	{
		yield return new WaitForSeconds(2f);
		// This is a single step of at most Time.deltaTime*2 units; at 60 fps that is about 0.033
		// units toward the inside trigger.
		player.transform.position=Vector3.MoveTowards(player.transform.position, insideObject.position,Time.deltaTime*2f);
		yield return new WaitForSeconds(3f);
		m_Animator.SetBool("openDoor",false);
		GetComponent<BoxCollider>().enabled=true;
		insideObject.gameObject.SetActive(true);
		boxcollider.enabled=true;
	}
}

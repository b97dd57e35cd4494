/*
 * Opens an inner door from its outside trigger. A Tags match hides the parent's first child,
 * disables this trigger and switches on both double-check objects and nextRoomItems. After two
 * seconds it nudges the entering object toward the inside child. Three seconds later it closes the
 * door, re-enables both colliders and hides previousRoomItems. A SimpleDoorTags match only opens
 * the door and closes it five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InnerDoorOpenOutside : MonoBehaviour {
	public GameObject previousRoomItems;
    public GameObject nextRoomItems;
	public GameObject outterDCheck;
	public GameObject innerDCheck;
	public GameObject doubleCheck;
	public string[] Tags;
	public string[] SimpleDoorTags;
	private Animator m_Animator;
	private BoxCollider boxcollider;
	private Transform insideObject;
	void Start()
	{
	  m_Animator=GetComponentInParent<Animator>();
	  // The search starts at the parent, past this trigger's own BoxCollider.
	  boxcollider=transform.parent.GetComponentInParent<BoxCollider>();
	  // The parent's first child is taken as the inside trigger, so hierarchy order matters.
	  insideObject=transform.parent.GetChild(0).transform;
	}
	private void OnTriggerEnter(Collider other)
	{
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				m_Animator.SetBool("openDoor",true);
				if(insideObject!=null)
				{
				  insideObject.gameObject.SetActive(false);
				}
				// With this trigger off, repeated entries on the Tags path cannot restart the
				// sequence until shutDoor turns it back on.
				GetComponent<BoxCollider>().enabled=false;
				if(outterDCheck!=null)
				{
					outterDCheck.SetActive(true);
				}
				if(innerDCheck!=null)
				{
					innerDCheck.SetActive(true);
				}
				if(nextRoomItems!=null)
				{
					nextRoomItems.SetActive(true);
				}
				// When there is no next room, the DoubleCheck countdown is never armed.
				if(nextRoomItems!=null&&doubleCheck!=null)
				{
				 doubleCheck.GetComponent<DoubleCheck>().enabled=true;
				 doubleCheck.GetComponent<DoubleCheck>().StartCountDown();
				}
				StartCoroutine(shutDoor(other.gameObject));
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
				}
			}
		}
		if(SimpleDoorTags.Length>0)
		{
		  for(int i=0;i<SimpleDoorTags.Length;i++)
		  {
			if(other.gameObject.CompareTag(SimpleDoorTags[i]))
			{
				m_Animator.SetBool("openDoor",true);
				
				StartCoroutine(SimpeDoorShut());
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
				}
			}
		  }
		}
	}
	IEnumerator shutDoor(GameObject player)
	{
		yield return new WaitForSeconds(2f);
		if(insideObject!=null)
		{
	  	 // A single step of at most Time.deltaTime*2 units, about 0.033 units at 60 fps.
	  	 player.transform.position=Vector3.MoveTowards(player.transform.position, insideObject.position,Time.deltaTime*2f);
		}
		yield return new WaitForSeconds(3f);
		m_Animator.SetBool("openDoor",false);
		GetComponent<BoxCollider>().enabled=true;
		// Unity's implicit bool test is also false for a destroyed object.
		if(insideObject)
		{
     	 insideObject.gameObject.SetActive(true);
		}
		boxcollider.enabled=true;
		if(previousRoomItems!=null)
		{
			previousRoomItems.SetActive(false);
		}
	}
	IEnumerator SimpeDoorShut()
	{
		yield return new WaitForSeconds(5f);
		m_Animator.SetBool("openDoor",false);
		boxcollider.enabled=true;
       
	}
}

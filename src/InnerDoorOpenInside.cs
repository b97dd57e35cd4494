/*
 * Opens an inner door from its inside trigger in two modes. Objects with a Tags tag hide the
 * "Outside" sibling, switch on outterDCheck and nextRoomItems, and restart DCheck's countdown.
 * Five seconds later the door closes and previousRoomItems is hidden. Objects with a
 * SimpleDoorTags tag only open the door and close it five seconds later, without touching any room
 * items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InnerDoorOpenInside : MonoBehaviour {
	public GameObject previousRoomItems;
	public GameObject nextRoomItems;
	public GameObject DCheck;
	public GameObject outterDCheck;
	public string[] Tags;
	public string[] SimpleDoorTags;
	private Animator m_Animator;
	private BoxCollider boxcollider;
	private Transform outsideObject;
	void Start()
	{
		m_Animator=GetComponentInParent<Animator>();
		boxcollider=GetComponentInParent<BoxCollider>();
		outsideObject=transform.parent.Find("Outside").transform;
	}
	private void OnTriggerEnter(Collider other)
	{
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				m_Animator.SetBool("inside",true);
				if(outsideObject!=null)
				{
				 outsideObject.gameObject.SetActive(false);
				}
                // Each optional object is skipped when left unassigned.
                if(outterDCheck!=null)
				{
					outterDCheck.SetActive(true);
				}
				if(DCheck!=null)
				{
				   DCheck.GetComponent<DoubleCheck>().enabled=true;
				   DCheck.GetComponent<DoubleCheck>().StartCountDown();
				}
				if(nextRoomItems!=null)
				{
					nextRoomItems.SetActive(true);
				}
				StartCoroutine(shutDoor());
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
				}
			}
		}
		// A tag present in both lists runs both paths and starts both close coroutines.
		if(SimpleDoorTags.Length>0)
		{
		  for(int i=0;i<SimpleDoorTags.Length;i++)
		  {
			if(other.gameObject.CompareTag(SimpleDoorTags[i]))
			{
				m_Animator.SetBool("inside",true);
				if(outsideObject!=null)
				{
				 outsideObject.gameObject.SetActive(false);
				}
				StartCoroutine(SimpeDoorShut());
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
				}
			}
		  }
		}
	}
	IEnumerator shutDoor()
	{
		yield return new WaitForSeconds(5f);
		m_Animator.SetBool("inside",false);
		outsideObject.gameObject.SetActive(true);
		boxcollider.enabled=true;
		if(previousRoomItems!=null)
		{
			previousRoomItems.SetActive(false);
		}
	}
	IEnumerator SimpeDoorShut()
	{
		yield return new WaitForSeconds(5f);
		if(outsideObject!=null)
		{
		 outsideObject.gameObject.SetActive(true);
		}
		m_Animator.SetBool("inside",false);
		boxcollider.enabled=true;
       
	}
}

/*
 * Runs the same five-second open-and-close cycle for objects tagged Player only, and hides
 * RoomItems on every close, so RoomItems must be assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenInsideSimple : MonoBehaviour {
	public GameObject RoomItems;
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
		if(other.gameObject.CompareTag("Player"))
		{
			m_Animator.SetBool("inside",true);
			outsideObject.gameObject.SetActive(false);
			// Stopping earlier coroutines pushes the close back to five seconds after the latest
			// entry.
			StopAllCoroutines();
			StartCoroutine(shutDoor());
			if(!boxcollider.isTrigger)
			{
				boxcollider.enabled=false;
			}
		}
	}
	IEnumerator shutDoor()
	{
		yield return new WaitForSeconds(5f);
		m_Animator.SetBool("inside",false);
		outsideObject.gameObject.SetActive(true);
		boxcollider.enabled=true;
		RoomItems.SetActive(false);
	}
}

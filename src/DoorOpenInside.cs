/*
 * Opens a door from its inner trigger when a collider with a listed tag enters, and hides the
 * parent's "Outside" child. Five seconds later it closes the door, shows that child again and
 * re-enables the door collider. If RoomItems is set, that close also hides RoomItems and clears
 * doorOpened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenInside : MonoBehaviour {
	public GameObject RoomItems;
	public string[] Tags;
	private Animator m_Animator;
	private BoxCollider boxcollider;
	private Transform outsideObject;
	[HideInInspector] public bool doorOpened;
	private Managers.LevelManager levelManager;
	void Start()
	{
		m_Animator=GetComponentInParent<Animator>();
		boxcollider=GetComponentInParent<BoxCollider>();
		outsideObject=transform.parent.Find("Outside").transform;
		levelManager=FindObjectOfType<Managers.LevelManager>();
	}
	private void OnTriggerEnter(Collider other)
	{
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				m_Animator.SetBool("inside",true);
				outsideObject.gameObject.SetActive(false);
				doorOpened=true;
				// A later entry restarts the 5 seconds instead of adding a second close.
				StopAllCoroutines();
				StartCoroutine(shutDoor());
				// A solid parent collider is switched off so the entering object can pass through;
				// a trigger collider is left alone.
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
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
		if(RoomItems!=null)
		{
			RoomItems.SetActive(false);
			doorOpened=false;
		}
	}
}

/*
 * Opens a door once for a collider with a listed tag and shows RoomItems if set. The Animator and
 * collider are assigned in the Inspector. DoorStatus then stays true, so later entries do nothing
 * until something resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorOpenOutsideSimple : MonoBehaviour {
	public GameObject RoomItems;
	public bool DoorStatus;
	public string[] Tags;
	public Animator m_Animator;
	public BoxCollider boxcollider;
	private Managers.LevelManager levelManager=Managers.LevelManager.instance;
	void Start () {
		
	}
	
	private void OnTriggerEnter(Collider other)
	{
		print("Parent = "+transform.parent.name);
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i])&&DoorStatus==false)
			{
				m_Animator.SetBool("openDoor",true);
				if(RoomItems!=null)
				{
					RoomItems.SetActive(true);
				}
				if(!boxcollider.isTrigger)
				{
					boxcollider.enabled=false;
				}
				DoorStatus=true;
			}
		}
	}
	IEnumerator shutDoor(GameObject player)
	{
		yield return new WaitForSeconds(2f);
		yield return new WaitForSeconds(3f);
		m_Animator.SetBool("openDoor",false);
		boxcollider.enabled=true;
	}
}

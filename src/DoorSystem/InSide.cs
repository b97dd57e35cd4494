/*
 * Passes entries on a door's inside trigger to the DoorManager on a parent. Each tag entry whose
 * Tag matches picks the stateful or non-state pull by its hasState flag.
 */
using UnityEngine;
using UnityEngine.AI;
using DoorSystem;
namespace DoorSystem
{
public class InSide : MonoBehaviour {
	//Receiver of the Trigger Events of this Door.
	private DoorManager doorManager;
	// Use this for initialization
	void Start () {
		if(GetComponentInParent<DoorManager>()!=null)
		{
		  doorManager=GetComponentInParent<DoorManager>();
		}else
		{
			Debug.LogError("Door's parent does not contains DoorManager.");
		}
	}
	private void OnTriggerEnter(Collider other)
	{
		// Every matching entry makes a call, so a tag listed twice starts the door sequence twice.
		for(int i=0;i<doorManager.Tags.Count;i++)
		{
			if(other.gameObject.CompareTag(doorManager.Tags[i].Tag)&&doorManager.Tags[i].hasState==true)
			{
				doorManager.PullInSideTriggerEnter(other.gameObject);
			}
			else if(other.gameObject.CompareTag(doorManager.Tags[i].Tag)&&doorManager.Tags[i].hasState==false)
			{
				doorManager.PullInSideTriggerNonStateEnter(other.gameObject);
			}
		}
	}
}
}

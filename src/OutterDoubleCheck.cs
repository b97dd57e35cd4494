/*
 * Hides RoomItems six seconds after SwitchOffRoom unless an object with a listed tag enters this
 * trigger first. Such an entry cancels the pending hide and shows the items again if they were
 * off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OutterDoubleCheck : MonoBehaviour {
	private bool count;
	public GameObject RoomItems;
	private bool PlayerEntered;
	public string[] Tags;
	public float time=10f;
	private Coroutine disableRoutine;
	public void SwitchOffRoom()
	{
		// Only the latest call's handle is kept, so only that hide can be cancelled.
		disableRoutine=StartCoroutine(DisableAllItems());
	}
	IEnumerator DisableAllItems()
	{
		yield return new WaitForSeconds(6);
		RoomItems.SetActive(false);

	}
	private void OnTriggerEnter(Collider other)
	{
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				if(disableRoutine!=null)
				{
					StopCoroutine(disableRoutine);
					disableRoutine=null;
				}
				if(RoomItems.activeInHierarchy==false)
				{
					RoomItems.SetActive(true);
				}
			}
		}
	}
}

/*
 * After StartCountDown, counts time down and hides RoomItems if no listed-tag object entered this
 * trigger before it ran out. An entry before then stops the count and disables this component,
 * leaving the items on.
 */
using UnityEngine;

public class DoubleCheck : MonoBehaviour {
	private bool count;
	public GameObject RoomItems;
	private bool PlayerEntered;
	public string[] Tags;
	public float time=10f;
	//the time each countdown starts from, taken at the first one
	private float countFrom=-1;
	
	void Start () {
		
	}

	public void StartCountDown()
	{
		if(countFrom<0)
		{
			countFrom=time;
		}
		time=countFrom;
		PlayerEntered=false;
		count=true;
	}
	private void Update()
	{
		// From 10, time passes below 0 after about 10 s, and the check below then hides the items
		// on that same frame.
		if(count&&time>-1)
		{
			time-=Time.deltaTime;
		}
		if(PlayerEntered==false&&time<0)
		{
			print("Update Items Off.");
			RoomItems.SetActive(false);
			count=false;
			GetComponent<DoubleCheck>().enabled=false;
		}
	}
	private void OnTriggerEnter(Collider other)
	{
		for(int i=0;i<Tags.Length;i++)
		{
			if(other.gameObject.CompareTag(Tags[i]))
			{
				PlayerEntered=true;
				// An entry after expiry also hides the items; a time of exactly 0 matches neither
				// branch.
				if(time<0)
				{
					print("Items Off.");
					RoomItems.SetActive(false);
					count=false;
					GetComponent<DoubleCheck>().enabled=false;
				}
				else if(time>0)
				{
					count=false;
					GetComponent<DoubleCheck>().enabled=false;
				}
			}
		}
	}
}

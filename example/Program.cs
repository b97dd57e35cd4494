// The host's part: builds one small house in code, as a scene would hold it, then walks the player
// in through the door's OutSide trigger and back out through InSide, stepping the frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using DoorSystem;
using DoorSystem.Serialized;

class Program
{
	static GameObject door;
	static GameObject hall;
	static GameObject kitchen;
	static GameObject player;
	static GameObject joystick;

	static GameObject Child(string name,GameObject parent,Vector3 position)
	{
		GameObject child=new GameObject(name);
		child.transform.parent=parent!=null?parent.transform:null;
		child.transform.position=position;
		return child;
	}

	static void Print(string stage)
	{
		Animator doorAnimator=door.GetComponent<Animator>();
		Console.WriteLine(stage);
		Console.WriteLine("  door: inside="+doorAnimator.GetBool("inside")+" openDoor="+doorAnimator.GetBool("openDoor")
			+"; triggers: InSide="+door.transform.Find("InSide").gameObject.activeSelf+" OutSide="+door.transform.Find("OutSide").gameObject.activeSelf);
		Console.WriteLine("  rooms: hall="+hall.activeSelf+" kitchen="+kitchen.activeSelf
			+"; joystick enable="+joystick.GetComponent<EasyJoystick>().enable+"; player at "+player.transform.position);
	}

	static void Main()
	{
		hall=Child("Hall",null,new Vector3(0,0,-4));
		kitchen=Child("Kitchen",null,new Vector3(0,0,4));
		kitchen.SetActive(false);

		door=Child("KitchenDoor",null,Vector3.zero);
		door.AddComponent<Animator>();
		GameObject inSide=Child("InSide",door,new Vector3(0,0,1));
		inSide.AddComponent<BoxCollider>().isTrigger=true;
		inSide.AddComponent<InSide>();
		GameObject outSide=Child("OutSide",door,new Vector3(0,0,-1));
		outSide.AddComponent<BoxCollider>().isTrigger=true;
		outSide.AddComponent<OutSide>();
		Child("MoveIn",door,new Vector3(0,0,2));
		Child("MoveOut",door,new Vector3(0,0,-2));
		DoorManager doorManager=door.AddComponent<DoorManager>();
		doorManager.RoomItems=kitchen;
		doorManager.previousRoomItems=hall;
		doorManager.Tags=new List<TagWithState> { new TagWithState { Tag="Player",hasState=true } };

		player=Child("Player",null,new Vector3(0,0,-1.5f));
		player.tag="Player";
		player.AddComponent<CapsuleCollider>();
		Animator playerAnimator=player.AddComponent<Animator>();
		Host.SetClipLength(playerAnimator,"WalkThroughDoor",2f);
		player.AddComponent<JoystickEvent>();

		joystick=Child("Joystick",null,Vector3.zero);
		joystick.AddComponent<EasyJoystick>();
		PlayerSwitching playerSwitching=Child("PlayerSwitching",null,Vector3.zero).AddComponent<PlayerSwitching>();
		playerSwitching.joystick=joystick;
		playerSwitching.players=new[] { player };

		Host.Step(0.02f);
		Print("In the hall:");
		Host.Enter(outSide,player);
		Print("Player enters the OutSide trigger:");
		Host.Run(1.5f);
		Print("1.5 s later, walking through:");
		Host.Run(2f);
		Print("3.5 s after entering, the door has closed behind the player:");
		Host.Enter(inSide,player);
		Print("Player enters the InSide trigger:");
		Host.Run(1.5f);
		Print("1.5 s later, walking back:");
		Host.Run(2f);
		Print("3.5 s after entering, back in the hall:");
	}
}

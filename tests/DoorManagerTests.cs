/*
 * Checks a DoorManager door between two rooms by building the door, its trigger and move-point
 * children, a character and a PlayerSwitching, then entering the triggers through Host and
 * advancing time. Each test reads its results from scene state: the door Animator's bools, which
 * rooms and triggers are active, the joystick's enable flag, and the character's pose or
 * NavMeshAgent. The constructor makes the shared hall, kitchen, door and joystick. House completes
 * the scene once the character exists, because the tag list and the switching are built from that
 * character.
 */
using System.Collections.Generic;
using DoorSystem;
using DoorSystem.Serialized;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class DoorManagerTests : Scene
{
	GameObject hall;
	GameObject kitchen;
	GameObject door;
	GameObject joystick;
	GameObject inSide;
	GameObject outSide;

	public DoorManagerTests()
	{
		hall=Obj("Hall");
		// The kitchen starts inactive and the hall active, so a pass inward shows as the two
		// swapping and a pass outward as them swapping back.
		kitchen=Obj("Kitchen",null,0,false);
		door=Obj("Door");
		joystick=Obj("Joystick");
	}

	/// <summary>A door between hall and kitchen, and the PlayerSwitching that controls character.</summary>
	DoorManager House(GameObject character,bool hasState)
	{
		door.AddComponent<Animator>();
		inSide=Trigger<InSide>("InSide",door).gameObject;
		outSide=Trigger<OutSide>("OutSide",door).gameObject;
		Obj("MoveIn",door,2);
		Obj("MoveOut",door,-2);
		DoorManager manager=door.AddComponent<DoorManager>();
		manager.RoomItems=kitchen;
		manager.previousRoomItems=hall;
		// Only the character's own tag is listed, and hasState picks the branch under test: the
		// joystick-driven walk when true, the NavMeshAgent hand-off when false.
		manager.Tags=new List<TagWithState> { new TagWithState { Tag=character.tag,hasState=hasState } };
		// The two-second walk clip sets the timing checked below: the character is still walking
		// at 1.5 s and has control back by 2.9 s.
		Host.SetClipLength(character.AddComponent<Animator>(),"WalkThroughDoor",2);
		joystick.AddComponent<EasyJoystick>();
		PlayerSwitching switching=Obj("Switching").AddComponent<PlayerSwitching>();
		switching.joystick=joystick;
		switching.players=new[] { character };
		return manager;
	}

	[Fact]
	public void ATagWithStateWalksThroughTheDoorInAndBackOut()
	{
		GameObject player=Actor("Player",-1.5f);
		player.transform.position=new Vector3(1,0,-1.5f);
		player.AddComponent<JoystickEvent>();
		House(player,true);
		Animator animator=player.GetComponent<Animator>();
		animator.SetBool("walk",true);
		Animator doorAnimator=door.GetComponent<Animator>();
		Host.Enter(outSide,player);
		Assert.True(doorAnimator.GetBool("inside"));
		Assert.False(inSide.activeSelf||outSide.activeSelf);
		Assert.True(kitchen.activeSelf);
		Assert.False(hall.activeSelf);
		Assert.False(joystick.GetComponent<EasyJoystick>().enable);
		Assert.False(animator.GetBool("walk"));
		// The expected facing is MoveIn minus the player: (0,0,2)-(1,0,-1.5)=(-1,0,3.5), so the
		// player turns toward the inner move point before walking.
		Assert.Equal(Quaternion.LookRotation(new Vector3(-1,0,3.5f)),player.transform.rotation);
		Assert.True(animator.applyRootMotion);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("WalkThroughDoor"));
		// The player has not moved at 0.9 s and is partway in at 1.5 s. At 3.4 s the door closes
		// and both triggers are active again.
		Host.Run(0.9f);
		Assert.Equal(-1.5f,player.transform.position.z);
		Host.Run(0.6f);
		Assert.InRange(player.transform.position.z,-1.2f,0);
		Host.Run(1.4f);
		Assert.True(joystick.GetComponent<EasyJoystick>().enable);
		Assert.False(animator.applyRootMotion);
		Assert.True(doorAnimator.GetBool("inside"));
		Host.Run(0.5f);
		Assert.False(doorAnimator.GetBool("inside"));
		Assert.True(inSide.activeSelf&&outSide.activeSelf);
		Vector3 inward=player.transform.position;

		Host.Enter(inSide,player);
		Assert.True(doorAnimator.GetBool("openDoor"));
		Assert.False(kitchen.activeSelf);
		Assert.True(hall.activeSelf);
		Assert.False(joystick.GetComponent<EasyJoystick>().enable);
		Host.Run(2.9f);
		// Walking out ends exactly on MoveOut at (0,0,-2), while the walk in ends wherever root
		// motion leaves it and only needs a positive z.
		Assert.Equal(new Vector3(0,0,-2),player.transform.position);
		Assert.True(joystick.GetComponent<EasyJoystick>().enable);
		Assert.True(doorAnimator.GetBool("openDoor"));
		Host.Run(0.5f);
		Assert.False(doorAnimator.GetBool("openDoor"));
		Assert.True(inSide.activeSelf&&outSide.activeSelf);
		Assert.True(inward.z>0);
	}

	[Fact]
	public void ATagWithoutStateHasItsNavMeshAgentOffThroughTheDoorAndBackWithItsDestination()
	{
		GameObject npc=Actor("NPC",-1.5f);
		NavMeshAgent agent=npc.AddComponent<NavMeshAgent>();
		agent.destination=new Vector3(0,0,9);
		agent.isStopped=true;
		DoorManager manager=House(npc,false);
		Host.Enter(outSide,npc);
		Assert.False(agent.enabled);
		Assert.True(door.GetComponent<Animator>().GetBool("inside"));
		Host.Run(3.4f);
		Assert.False(door.GetComponent<Animator>().GetBool("inside"));
		Assert.True(agent.enabled);
		Assert.Equal(new Vector3(0,0,9),agent.destination);

		Host.Enter(inSide,npc);
		Assert.False(agent.enabled);
		Host.Run(3.4f);
		Assert.True(agent.enabled);
		Assert.Equal(new Vector3(0,0,-2),npc.transform.position);

		// With playPlayerAnimation off, the character is not moved at all, and after 0.6 s the
		// trigger and the agent are already back on.
		manager.playPlayerAnimation=false;
		npc.transform.position=new Vector3(1,0,-1);
		Host.Enter(inSide,npc);
		Host.Run(0.6f);
		Assert.Equal(new Vector3(1,0,-1),npc.transform.position);
		Assert.True(inSide.activeSelf&&agent.enabled);
	}

	[Fact]
	public void MissingPartsAreLogged()
	{
		door.AddComponent<DoorManager>();
		// Both triggers are made without a parent, so the door has no children to find and its
		// parent holds no DoorManager; one 0.02 s step is enough for all five errors to be logged.
		GameObject stray=Trigger<InSide>("InSide",null).gameObject;
		Trigger<OutSide>("OutSide",null);
		string errors=Errors(()=>Host.Step(0.02f));
		Assert.Contains("InSide Object is nqot found in childrens of Door",errors);
		Assert.Contains("OutSide Object is not found in childrens of Door",errors);
		Assert.Contains("MoveIn Object is not found in childrens of Door",errors);
		Assert.Contains("MoveOut Object is not found in childrens of Door",errors);
		Assert.Contains("Door's parent does not contains DoorManager.",errors);
	}
}

/*
 * Checks each door trigger behaviour on its own: the inside and outside openers, their simple and
 * inner-door variants, the two room countdowns and the lawn gate. Door builds the shared door,
 * with an Animator and a solid BoxCollider, plus an inactive room. Each test adds the trigger it
 * needs, wires its tags and rooms, then drives entries through Host and advances time. Results are
 * read from the door Animator's inside or openDoor bool, which sibling trigger and colliders are
 * active, the rooms' active flags and the countdown's time field.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DoorTests : Scene
{
	GameObject door;
	GameObject room;
	GameObject player;

	public DoorTests()
	{
		player=Actor("Player",-2);
	}

	/// <summary>A door with an Animator and a solid BoxCollider; its children are the triggers.</summary>
	GameObject Door()
	{
		door=Obj("Door");
		door.AddComponent<Animator>();
		door.AddComponent<BoxCollider>();
		room=Obj("Room",null,0,false);
		return door;
	}

	[Fact]
	public void DoorOpenInsideOpensForItsTagsAndClosesAfterFiveSeconds()
	{
		Door();
		DoorOpenInside inside=Trigger<DoorOpenInside>("Inside",door,false);
		GameObject outside=Obj("Outside",door);
		inside.Tags=new[] { "Enemy","Player" };
		inside.RoomItems=room;
		room.SetActive(true);
		// A character whose tag is not in Tags leaves the door shut; only the Player entry below
		// opens it.
		Host.Enter(inside.gameObject,Actor("Cat"));
		Assert.False(door.GetComponent<Animator>().GetBool("inside"));

		Host.Enter(inside.gameObject,player);
		Assert.True(door.GetComponent<Animator>().GetBool("inside"));
		Assert.False(outside.activeSelf);
		Assert.True(inside.doorOpened);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		// The door stays open through 4.9 s and closes at 5.0 s, which restores the outside
		// trigger and the solid collider and switches the room off.
		Host.Run(4.9f);
		Assert.True(door.GetComponent<Animator>().GetBool("inside"));
		Host.Run(0.1f);
		Assert.False(door.GetComponent<Animator>().GetBool("inside"));
		Assert.True(outside.activeSelf);
		Assert.True(door.GetComponent<BoxCollider>().enabled);
		Assert.False(room.activeSelf);
		Assert.False(inside.doorOpened);
	}

	[Fact]
	public void DoorOpenInsideKeepsATriggerParentOnAndStaysOpenedWithoutRoomItems()
	{
		// With the parent collider marked as a trigger, it is left enabled on entry. With no
		// RoomItems set, the door still closes at 5 s, but doorOpened stays true.
		Door().GetComponent<BoxCollider>().isTrigger=true;
		DoorOpenInside inside=Trigger<DoorOpenInside>("Inside",door,false);
		Obj("Outside",door);
		inside.Tags=new[] { "Player" };
		Host.Enter(inside.gameObject,player);
		Assert.True(door.GetComponent<BoxCollider>().enabled);
		Host.Run(5);
		Assert.False(door.GetComponent<Animator>().GetBool("inside"));
		Assert.True(inside.doorOpened);
	}

	[Fact]
	public void DoorOpenInsideSimpleOpensForThePlayerOnly()
	{
		Door();
		DoorOpenInsideSimple inside=Trigger<DoorOpenInsideSimple>("Inside",door,false);
		GameObject outside=Obj("Outside",door);
		inside.RoomItems=room;
		room.SetActive(true);
		// No Tags are set on this variant; an NPC's entry is ignored and the player's entry opens
		// the door.
		Host.Enter(inside.gameObject,Actor("NPC"));
		Assert.False(door.GetComponent<Animator>().GetBool("inside"));

		Host.Enter(inside.gameObject,player);
		Assert.True(door.GetComponent<Animator>().GetBool("inside"));
		Assert.False(outside.activeSelf);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Host.Run(5);
		Assert.False(door.GetComponent<Animator>().GetBool("inside"));
		Assert.True(outside.activeSelf);
		Assert.True(door.GetComponent<BoxCollider>().enabled);
		Assert.False(room.activeSelf);
	}

	[Fact]
	public void DoorOpenOutsideOpensStartsTheRoomCheckPullsTheCharacterInAndCloses()
	{
		Door();
		GameObject inside=Obj("Inside",door,2);
		DoorOpenOutside outside=Trigger<DoorOpenOutside>("Outside",door);
		outside.Tags=new[] { "Player" };
		outside.RoomItems=room;
		DoubleCheck check=Trigger<DoubleCheck>("DoubleCheck",room);
		// The countdown starts disabled so that its enabling on entry can be checked. When the
		// door closes, its time reads 5 to one decimal and the room is still on.
		check.enabled=false;
		check.RoomItems=room;
		Host.Enter(outside.gameObject,player);
		Assert.True(door.GetComponent<Animator>().GetBool("openDoor"));
		Assert.False(inside.activeSelf);
		Assert.False(outside.GetComponent<BoxCollider>().enabled);
		Assert.True(room.activeSelf);
		Assert.True(check.enabled);
		// The player starts at z=-2 and is expected at z=-1.96 after 2 s, a slow pull toward
		// Inside.
		Host.Run(2);
		Assert.Equal(-1.96f,player.transform.position.z,3);
		Host.Run(3);
		Assert.False(door.GetComponent<Animator>().GetBool("openDoor"));
		Assert.True(outside.GetComponent<BoxCollider>().enabled);
		Assert.True(inside.activeSelf);
		Assert.Equal(5,check.time,1);
		Assert.True(room.activeSelf);
	}

	[Fact]
	public void DoorOpenOutsideSimpleOpensOnceAndStaysLatched()
	{
		Door();
		DoorOpenOutsideSimple outside=Trigger<DoorOpenOutsideSimple>("Outside",door);
		outside.Tags=new[] { "Player" };
		outside.m_Animator=door.GetComponent<Animator>();
		outside.boxcollider=door.GetComponent<BoxCollider>();
		outside.RoomItems=room;
		Host.Enter(outside.gameObject,player);
		Assert.True(door.GetComponent<Animator>().GetBool("openDoor"));
		Assert.True(room.activeSelf);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Assert.True(outside.DoorStatus);
		// Clearing openDoor by hand and entering again shows that DoorStatus latches: the second
		// entry does not set the bool again.
		door.GetComponent<Animator>().SetBool("openDoor",false);
		Host.Enter(outside.gameObject,player);
		Assert.False(door.GetComponent<Animator>().GetBool("openDoor"));
	}

	[Fact]
	public void DoubleCheckSwitchesTheRoomOffUnlessATaggedCharacterArrivesInTime()
	{
		Door();
		room.SetActive(true);
		DoubleCheck late=Trigger<DoubleCheck>("Late",null);
		late.RoomItems=room;
		late.Tags=new[] { "Player" };
		// With time=1, the room goes off between 0.9 and 1.1 s and the check disables itself.
		// After re-enabling and restarting, it counts the full second again rather than resuming.
		late.time=1;
		late.StartCountDown();
		Host.Run(1.1f);
		Assert.False(room.activeSelf);
		Assert.False(late.enabled);
		room.SetActive(true);
		late.enabled=true;
		late.StartCountDown();
		Host.Run(0.9f);
		Assert.True(room.activeSelf);
		Host.Run(0.2f);
		Assert.False(room.activeSelf);

		room.SetActive(true);
		DoubleCheck check=Trigger<DoubleCheck>("InTime",null);
		check.RoomItems=room;
		check.Tags=new[] { "Player" };
		check.time=1;
		check.StartCountDown();
		Host.Run(0.5f);
		// A tagged entry at 0.5 s disables the check, so the room is still on after the original
		// one-second deadline has passed.
		Host.Enter(check.gameObject,player);
		Assert.False(check.enabled);
		Host.Run(1);
		Assert.True(room.activeSelf);
		check.enabled=true;
		check.StartCountDown();
		Host.Run(1.1f);
		Assert.False(room.activeSelf);
	}

	[Fact]
	public void OutterDoubleCheckSwitchesTheRoomOffAfterSixSecondsUnlessATaggedCharacterEnters()
	{
		Door();
		room.SetActive(true);
		OutterDoubleCheck check=Trigger<OutterDoubleCheck>("Check",null);
		check.RoomItems=room;
		check.Tags=new[] { "Player" };
		// SwitchOffRoom waits six seconds: the room is on at 5.9 s and off at 6.0 s. In the second
		// run, an entry at 3 s cancels it, and the room stays on through 7 s.
		check.SwitchOffRoom();
		Host.Run(5.9f);
		Assert.True(room.activeSelf);
		Host.Run(0.1f);
		Assert.False(room.activeSelf);

		check.SwitchOffRoom();
		Host.Run(3);
		Host.Enter(check.gameObject,player);
		Assert.True(room.activeSelf);
		Host.Run(4);
		Assert.True(room.activeSelf);
	}

	[Fact]
	public void InnerDoorOpenInsideSwapsRoomsForTagsAndOnlyAnimatesForSimpleDoorTags()
	{
		Door();
		GameObject previous=Obj("Previous");
		InnerDoorOpenInside inside=Trigger<InnerDoorOpenInside>("Inside",door,false);
		GameObject outside=Obj("Outside",door);
		GameObject outter=Obj("OutterCheck",null,0,false);
		DoubleCheck check=Trigger<DoubleCheck>("Check",null);
		check.enabled=false;
		check.RoomItems=room;
		inside.previousRoomItems=previous;
		inside.nextRoomItems=room;
		inside.DCheck=check.gameObject;
		inside.outterDCheck=outter;
		inside.Tags=new[] { "Player" };
		// Player is in Tags and NPC only in SimpleDoorTags. The player's entry swaps rooms and
		// starts both checks; the NPC's entry only animates the door and leaves the previous room
		// active.
		inside.SimpleDoorTags=new[] { "NPC" };
		Host.Enter(inside.gameObject,player);
		Animator animator=door.GetComponent<Animator>();
		Assert.True(animator.GetBool("inside"));
		Assert.False(outside.activeSelf);
		Assert.True(outter.activeSelf);
		Assert.True(check.enabled);
		Assert.True(room.activeSelf);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Host.Run(5);
		Assert.False(animator.GetBool("inside"));
		Assert.True(outside.activeSelf);
		Assert.True(door.GetComponent<BoxCollider>().enabled);
		// After the 5 s close, the previous room is off and the countdown's time reads about 5.
		Assert.False(previous.activeSelf);
		Assert.Equal(5,check.time,1);

		previous.SetActive(true);
		Host.Enter(inside.gameObject,Actor("NPC"));
		Assert.True(animator.GetBool("inside"));
		Assert.False(outside.activeSelf);
		Assert.False(door.GetComponent<BoxCollider>().enabled);
		Host.Run(5);
		Assert.False(animator.GetBool("inside"));
		Assert.True(outside.activeSelf);
		Assert.True(door.GetComponent<BoxCollider>().enabled);
		Assert.True(previous.activeSelf);
	}

	[Fact]
	public void InnerDoorOpenOutsideSwapsRoomsForTagsAndOnlyAnimatesForSimpleDoorTags()
	{
		Door();
		GameObject previous=Obj("Previous");
		GameObject inside=Obj("Inside",door,2);
		InnerDoorOpenOutside outside=Trigger<InnerDoorOpenOutside>("Outside",door);
		GameObject outter=Obj("OutterCheck",null,0,false);
		GameObject inner=Obj("InnerCheck",null,0,false);
		DoubleCheck check=Trigger<DoubleCheck>("Check",null);
		check.enabled=false;
		check.RoomItems=room;
		outside.previousRoomItems=previous;
		outside.nextRoomItems=room;
		outside.outterDCheck=outter;
		outside.innerDCheck=inner;
		outside.doubleCheck=check.gameObject;
		outside.Tags=new[] { "Player" };
		outside.SimpleDoorTags=new[] { "NPC" };
		Host.Enter(outside.gameObject,player);
		Animator animator=door.GetComponent<Animator>();
		Assert.True(animator.GetBool("openDoor"));
		Assert.False(inside.activeSelf);
		Assert.False(outside.GetComponent<BoxCollider>().enabled);
		Assert.True(outter.activeSelf&&inner.activeSelf&&room.activeSelf);
		Assert.True(check.enabled);
		Host.Run(2);
		// The same slow pull as DoorOpenOutside: z goes from -2 to -1.96 in 2 s.
		Assert.Equal(-1.96f,player.transform.position.z,3);
		Host.Run(3);
		Assert.False(animator.GetBool("openDoor"));
		Assert.True(outside.GetComponent<BoxCollider>().enabled);
		Assert.True(inside.activeSelf);
		Assert.False(previous.activeSelf);

		// An NPC matches only SimpleDoorTags, so the door opens and closes on its 5 s cycle while
		// Inside stays active.
		Host.Enter(outside.gameObject,Actor("NPC"));
		Assert.True(animator.GetBool("openDoor"));
		Assert.True(inside.activeSelf);
		Host.Run(5);
		Assert.False(animator.GetBool("openDoor"));
	}

	[Fact]
	public void InnerDoorOpenOutsideStartsNoCountdownWithoutANextRoom()
	{
		Door();
		Obj("Inside",door);
		InnerDoorOpenOutside outside=Trigger<InnerDoorOpenOutside>("Outside",door);
		DoubleCheck check=Trigger<DoubleCheck>("Check",null);
		check.enabled=false;
		outside.doubleCheck=check.gameObject;
		outside.Tags=new[] { "Player" };
		// With nextRoomItems left unset, the door still opens but the DoubleCheck stays disabled,
		// so no countdown starts.
		outside.SimpleDoorTags=new string[0];
		Host.Enter(outside.gameObject,player);
		Assert.True(door.GetComponent<Animator>().GetBool("openDoor"));
		Assert.False(check.enabled);
	}

	[Fact]
	public void EnterLawnMovesTheCharacterBehindAFadingBlackScreenByItsName()
	{
		GameObject kitchen=Obj("Kitchen");
		GameObject lawn=Obj("Lawn",null,0,false);
		Image screen=Obj("BlackScreen",null,0,false).AddComponent<Image>();
		EnterLawn gate=Trigger<EnterLawn>("EnterLawn",null);
		// Spot is a child of the gate and the expected landing point, z=9 in the first case.
		Obj("Spot",gate.gameObject,9);
		gate.blackScreen=screen;
		gate.kitchen=kitchen;
		gate.lawn=lawn;
		gate.Tags=new[] { "Player" };
		// The gate's name picks the direction. As EnterLawn, it hides the kitchen, shows the lawn,
		// moves the player at once and fades the black screen, which is partway through the fade
		// at 2 s and inactive by 3 s.
		Host.Enter(gate.gameObject,player);
		Assert.True(screen.gameObject.activeSelf);
		Assert.False(kitchen.activeSelf);
		Assert.True(lawn.activeSelf);
		Assert.Equal(9,player.transform.position.z);
		Host.Run(2);
		Assert.InRange(screen.canvasRenderer.GetAlpha(),0.1f,0.9f);
		Host.Run(1);
		Assert.False(screen.gameObject.activeSelf);

		// Renamed EnterHouse, the gate swaps the rooms back and shows the screen again at full
		// alpha 1.
		gate.name="EnterHouse";
		Host.Enter(gate.gameObject,player);
		Assert.True(kitchen.activeSelf);
		Assert.False(lawn.activeSelf);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Equal(1,screen.canvasRenderer.GetAlpha());

		// Any other name leaves the rooms as they are and does not move the player.
		gate.name="Gate";
		player.transform.position=Vector3.zero;
		Host.Enter(gate.gameObject,player);
		Assert.True(kitchen.activeSelf);
		Assert.Equal(0,player.transform.position.z);
	}
}

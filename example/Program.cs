// The host's part: builds one small house in code, as a scene would hold it, then walks the player
// in through the door's OutSide trigger and back out through InSide, stepping the frames. Then it
// plays a stretch of level 1, calling the level script's hooks as the scene's events would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using CameraRelated;
using DoorSystem;
using DoorSystem.Serialized;
using Managers;
using Serialized;
using Serialized.Dialog;
using Virtual.AI;

class Program
{
	/// <summary>
	/// Shared by Main and Print: Main must set all five before the first Print, which reads every
	/// one of them.
	/// </summary>
	static GameObject door;
	static GameObject hall;
	static GameObject kitchen;
	static GameObject player;
	static GameObject joystick;

	/// <summary>
	/// Parents the new object only when parent is non-null, then sets its position; Print finds the
	/// door's children by the names given here.
	/// </summary>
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
		// GetBool gives false for a parameter never set, so both read false until something sets
		// them; Find needs the children to keep the names InSide and OutSide.
		Console.WriteLine("  door: inside="+doorAnimator.GetBool("inside")+" openDoor="+doorAnimator.GetBool("openDoor")
			+"; triggers: InSide="+door.transform.Find("InSide").gameObject.activeSelf+" OutSide="+door.transform.Find("OutSide").gameObject.activeSelf);
		Console.WriteLine("  rooms: hall="+hall.activeSelf+" kitchen="+kitchen.activeSelf
			+"; joystick enable="+joystick.GetComponent<EasyJoystick>().enable+"; player at "+player.transform.position);
	}

	static void Main()
	{
		hall=Child("Hall",null,new Vector3(0,0,-4));
		kitchen=Child("Kitchen",null,new Vector3(0,0,4));
		// The kitchen starts hidden and the hall shown; the door gets the kitchen as RoomItems and
		// the hall as previousRoomItems.
		kitchen.SetActive(false);

		door=Child("KitchenDoor",null,Vector3.zero);
		door.AddComponent<Animator>();
		// InSide sits on the kitchen side (z=1) and OutSide on the hall side (z=-1); MoveIn at z=2
		// and MoveOut at z=-2 lie beyond them.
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
		// Host.Enter delivers an entry only when the entering object has an enabled collider, so
		// the capsule is required.
		player.AddComponent<CapsuleCollider>();
		Animator playerAnimator=player.AddComponent<Animator>();
		// Without this, the WalkThroughDoor state would report a clip length of 0.
		Host.SetClipLength(playerAnimator,"WalkThroughDoor",2f);
		player.AddComponent<JoystickEvent>();

		joystick=Child("Joystick",null,Vector3.zero);
		joystick.AddComponent<EasyJoystick>();
		PlayerSwitching playerSwitching=Child("PlayerSwitching",null,Vector3.zero).AddComponent<PlayerSwitching>();
		playerSwitching.joystick=joystick;
		playerSwitching.players=new[] { player };

		// The first frame runs Start on each enabled behaviour of an active object before any
		// trigger entry.
		Host.Step(0.02f);
		Print("In the hall:");
		Host.Enter(outSide,player);
		Print("Player enters the OutSide trigger:");
		// At the default 0.02 s per frame, 1.5 s is 75 frames and the next 2 s is 100 frames, 3.5
		// s in all.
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
		PlayLevelOne();
	}

	/// <summary>
	/// HumanAIMovement looks up the NavMeshAgent on its own object every Update, so both go on the
	/// same person.
	/// </summary>
	static GameObject Person(string name)
	{
		GameObject person=Child(name,null,Vector3.zero);
		person.AddComponent<Animator>();
		person.AddComponent<NavMeshAgent>();
		person.AddComponent<HumanAIMovement>();
		return person;
	}

	static void PlayLevelOne()
	{
		LevelState.CurrentLevel=1;
		// levelBehaviours comes from a field initializer, so level is the object the hooks below
		// run on; Start, at the next frame, finds the CutSceneManager made below.
		LevelManager manager=Child("LevelManager",null,Vector3.zero).AddComponent<LevelManager>();
		LevelBehaviours level=manager.levelBehaviours;
		manager.m_Player=player;
		Child("Arrow",player,Vector3.zero);
		manager.m_Joystick=joystick;
		manager.m_PlayerCamera=Child("Camera",null,Vector3.zero);
		manager.m_PlayerCamera.AddComponent<VehicleCamera>().target=player.transform;
		GameObject complete=manager.m_LevelCompletePanel=Child("LevelComplete",null,Vector3.zero);
		complete.SetActive(false);
		GameObject hotel=manager.m_l1Specifics=Child("Hotel",null,Vector3.zero);
		// HotelPoint0 to HotelPoint11 become the hotel's children 0 to 11 at x=i, z=10, which
		// LevelUtility.levelSpecificChild(1,i) returns.
		for(int i=0;i<12;i++)
		{
			Child("HotelPoint"+i,hotel,new Vector3(i,0,10));
		}
		// PlayerSpot and TaxiSpot are children 0 and 1 of HotelPoint1, reached as
		// levelSpecificChildOfaChild(1,1,0) and (1,1,1).
		Child("PlayerSpot",hotel.transform.GetChild(1).gameObject,new Vector3(1,0,12));
		Child("TaxiSpot",hotel.transform.GetChild(1).gameObject,new Vector3(3,0,12));
		Child("GameManagerMaster",null,Vector3.zero).AddComponent<GameManagerMaster>();
		GameObject sound=Child("SoundManager",null,Vector3.zero);
		sound.AddComponent<AudioSource>();
		// 88200 samples at 44100 Hz make a 2 s clip, so AfterSoundPlayed runs within the 2 s run
		// after the suitcase hook.
		sound.AddComponent<SoundManager>().clips=new[] { AudioClip.Create("Welcome",88200,1,44100,false) };
		CutSceneManager cutScenes=Child("CutSceneManager",null,Vector3.zero).AddComponent<CutSceneManager>();
		cutScenes.directors=new[] { Child("Director",null,Vector3.zero).AddComponent<PlayableDirector>() };
		// The 3 s run after GenericTrigger is sized to this duration.
		cutScenes.cutScenes=new[] { new PlayableAsset { name="Lobby",duration=3 } };

		level.m_Taxi=Child("Taxi",null,new Vector3(30,0,0));
		level.m_Taxi.AddComponent<RCC_CarControllerV3>().enabled=false;
		level.m_Taxi.AddComponent<RCC_AICarController>().enabled=false;
		level.m_Mother=Person("Mother");
		level.m_Baby=Person("Baby");
		level.m_Son=Person("Son");
		level.blackScreen=Child("BlackScreen",null,Vector3.zero).AddComponent<Image>();
		level.blackScreen.gameObject.SetActive(false);
		level.m_TalkPanel=Child("TalkPanel",null,Vector3.zero);
		// LevelUtility.ShowLine writes to the TalkPanel's child 0, so this Text shows each dialog
		// line.
		Text line=Child("Line",level.m_TalkPanel,Vector3.zero).AddComponent<Text>();
		level.m_TalkPanel.SetActive(false);
		level.m_TalkButton=Child("TalkButton",null,Vector3.zero);
		level.m_TalkButton.SetActive(false);
		level.dialogs=new DialogSystem[3];
		for(int i=0;i<3;i++)
		{
			level.dialogs[i]=new DialogSystem { lines=new[] { "Mother: Welcome home!","Emma: Thank you!" } };
		}
		level.CutSceneInvisibles=new List<StatePreserver> { new StatePreserver { item=joystick } };
		// This frame runs LevelManager's Start, so cutSceneManager is set before any hook plays a
		// cutscene.
		Host.Step(0.02f);

		Console.WriteLine("Level 1: the player arrives by taxi (PerformAnimationAction):");
		level.PerformAnimationAction();
		Console.WriteLine("  player at "+player.transform.position+", taxi at "+level.m_Taxi.transform.position
			+" driving="+level.m_Taxi.GetComponent<RCC_AICarController>().enabled+", black screen="+level.blackScreen.gameObject.activeSelf);
		Host.Run(5);
		Console.WriteLine("  5 s later: black screen="+level.blackScreen.gameObject.activeSelf+", taxi shown="+level.m_Taxi.activeSelf);
		Console.WriteLine("The suitcase changes state (ItemStatechangeAction): sound 0 plays");
		level.ItemStatechangeAction(Child("Suitcase",null,Vector3.zero));
		Host.Run(2);
		Console.WriteLine("  2 s later, the clip has played: talk button="+level.m_TalkButton.activeSelf);
		// Host.StartCoroutine runs a routine to its first yield at once, so text shown before a
		// wait is readable right after the call.
		level.TalkWrapper();
		Console.WriteLine("  Talk: \""+line.text+"\"");
		Host.Run(2);
		level.TalkWrapper2();
		Console.WriteLine("  Talk again: \""+line.text+"\"");
		// 2 s is one lineTime, enough for the last line's wait to finish and close the dialog.
		Host.Run(2);
		Console.WriteLine("  The dialog has closed: talk panel="+level.m_TalkPanel.activeSelf+", talk button="+level.m_TalkButton.activeSelf
			+", HotelPoint2="+hotel.transform.GetChild(2).gameObject.activeSelf);
		Console.WriteLine("The lobby trigger (GenericTrigger) plays the cutscene:");
		level.GenericTrigger();
		Console.WriteLine("  director plays "+cutScenes.directors[0].playableAsset.name+", joystick shown="+joystick.activeSelf);
		Host.Run(3);
		Console.WriteLine("  3 s later it has ended: joystick shown="+joystick.activeSelf+", HotelPoint10="+hotel.transform.GetChild(10).gameObject.activeSelf
			+", HotelPoint3="+hotel.transform.GetChild(3).gameObject.activeSelf);
		level.PlayerOneTrigger();
		Console.WriteLine("The office trigger (PlayerOneTrigger): level complete="+complete.activeSelf+", joystick shown="+joystick.activeSelf);
	}
}

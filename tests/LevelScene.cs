// A level's scene for the level script: LevelManager holding LevelBehaviours, the managers, the
// family, the UI and ten groups of level objects (twelve children with two children each).
using System.Collections.Generic;
using CameraRelated;
using Managers;
using Serialized;
using Serialized.Dialog;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using Virtual;
using Virtual.AI;

public abstract class LevelScene : Scene
{
	protected LevelManager manager;
	protected LevelBehaviours level;
	protected GameObject player;
	protected VehicleCamera playerCamera;
	protected GameObject joystick;
	protected GameObject completePanel;
	protected Text instructions;
	protected GameObject hiddenItem;

	/// <summary>
	/// Builds the whole level for the given number and ends with one 0.02 s step. The level number
	/// is stored in LevelState before any component is added.
	/// </summary>
	protected void Load(int number)
	{
		LevelState.CurrentLevel=number;
		manager=Obj("LevelManager").AddComponent<LevelManager>();
		level=manager.levelBehaviours;
		// The level tests switch these off and read them: the seat test expects the
		// CharacterController and JoystickEvent disabled, and the craft test reads in-hand item 3.
		manager.m_Player=player=Person("Player");
		player.tag="Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<JoystickEvent>();
		player.AddComponent<PlayerController>().m_InHandItems=new[] { Hand(),Hand(),Hand(),Hand() };
		manager.m_PlayerCamera=Obj("Camera");
		playerCamera=manager.m_PlayerCamera.AddComponent<VehicleCamera>();
		playerCamera.cameraSwitchView=new[] { Obj("View").transform };
		manager.m_Joystick=joystick=Obj("Joystick");
		joystick.AddComponent<EasyJoystick>();
		manager.m_LevelCompletePanel=completePanel=Obj("LevelComplete",null,0,false);
		manager.m_FillingPanel=Obj("FillingPanel");
		manager.m_PPosition=new Vector3(0,0,7);
		manager.m_PRotation=Quaternion.Euler(new Vector3(0,180,0));
		for(int n=1;n<=10;n++)
		{
			GameObject group=Obj("Level"+n);
			for(int i=0;i<12;i++)
			{
				// Each child and both of its children get a BoxCollider, which the level tests
				// read back through GetComponent<Collider>.
				GameObject child=Obj("L"+n+"Child"+i,group,i);
				child.AddComponent<BoxCollider>();
				Obj("A",child,i).AddComponent<BoxCollider>();
				Obj("B",child,i+0.5f).AddComponent<BoxCollider>();
			}
			// Stores the group in the manager's public field by name; for n=3 that is
			// m_l3Specifics. GetField finds only public fields and returns null if the name is
			// absent, in which case SetValue throws.
			typeof(LevelManager).GetField("m_l"+n+"Specifics").SetValue(manager,group);
		}
		GameManagerMaster master=Obj("GameManagerMaster").AddComponent<GameManagerMaster>();
		manager.gameManagerMaster=master;
		master.m_Instructions=instructions=Obj("Instructions").AddComponent<Text>();
		GameObject sound=Obj("SoundManager");
		sound.AddComponent<AudioSource>();
		// 88200 samples at 44100 Hz on one channel make a two-second clip, matching the two
		// seconds after which the level-1 test expects the talk button.
		sound.AddComponent<SoundManager>().clips=new[] { AudioClip.Create("Welcome",88200,1,44100,false) };
		CutSceneManager cutScenes=Obj("CutSceneManager").AddComponent<CutSceneManager>();
		cutScenes.directors=new[] { Obj("Director").AddComponent<PlayableDirector>() };
		// A three-second asset, which is when the cut-scene test expects the HUD back.
		cutScenes.cutScenes=new[] { new PlayableAsset { duration=3 } };
		hiddenItem=Obj("HiddenItem",null,0,false);
		// One entry is active and one inactive, so the cut-scene test can check that only the
		// visible one is restored.
		level.CutSceneInvisibles=new List<StatePreserver> { new StatePreserver { item=Obj("Hud") },new StatePreserver { item=hiddenItem } };
		level.m_Father=Person("Father");
		level.m_Mother=Person("Mother");
		level.m_Baby=Person("Baby");
		level.m_Son=Person("Son");
		level.m_Thief=Person("Thief");
		level.m_Thief.AddComponent<AudioSource>();
		level.m_Taxi=Obj("Taxi");
		level.m_Taxi.AddComponent<RCC_CarControllerV3>().enabled=false;
		level.m_Taxi.AddComponent<RCC_AICarController>().enabled=false;
		level.m_TalkPanel=Obj("TalkPanel",null,0,false);
		Obj("Line",level.m_TalkPanel).AddComponent<Text>();
		level.m_TalkButton=Obj("TalkButton",null,0,false);
		level.blackScreen=Obj("BlackScreen",null,0,false).AddComponent<Image>();
		// Three dialogs of two lines each, so a dialog index of 5 is past the end.
		level.dialogs=new[] { Dialog(),Dialog(),Dialog() };
		level.m_TrollyPlacer=Obj("Trolley");
		level.m_TrollyPlacer.AddComponent<PickItem>();
		level.l5BusPoint=Obj("BusStop",null,20).transform;
		Host.Step(0.02f);
	}

	/// <summary>A character with an Animator, a walking agent, an arrow and six more children.</summary>
	static GameObject Person(string name)
	{
		GameObject person=Actor(name);
		person.AddComponent<Animator>();
		person.AddComponent<NavMeshAgent>();
		person.AddComponent<HumanAIMovement>();
		person.AddComponent<AIController>().m_InHandItems=new[] { Hand() };
		person.AddComponent<UseIK>();
		// Arrow is added before the six points; the level-1 placement test finds it by name and
		// checks its rotation.
		Obj("Arrow",person);
		for(int i=1;i<=6;i++)
		{
			Obj(name+"Point"+i,person,i);
		}
		return person;
	}
	/// <summary>An item in hand: child 0 its old look, child 1 its new look holding a child.</summary>
	protected static GameObject Hand()
	{
		GameObject hand=Obj("Item",null,0,false);
		Obj("Old",hand,-1);
		// Old starts active while New and its Glow child start inactive, so a state change shows
		// as the looks swapping.
		Obj("Glow",Obj("New",hand,1,false),1,false);
		return hand;
	}
	static DialogSystem Dialog()
	{
		return new DialogSystem { lines=new[] { "Hello!","Hi!" } };
	}
}

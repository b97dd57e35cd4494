/*
 * Loads a level through LevelScene, calls LevelBehaviours' trigger and action hooks directly,
 * advances Host time between calls and asserts on the scene they change. Child reaches a level
 * group's child through LevelUtility, and Line reads the talk panel's text, so expectations use
 * the same lookups as the level code. Each test follows one level's chain of hooks, and the call
 * order matters because each hook is expected to act on what the previous one left active.
 */
using System.Collections.Generic;
using Managers;
using Serialized;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Playables;
using UnityEngine.UI;
using Utility;
using Virtual;
using Virtual.AI;
using Xunit;

public class LevelTests : LevelScene
{
	static GameObject Child(int number,int child)
	{
		return LevelUtility.levelSpecificChild(number,child);
	}
	/// <summary>
	/// The talk panel's first child is the Line object made by LevelScene, whose Text receives each
	/// dialog line.
	/// </summary>
	Text Line()
	{
		return level.m_TalkPanel.transform.GetChild(0).GetComponent<Text>();
	}

	[Fact]
	public void Level5TriggersStepThroughTheStageMarkersToSuccess()
	{
		Load(5);
		// These children start off so that each trigger can be seen switching its marker on.
		foreach(int i in new[] { 1,3,4,6,7 })
		{
			Child(5,i).SetActive(false);
		}
		level.PlayerFourTrigger();
		Assert.False(Child(5,0).activeSelf);
		Assert.True(Child(5,1).activeSelf);
		Assert.Equal("May be dad is in garage, go there and find him there!",instructions.text);
		level.GenericTrigger();
		Assert.False(Child(5,2).activeSelf);
		Assert.True(Child(5,3).activeSelf);
		// The fire is expected to be the second child of level-5 child 1.
		Assert.Same(Child(5,1).transform.GetChild(1).gameObject,manager.m_Fire);
		level.PlayerTwoTrigger();
		Assert.False(Child(5,1).activeSelf||Child(5,5).activeSelf||Child(5,5).GetComponent<Collider>().enabled);
		Assert.True(Child(5,6).activeSelf);
		level.Generic2Trigger();
		Assert.False(Child(5,2).GetComponent<Collider>().enabled);
		Assert.True(Child(5,4).activeSelf);
		level.PlayerTwoTrigger2();
		Assert.False(Child(5,6).activeSelf||Child(5,6).GetComponent<Collider>().enabled);
		Assert.True(Child(5,7).activeSelf);
		// Success comes only with the last trigger, which shows the complete panel and hides the
		// joystick.
		Assert.False(completePanel.activeSelf);
		level.PlayerOneTrigger2();
		Assert.False(Child(5,7).activeSelf);
		Assert.True(completePanel.activeSelf);
		Assert.False(joystick.activeSelf);
	}

	[Fact]
	public void Level4TriggersSeatTheFamilyAndThePlayer()
	{
		Load(4);
		NavMeshAgent agent=level.m_Father.GetComponent<NavMeshAgent>();
		level.PlayerOneTrigger();
		// The father is seated at m_PPosition (0,0,7) with m_PRotation, a 180-degree turn about y,
		// and his agent is stopped and disabled.
		Assert.Equal(manager.m_PPosition,level.m_Father.transform.position);
		Assert.Equal(manager.m_PRotation,level.m_Father.transform.rotation);
		Assert.True(agent.isStopped);
		Assert.False(agent.enabled);
		Assert.True(level.m_Father.GetComponent<Animator>().GetBool("sit"));
		level.PlayerTwoTrigger();
		Assert.True(level.m_Mother.GetComponent<Animator>().GetBool("sit"));
		Assert.True(level.m_TalkButton.activeSelf);
		level.PlayerThreeTrigger();
		Assert.Equal(manager.m_PPosition,player.transform.position);
		Assert.False(player.GetComponent<CapsuleCollider>().enabled||player.GetComponent<CharacterController>().enabled);
		Assert.False(player.GetComponent<JoystickEvent>().enabled);
		Assert.True(player.GetComponent<Animator>().GetBool("sit"));
		// The icon is added after loading, as a child of level-4 child 3, and GenericTrigger is
		// expected to hide it.
		GameObject icon=Obj("MiniMapIcon",Child(4,3));
		level.GenericTrigger();
		Assert.False(icon.activeSelf);
	}

	[Fact]
	public void Level4TalkSetInTheSceneClosesWithControlBackAndTheCameraSwitched()
	{
		Load(4);
		Serialized.Dialog.DialogSystem talk=level.dialogs[0];
		talk.talkPanel=level.m_TalkPanel;
		talk.talkButton=level.m_TalkButton;
		talk.first=player.GetComponent<Animator>();
		talk.second=level.m_Mother.GetComponent<Animator>();
		playerCamera.cameraSwitchView[0].position=new Vector3(4,2,0);
		joystick.SetActive(false);
		level.PlayerTwoTrigger();
		string errors=Errors(()=>
		{
			level.TalkWrapper();
			Host.Run(2);
			level.TalkWrapper2();
			Host.Run(2);
		});
		// Closing both dialog lines must log nothing. Afterwards the joystick and the black screen
		// are on, and by 3.1 s the screen is gone and the camera sits on its switch view at
		// (4,2,0).
		Assert.Equal("",errors);
		Assert.True(joystick.activeSelf&&level.blackScreen.gameObject.activeSelf);
		Assert.False(level.m_TalkButton.activeSelf);
		Host.Run(3.1f);
		Assert.False(level.blackScreen.gameObject.activeSelf);
		Assert.Equal(new Vector3(4,2,0),playerCamera.transform.position);
	}

	[Fact]
	public void ACutSceneHidesItsInvisiblesAndBringsBackOnlyTheVisibleOnesWhenItEnds()
	{
		Load(1);
		GameObject hud=level.CutSceneInvisibles[0].item;
		// Child 3 is off before the cut scene but is expected back on after it, while HiddenItem,
		// inactive before, stays off. The HUD returns at exactly the asset's 3 s.
		Child(1,3).SetActive(false);
		level.GenericTrigger();
		Assert.False(hud.activeSelf);
		Assert.Same(level.cutSceneManager.cutScenes[0],level.cutSceneManager.directors[0].playableAsset);
		Host.Run(2.9f);
		Assert.False(hud.activeSelf);
		Host.Run(0.1f);
		Assert.True(hud.activeSelf);
		Assert.False(hiddenItem.activeSelf);
		Assert.False(Child(1,10).activeSelf);
		Assert.True(Child(1,3).activeSelf);
		Assert.False(playerCamera.enabled);
	}

	[Fact]
	public void Level1SoundStartsTheDialogAndEachDialogsCloseStepsTheLevelOn()
	{
		Load(1);
		level.PerformAnimationAction();
		GameObject item=Obj("Suitcase",null,0,false);
		level.ItemStatechangeAction(item);
		Assert.True(item.activeSelf);
		Assert.Equal("Welcome",SoundManager.instance.GetComponent<AudioSource>().clip.name);
		// The Welcome clip lasts 88200/44100 = 2 s, so the talk button is still hidden at 1.9 s
		// and shown at 2.0 s.
		Host.Run(1.9f);
		Assert.False(level.m_TalkButton.activeSelf);
		Host.Run(0.1f);
		Assert.True(level.m_TalkButton.activeSelf);
		level.TalkWrapper();
		Assert.True(level.m_TalkPanel.activeSelf);
		Assert.Equal("Hello!",Line().text);
		Assert.True(level.m_Mother.GetComponent<Animator>().GetBool("talk"));
		Host.Run(2);
		level.TalkWrapper2();
		Assert.Equal("Hi!",Line().text);
		Assert.True(player.GetComponent<Animator>().GetBool("talk"));
		Host.Run(2);
		Assert.False(level.m_TalkPanel.activeSelf||level.m_TalkButton.activeSelf);
		Assert.False(Child(1,2).activeSelf);

		// In a second pass, each further TalkWrapper2 close moves the mother's destination from
		// the baby to the son, and the button is gone after the last one.
		level.m_Mother.GetComponent<Animator>().SetBool("sit",true);
		level.PerformAnimationAction();
		Assert.False(level.m_Mother.GetComponent<Animator>().GetBool("sit"));
		Assert.True(level.m_TalkButton.activeSelf);
		level.TalkWrapper2();
		Host.Run(2);
		Assert.Same(level.m_Baby.transform,level.m_Mother.GetComponent<HumanAIMovement>().destination);
		Assert.True(level.m_TalkButton.activeSelf);
		level.TalkWrapper2();
		Host.Run(2);
		Assert.Same(level.m_Son.transform,level.m_Mother.GetComponent<HumanAIMovement>().destination);
		Assert.False(level.m_TalkButton.activeSelf);
	}

	[Fact]
	public void ADialogThatCannotStartIsLoggedAndShowsNoButton()
	{
		Load(1);
		// Only three dialogs exist, so index 5 fails; the error must reach the log and the talk
		// button must stay hidden.
		level.dialog=5;
		Assert.Contains("Index was outside",Errors(()=>level.StartDialog(player,level.m_Mother)));
		Assert.False(level.m_TalkButton.activeSelf);
	}

	[Fact]
	public void Level1PlacementsHandTheTrolleyPlacerTheNextThings()
	{
		Load(1);
		PickItem placer=level.m_TrollyPlacer.GetComponent<PickItem>();
		placer.item=Obj("Old");
		GameObject bag=Obj("Bag",null,0,false);
		bag.transform.position=new Vector3(4,0,3);
		bag.AddComponent<PickItem>().item=Obj("BagItem");
		GameObject box=Obj("Box",null,0,false);
		// Only the level-1 entry applies on level 1. Its things are handed out in order, bag then
		// box, and a third call stays on box, the last one.
		level.next=new List<NextItem> { new NextItem { level=2,things=new[] { box } },new NextItem { level=1,things=new[] { bag,box } } };
		level.ItemPlaceAction(null);
		Assert.Same(bag,placer.nextState);
		Assert.True(placer.isNextState&&bag.activeSelf);
		// The placer takes the bag's PickItem item. Box has no PickItem, so after the second call
		// the placer still holds the bag's item.
		Assert.Same(bag.GetComponent<PickItem>().item,placer.item);
		// The expected arrow rotation is LookRotation of (4,0,3), the bag's position.
		Assert.Equal(Quaternion.LookRotation(new Vector3(4,0,3)),player.transform.Find("Arrow").rotation);
		level.ItemPlaceAction(null);
		Assert.Same(box,placer.nextState);
		Assert.Same(bag.GetComponent<PickItem>().item,placer.item);
		level.ItemPlaceAction(null);
		Assert.Same(box,placer.nextState);
	}

	[Fact]
	public void Level3HooksPutTheBabyAndThenTheSonToBed()
	{
		Load(3);
		HumanAIMovement baby=level.m_Baby.GetComponent<HumanAIMovement>();
		baby.patrolPoints=new[] { Obj("Crib",null,5).transform };
		baby.isPetrolling=true;
		Host.Run(1);
		Assert.InRange(level.m_Baby.transform.position.z,1,5);
		// Picking up stops the baby's patrol and her agent, and uncarrying puts her to sleep.
		level.PickUpAction(null);
		Assert.False(level.m_Baby.GetComponent<NavMeshAgent>().enabled||baby.isPetrolling);
		level.UncarryAction(null);
		Assert.True(level.m_Baby.GetComponent<Animator>().GetBool("sleep"));
		// With the player moved to z=10, the next pick-up places the son at z=-1 and sends him
		// toward the player; after one second he is between z=0 and z=8.
		player.transform.position=new Vector3(0,0,10);
		level.PickUpAction(null);
		Assert.Equal(-1,level.m_Son.transform.position.z);
		Assert.Same(player.transform,level.m_Son.GetComponent<HumanAIMovement>().destination);
		Host.Run(1);
		Assert.InRange(level.m_Son.transform.position.z,0,8);
		level.PerformAnimationAction();
		Assert.False(level.m_Son.GetComponent<HumanAIMovement>().enabled);
		// Putting him to bed fixes his position at (0,0.7,7) with a 90-degree turn about y, and
		// the complete panel follows 2 s later.
		Assert.Equal(new Vector3(0,0.7f,7),level.m_Son.transform.position);
		Assert.Equal(Quaternion.Euler(new Vector3(0,90,0)),level.m_Son.transform.rotation);
		Assert.True(level.m_Son.GetComponent<Animator>().GetBool("sleep"));
		Host.Run(1.9f);
		Assert.False(completePanel.activeSelf);
		Host.Run(0.1f);
		Assert.True(completePanel.activeSelf);
	}

	[Fact]
	public void Level4WakesTheSonSeatsHimAndEndsAfterTheCraft()
	{
		Load(4);
		Animator son=level.m_Son.GetComponent<Animator>();
		son.SetBool("sleep",true);
		Child(4,7).SetActive(false);
		level.PerformAnimationAction();
		Host.Run(2);
		Assert.False(son.GetBool("sleep"));
		Assert.Same(Child(4,10).transform,level.m_Son.GetComponent<HumanAIMovement>().destination);
		Assert.False(joystick.activeSelf);
		Host.Run(2);
		Assert.True(joystick.activeSelf);
		level.PerformAnimationAction();
		Assert.Equal(LevelUtility.levelSpecificChildOfaChild(4,10,0).transform.position,level.m_Son.transform.position);
		Assert.True(son.GetBool("sit"));
		// The first state change only activates the item. The second switches both this item and
		// the player's fourth in-hand item to the new look with its glow.
		GameObject item=Hand();
		level.ItemStatechangeAction(item);
		Assert.True(item.activeSelf);
		level.ItemStatechangeAction(item);
		foreach(GameObject look in new[] { item,player.GetComponent<PlayerController>().m_InHandItems[3] })
		{
			Assert.False(look.transform.GetChild(0).gameObject.activeSelf);
			Assert.True(look.transform.GetChild(1).gameObject.activeSelf&&look.transform.GetChild(1).GetChild(0).gameObject.activeSelf);
		}
		Assert.True(player.GetComponent<Animator>().GetBool("craft"));
		// The first uncarry starts a 2 s craft and brings back child 7; only the second uncarry
		// completes the level.
		level.UncarryAction(null);
		Assert.False(completePanel.activeSelf);
		Host.Run(2);
		Assert.False(player.GetComponent<Animator>().GetBool("craft"));
		Assert.True(Child(4,7).activeSelf);
		level.UncarryAction(null);
		Assert.True(completePanel.activeSelf);
	}

	[Fact]
	public void Level1ArrivalPlacesPlayerAndTaxiBehindTheBlackScreenAndTheTaxiLeaves()
	{
		Load(1);
		Transform taxiSpot=LevelUtility.levelSpecificChildOfaChild(1,1,1).transform;
		// The taxi spot is turned 90 degrees so the test can tell that its rotation was copied to
		// the taxi.
		taxiSpot.rotation=Quaternion.Euler(new Vector3(0,90,0));
		level.PerformAnimationAction();
		Assert.Equal(LevelUtility.levelSpecificChildOfaChild(1,1,0).transform.position,player.transform.position);
		Assert.Equal(taxiSpot.position,level.m_Taxi.transform.position);
		Assert.Equal(taxiSpot.rotation,level.m_Taxi.transform.rotation);
		Assert.True(player.activeSelf&&level.blackScreen.gameObject.activeSelf);
		Assert.True(level.m_Taxi.GetComponent<RCC_CarControllerV3>().enabled&&level.m_Taxi.GetComponent<RCC_AICarController>().enabled);
		// The black screen is gone by 3 s, and the taxi is still present at 4.9 s and gone at 5 s.
		Host.Run(3);
		Assert.False(level.blackScreen.gameObject.activeSelf);
		Host.Run(1.9f);
		Assert.True(level.m_Taxi.activeSelf);
		Host.Run(0.1f);
		Assert.False(level.m_Taxi.activeSelf);
	}

	[Fact]
	public void Level7PhoneCallEndsWithTheThiefRunningAway()
	{
		Load(7);
		level.PerformAnimationAction();
		level.PerformAnimationAction();
		level.PerformAnimationAction();
		// Timeline after the three calls: by 8 s the player is in the Dial state with phone
		// cleared. By 10 s the camera and joystick are off, child 8 is on and the thief's audio is
		// off. The thief reaches z=7 by 12 s, and the camera and complete panel are back by 15 s.
		Host.Run(8);
		Assert.True(player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Dial"));
		Assert.False(player.GetComponent<Animator>().GetBool("phone"));
		Host.Run(2);
		Assert.False(manager.m_PlayerCamera.activeSelf||joystick.activeSelf);
		Assert.True(Child(7,8).activeSelf);
		Assert.False(level.m_Thief.GetComponent<AudioSource>().enabled);
		Host.Run(1);
		Assert.InRange(level.m_Thief.transform.position.z,4.5f,5.1f);
		Host.Run(1);
		Assert.Equal(7,level.m_Thief.transform.position.z,3);
		Host.Run(3);
		Assert.True(manager.m_PlayerCamera.activeSelf&&completePanel.activeSelf);
	}

	[Fact]
	public void ShowTalkShowsALineThenHidesItAndSuccessShowsTheLevelCompletePanel()
	{
		Load(1);
		level.PlayerTwoTrigger();
		// The talk line appears between 0.4 and 0.6 s, and both the panel and the line are hidden
		// by 5.6 s.
		Host.Run(0.4f);
		Assert.False(level.m_TalkPanel.activeSelf);
		Host.Run(0.2f);
		Assert.True(level.m_TalkPanel.activeSelf);
		Assert.Equal("Sir! Welcome to Hotel Grand, Let me show you way to your new office. Follow Me!",Line().text);
		Host.Run(5);
		Assert.False(level.m_TalkPanel.activeSelf||Line().gameObject.activeSelf);
		level.PlayerOneTrigger();
		Assert.True(completePanel.activeSelf);
		Assert.False(joystick.activeSelf);
	}

	[Fact]
	public void Level3CameraMovesToTheFathersViewPointAndBackWhenTheDialogCloses()
	{
		Load(3);
		player.GetComponent<Animator>().SetBool("walk",true);
		// The camera's target is the father's seventh child. It gets there within 0.3 s of
		// Generic2Trigger and returns to (0,3,-5) within 0.2 s of DialogClosed.
		Transform view=level.m_Father.transform.GetChild(6);
		level.Generic2Trigger();
		Assert.False(joystick.activeSelf||player.GetComponent<Animator>().GetBool("walk"));
		Host.Run(0.3f);
		Assert.Equal(view.position,playerCamera.transform.position);
		level.DialogClosed();
		Host.Run(0.2f);
		Assert.Equal(new Vector3(0,3,-5),playerCamera.transform.position);
		Assert.True(completePanel.activeSelf);
	}
}

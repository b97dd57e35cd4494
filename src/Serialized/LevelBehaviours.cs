/*
 * Runs the scripted story steps of a game scene, level by level. Each public handler branches on
 * LevelState.CurrentLevel, and many then branch on the private step counter actionCount, to move
 * characters, switch level objects, show talk lines, start dialogs and cut scenes, and report
 * success. Many steps schedule AddDelay, which waits and then calls GeneralPurposeMethod. That
 * method reads the counter again to choose the next step, so a level advances as a chain of
 * handler calls that must arrive in the order the counter expects. Coroutines run on the
 * LevelManager instance. StartCutScene hides a list of objects, and AfterCutSceneLogic shows again
 * the ones that were visible before.
 */
using CameraRelated;
using Managers;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Virtual;
using Utility;
using Virtual.AI;
namespace Serialized
{
    /// <summary>
    /// A plain serializable class, so Unity saves its fields and shows them inside a component's
    /// inspector. It is not a MonoBehaviour, so it relies on LevelManager.instance for coroutines
    /// and scene references.
    /// </summary>
    [System.Serializable]
    public class LevelBehaviours
    {
        /// <summary>
        /// Level 1's first animation step moves the taxi and enables its car controller components.
        /// Five seconds later, GeneralPurposeMethod hides it.
        /// </summary>
        [Header("Player & AI Related Items")]
        public GameObject m_Taxi;
        public GameObject m_NewReader;
        /// <summary>
        /// The thief is used only in level 7's chase step, where its audio is disabled, its "craft"
        /// flag is cleared and its nav agent is turned on so it can run to a level point.
        /// </summary>
        public GameObject m_Thief;

        /// <summary>
        /// The family characters are posed through HumanActions and moved through their
        /// HumanAIMovement and NavMeshAgent components. Several steps turn the agent or AI off
        /// before placing a character by hand.
        /// </summary>
        [Header("Home People")]
        public GameObject m_Father;
        public GameObject m_Mother;
        public GameObject m_Baby;

        public GameObject[] m_BabyParticles;
        public GameObject m_Son;

        /// <summary>
        /// During level-1 placements, PlaceAndUpdateState rewrites this object's PickItem.
        /// </summary>
        public GameObject m_TrollyPlacer;

        /// <summary>
        /// Shared posing helper. The second argument this class passes to SitDown and Sleep is
        /// always 0 or 1.
        /// </summary>
        public HumanActions actions = new HumanActions();

        /// <summary>
        /// Hidden in the inspector, so it has to be set from code before StartCutScene runs;
        /// StartCutScene calls it without a null check.
        /// </summary>
        [HideInInspector]
        public CutSceneManager cutSceneManager;

        /// <summary>
        /// Each entry pairs an object with the active state recorded just before a cut scene.
        /// StartCutScene writes preState and AfterCutSceneLogic reads it.
        /// </summary>
        [Header("Objects to Hide for CutScene including UI")]
        public List<StatePreserver> CutSceneInvisibles;

        /// <summary>
        /// In level 5's delayed step the son walks here with a stopping argument of 3.
        /// </summary>
        public Transform l5BusPoint;
        /// <summary>
        /// Level 8's GenericTrigger switches this point and its collider on.
        /// </summary>
        public Transform l8PickUpPoint;

        /// <summary>
        /// Follow-up objects for each level. PlaceAndUpdateState uses the entries whose level
        /// matches and indexes their things with placingActions, so a level-1 entry needs at least
        /// two things.
        /// </summary>
        [Header("Level Related Things")]
        public List<NextItem> next;

        public GameObject m_City;

        /// <summary>
        /// The talk panel and button are passed to the dialog system in StartDialog. Most
        /// DialogClosed branches hide the button again.
        /// </summary>
        [Header("UI")]
        public GameObject m_TalkPanel;

        public GameObject m_TalkButton;
        /// <summary>
        /// Switched on to cover a character being moved or deactivated, and faded away again by
        /// fadeOut.
        /// </summary>
        public Image blackScreen;
        public Serialized.Dialog.DialogSystem[] dialogs;
        /// <summary>
        /// Index into dialogs for TalkWrapper, TalkWrapper2 and StartDialog. Level 1 sets it to 1
        /// and then 2 before its second and third conversations. An index past the array end throws
        /// in the wrappers, while StartDialog catches and logs it.
        /// </summary>
        [HideInInspector]
        public int dialog;         

        /// <summary>
        /// Step counter shared by every level's handlers. A branch acts only at specific values and
        /// usually increments it, which fixes the order of steps. It is serialized, so its starting
        /// value can come from the inspector, and nothing in this class resets it between levels.
        /// </summary>
        [SerializeField]
        int actionCount = 0;
        /// <summary>
        /// Counts level-1 placements and serves as the index into next's things. ItemPlaceAction
        /// stops using it once it reaches 2.
        /// </summary>
        int placingActions = 0;

        /// <summary>
        /// One-shot reaction per level; levels without a branch do nothing. Level 1 switches the
        /// vehicle camera view and then reports success.
        /// </summary>
        public void PlayerOneTrigger()
        {
            if (LevelState.CurrentLevel == 1)
            {
                
                lManager().m_PlayerCamera.GetComponent<VehicleCamera>().CamSwitch();
                LevelUtility.TriggerSuccess();
                
            }
            else if (LevelState.CurrentLevel == 2)
            {
                // Level 2 puts the player at LevelManager's stored position and rotation, covers
                // the screen, and deactivates the player. It then turns off the collider at child
                // 0 of child 1 of the level-2 object before reporting success.
                CharacterUtil.player().transform.SetPositionAndRotation(lManager().m_PPosition, lManager().m_PRotation);
                blackScreen.gameObject.SetActive(true);
                CharacterUtil.player().SetActive(false);
                LevelUtility.levelSpecificChildOfaChild(2, 1, 0).GetComponent<Collider>().enabled = false;
                LevelManager.instance.Success();
            }
            else if (LevelState.CurrentLevel == 3)
            {
                // Level 3 removes joystick control while the father walks to child 10 of the
                // level-3 object, stopping 1 unit away.
                LevelUtility.ShowTalk(0.1f, "Wait here for Guests to arrive!", 3);
                LevelManager.instance.m_Joystick.SetActive(false);
                m_Father.GetComponent<HumanAIMovement>().destination = LevelManager.instance.m_l3Specifics.transform.GetChild(10).transform;
                m_Father.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 1;
            }
            else if (LevelState.CurrentLevel == 4)
            {
                m_Father.transform.position=LevelManager.instance.m_PPosition;
                m_Father.transform.rotation = LevelManager.instance.m_PRotation;
                // The agent is stopped while still enabled, because isStopped can only be set on
                // an active agent. It is then disabled so it no longer drives the father's
                // transform while he sits.
                m_Father.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
                m_Father.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                actions.SitDown(m_Father, 0);
            }
            else if (LevelState.CurrentLevel == 9)
            {
                // Level 9 uses the same move-then-hide sequence as level 2, followed by success.
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
                LevelManager.instance.m_Player.gameObject.SetActive(false);
                LevelManager.instance.Success();
            }
        }

        /// <summary>
        /// Second per-level reaction. It mixes direct success-free state changes with object swaps;
        /// none of its branches reads actionCount.
        /// </summary>
        public void PlayerTwoTrigger()
        {

            if (LevelState.CurrentLevel == 1)
            {
                LevelUtility.ShowTalk(0.5f, "Sir! Welcome to Hotel Grand, Let me show you way to your new office. Follow Me!",5);
            }
            else if (LevelState.CurrentLevel == 2)
            {
                // Level 2 covers and hides the player like PlayerOneTrigger does. It disables
                // child 1 of child 1; PlayerThreeTrigger and PlayerFourTrigger do the same for
                // children 2 and 3.
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
                LevelManager.instance.m_Player.gameObject.SetActive(false);

                LevelManager.instance.m_l2Specifics.transform.GetChild(1).transform.
                    GetChild(1).gameObject.GetComponent<Collider>().enabled=false;
            }
            if (LevelState.CurrentLevel == 4)
            {
                // Level 4 places and seats the mother the same way PlayerOneTrigger seats the
                // father, then shows the talk button.
                m_Mother.transform.position = LevelManager.instance.m_PPosition;
                m_Mother.transform.rotation = LevelManager.instance.m_PRotation;
                                
                m_Mother.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
                m_Mother.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                actions.SitDown(m_Mother, 0);
                dialogs.Initialize();
                m_TalkButton.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 5)
            {
                // Level 5 hides children 1 and 5 and shows child 6. PlayerTwoTrigger2 later swaps
                // 6 for 7, and PlayerOneTrigger2 hides 7 and reports success, so these level-5
                // objects appear one after another.
                LevelManager.instance.m_l5Specifics.transform.GetChild(1).gameObject.SetActive(false);
                LevelManager.instance.m_l5Specifics.transform.GetChild(5).gameObject.SetActive(false);
                LevelManager.instance.m_l5Specifics.transform.GetChild(5).gameObject.GetComponent<Collider>().enabled = false;
                LevelManager.instance.m_l5Specifics.transform.GetChild(6).gameObject.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 6)
            {
                LevelManager.instance.m_l6Specifics.transform.GetChild(0).gameObject.SetActive(false);
                LevelManager.instance.m_l6Specifics.transform.GetChild(1).gameObject.SetActive(true);
                // The instruction text is set before the fridge door coroutine starts on the
                // LevelManager instance.
                LevelManager.instance.gameManagerMaster.setInstructions("Place Ketchup on table and take pan to cook!");
                LevelManager.instance.StartCoroutine(LevelManager.instance.CloseFridgeDoor());
            }
            else if (LevelState.CurrentLevel == 8)
            {
                LevelManager.instance.m_l8Specifics.transform.GetChild(0).gameObject.SetActive(false);
                LevelManager.instance.m_l8Specifics.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 9)
            {
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
                LevelManager.instance.m_Player.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Levels 2 and 10 start cut scene 0 of director 0, and level 6 starts cut scene 1 of
        /// director 1. Any of these hides CutSceneInvisibles until AfterCutSceneLogic runs.
        /// </summary>
        public void PlayerOneTrigger2()
        {

            if (LevelState.CurrentLevel == 2 || LevelState.CurrentLevel == 10)
            {
                StartCutScene(0, 0);
            }
            else if (LevelState.CurrentLevel == 4)
            {
                // Level 4 turns on both the box collider and the object at child 7 of the level-4
                // object.
                LevelManager.instance.m_l4Specifics.transform.GetChild(7).gameObject.GetComponent<BoxCollider>().enabled = true;
                LevelManager.instance.m_l4Specifics.transform.GetChild(7).gameObject.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 5)
            {
                LevelManager.instance.m_l5Specifics.transform.GetChild(7).gameObject.SetActive(false);
                LevelManager.instance.Success();
            }
            else if (LevelState.CurrentLevel == 6)
            {
                StartCutScene(1,1);
            }
        }
        public void PlayerTwoTrigger2()
        {

            if (LevelState.CurrentLevel == 3)
            {
                // Level 3 gives the following family members stopping distances of 3, 3 and 4
                // before the "Follow Me!" line.
                m_Father.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 3;
                m_Mother.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 3;
                m_Son.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 4;
                LevelUtility.ShowTalk(0.1f, "Follow Me!",2);
            }
            else if (LevelState.CurrentLevel == 4)
            {
                // Level 4 swaps child 3 of the level-4 object for child 4.
                LevelManager.instance.m_l4Specifics.transform.GetChild(3).gameObject.SetActive(false);
                LevelManager.instance.m_l4Specifics.transform.GetChild(4).gameObject.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 5)
            {
                LevelManager.instance.m_l5Specifics.transform.GetChild(6).gameObject.SetActive(false);
                LevelManager.instance.m_l5Specifics.transform.GetChild(6).gameObject.GetComponent<Collider>().enabled = false;
                LevelManager.instance.m_l5Specifics.transform.GetChild(7).gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Third per-level reaction. In level 2 it repeats the cover-and-hide pattern, this time
        /// for child 2.
        /// </summary>
        public void PlayerThreeTrigger()
        {

            if (LevelState.CurrentLevel == 2)
            {
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
                LevelManager.instance.m_Player.SetActive(false);
                LevelManager.instance.m_l2Specifics.transform.GetChild(1).transform.
                    GetChild(2).gameObject.GetComponent<Collider>().enabled = false;
            }
            else if (LevelState.CurrentLevel == 4)
            {
                // Level 4 seats the player. Collider, character controller and joystick handling
                // are turned off, and root motion is disabled so the "sit" animation does not move
                // the player away from the stored position.
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                LevelManager.instance.m_Player.GetComponent<CapsuleCollider>().enabled = false;
                LevelManager.instance.m_Player.GetComponent<CharacterController>().enabled = false;
                LevelManager.instance.m_Player.GetComponent<JoystickEvent>().enabled = false;
                LevelManager.instance.m_Player.GetComponent<Animator>().applyRootMotion = false;
                LevelManager.instance.m_Player.GetComponent<Animator>().SetBool("sit", true);
            }
            else if (LevelState.CurrentLevel == 7)
            {
                LevelManager.instance.m_l7Specifics.transform.GetChild(0).gameObject.SetActive(false);
                LevelManager.instance.m_l7Specifics.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 9)
            {
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
            }
            else if (LevelState.CurrentLevel == 10)
            {
                // Level 10 swaps child 0 of its object for child 1 and updates the instruction
                // text.
                LevelManager.instance.m_l10Specifics.transform.GetChild(0).gameObject.SetActive(false);
                LevelManager.instance.m_l10Specifics.transform.GetChild(1).gameObject.SetActive(true);
                LevelManager.instance.gameManagerMaster.setInstructions("May be dad is in garage, go there and find him there!");
            }
        }
        /// <summary>
        /// Fourth per-level reaction. It mirrors PlayerThreeTrigger for levels 2 (child 3) and 4,
        /// and in level 5 swaps children 0 and 1.
        /// </summary>
        public void PlayerFourTrigger()
        {
            if (LevelState.CurrentLevel == 2)
            {
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
                LevelManager.instance.m_Player.gameObject.SetActive(false);
                LevelManager.instance.m_l2Specifics.transform.GetChild(1).transform.
                    GetChild(3).gameObject.GetComponent<Collider>().enabled = false;
            }
            else if (LevelState.CurrentLevel == 4)
            {
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                LevelManager.instance.m_Player.GetComponent<CapsuleCollider>().enabled = false;
                LevelManager.instance.m_Player.GetComponent<CharacterController>().enabled = false;
                LevelManager.instance.m_Player.GetComponent<JoystickEvent>().enabled = false;
                LevelManager.instance.m_Player.GetComponent<Animator>().applyRootMotion = false;
                LevelManager.instance.m_Player.GetComponent<Animator>().SetBool("sit", true);
            }
            else if (LevelState.CurrentLevel == 5)
            {
                LevelManager.instance.m_l5Specifics.transform.GetChild(0).gameObject.SetActive(false);
                LevelManager.instance.m_l5Specifics.transform.GetChild(1).gameObject.SetActive(true);
                LevelManager.instance.gameManagerMaster.setInstructions("May be dad is in garage, go there and find him there!");
            }
            else if (LevelState.CurrentLevel == 9)
            {
                LevelManager.instance.m_Player.transform.position = LevelManager.instance.m_PPosition;
                LevelManager.instance.m_Player.transform.rotation = LevelManager.instance.m_PRotation;
                blackScreen.gameObject.SetActive(true);
                LevelManager.instance.m_Player.gameObject.SetActive(false);
            }

        }


        /// <summary>
        /// Reaction to a generic trigger: level 1 starts cut scene 0 of director 0, and the other
        /// levels point the arrow, show lines or swap objects.
        /// </summary>
        public void GenericTrigger()
        {
            if (LevelState.CurrentLevel == 1)
            {
                StartCutScene(0, 0);                
            }
            else if (LevelState.CurrentLevel == 2 || LevelState.CurrentLevel == 10)
            {
                CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecific(2).transform.GetChild(4).transform, true);
                LevelUtility.ShowTalk(0.1f, "Hey You Stop!", 2);
            }
            else if (LevelState.CurrentLevel == 3)
            {
                LevelManager.instance.m_l3Specifics.transform.GetChild(7).gameObject.SetActive(false);
                LevelManager.instance.m_l3Specifics.transform.GetChild(8).gameObject.SetActive(true);
                LevelManager.instance.m_FillingPanel.SetActive(false);
                LevelManager.instance.gameManagerMaster.setInstructions("Take Car to Picnic Point!");

            }
            else if (LevelState.CurrentLevel == 4)
            {
                LevelUtility.ShowTalk(0.1f, "Leave Trolly and Put Items on Shelf", 3);
                // Level 4 shows the shelf instruction and removes child 3 of the level-4 object
                // from the mini map.
                LevelUtility.HideFromMiniMap(LevelUtility.levelSpecific(4).transform.GetChild(3).gameObject);
                
            }
            else if (LevelState.CurrentLevel == 5)
            {
                LevelManager.instance.m_l5Specifics.transform.GetChild(2).gameObject.SetActive(false);
                LevelManager.instance.m_l5Specifics.transform.GetChild(3).gameObject.SetActive(true);
                // Level 5 swaps child 2 for child 3 and stores child 1 of child 1 of the level-5
                // object in LevelManager.m_Fire.
                LevelManager.instance.m_Fire = LevelManager.instance.m_l5Specifics.transform.GetChild(1).transform.GetChild(1).gameObject;                
            }
            else if (LevelState.CurrentLevel == 6)
            {
                CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecific(6).transform.GetChild(4).transform, true);
                LevelUtility.levelSpecific(6).transform.GetChild(1).gameObject.SetActive(true);                
                LevelUtility.ShowTalk(0.1f, "Hey What are you doing, Stop!", 2);
            }
            else if (LevelState.CurrentLevel == 8)
            {
                LevelUtility.ShowTalk(0.1f, "Leave Trolly and Put Items on Shelf", 3);
                // Level 8 switches on the pickup point and its collider together.
                l8PickUpPoint.gameObject.SetActive(true);
                l8PickUpPoint.GetComponent<Collider>().enabled = true;
            }
            else if (LevelState.CurrentLevel == 9)
            {
                LevelUtility.ShowTalk(0.1f, "Follow Me!", 2);
                CharacterUtil.PlayerArrowToLook(LevelManager.instance.m_l9Specifics.transform.GetChild(4).transform, true);
            }
        }

        /// <summary>
        /// Second generic reaction. Levels 2 and 6 report success at once.
        /// </summary>
        public void Generic2Trigger()
        {
            if (LevelState.CurrentLevel == 2)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 3)
            {
                // Level 3 freezes input before the camera moves: the joystick is hidden and the
                // player's movement stopped. After 0.2 s the camera targets the father, with his
                // child 6 as the first switch view. DialogClosed's level-3 branch gives control
                // back.
                lManager().m_Joystick.SetActive(false);
                CharacterUtil.player().GetComponent<JoystickEvent>().Stop();
                PlayCoroutine(CameraSwitch(0.2f, m_Father, m_Father.transform.GetChild(6).transform));
            }
            else if (LevelState.CurrentLevel == 4)
            {
                // Level 4 shows child 0 of child 1 of the level-4 object.
                LevelManager.instance.m_l4Specifics.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true); 
            }
            else if (LevelState.CurrentLevel == 5)
            {
                // Level 5 hides child 2 and its collider and shows child 4. GenericTrigger's
                // level-5 branch also hides child 2 but shows child 3.
                LevelManager.instance.m_l5Specifics.transform.GetChild(2).gameObject.SetActive(false);
                LevelManager.instance.m_l5Specifics.transform.GetChild(2).gameObject.GetComponent<Collider>().enabled = false;
                LevelManager.instance.m_l5Specifics.transform.GetChild(4).gameObject.SetActive(true);

            }
            else if (LevelState.CurrentLevel == 6)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 7)
            {
                lManager().m_Joystick.SetActive(false);
                CharacterUtil.player().GetComponent<JoystickEvent>().Stop();
                // Level 7 repeats the level-3 camera move, but with the player as target and the
                // player's child 6 as the view.
                PlayCoroutine(CameraSwitch(0.2f, CharacterUtil.player(), CharacterUtil.player().transform.GetChild(6).transform));

            }
            else if (LevelState.CurrentLevel == 10)
            {
                LevelManager.instance.m_l10Specifics.transform.GetChild(2).gameObject.SetActive(false);
                LevelManager.instance.Success();
            }



        }

        /// <summary>
        /// Records which listed objects are visible, hides every one of them, and passes director
        /// and cut scene unchanged to the cut-scene manager.
        /// </summary>
        public void StartCutScene(int director, int cutScene)
        {
            
                // All states are recorded before anything is hidden. activeInHierarchy depends on
                // parents, so if a listed parent were hidden first, its listed child would read as
                // inactive and stay hidden after the cut scene.
                for (int i = 0; i < CutSceneInvisibles.Count; i++)
                {
                    if (CutSceneInvisibles[i].item.activeInHierarchy)
                    {
                        CutSceneInvisibles[i].preState = true;
                    }
                    else
                    {
                        CutSceneInvisibles[i].preState = false;
                    }
                }
            
            // Every item is deactivated, including ones that were already inactive; their false
            // preState keeps them hidden afterwards.
            for (int i = 0; i < CutSceneInvisibles.Count; i++)
            {
                CutSceneInvisibles[i].item.SetActive(false);
            }
            cutSceneManager.PlayFromTimelines(director, cutScene);            
        }

        /// <summary>
        /// Shows again only the items recorded as active, so items hidden before the cut scene stay
        /// hidden. It then applies the level's post-cut-scene changes. Without a preceding
        /// StartCutScene, the values from the last recording are reused.
        /// </summary>
        public void AfterCutSceneLogic()
        {
            for (int i = 0; i < CutSceneInvisibles.Count; i++)
            {
                if (CutSceneInvisibles[i].preState)
                {
                    CutSceneInvisibles[i].item.SetActive(true);
                }
            }
            ChangeObjectState();
        }

        /// <summary>
        /// Pauses camera movement for every level. Level 1 then swaps child 10 of its object for
        /// child 3, and level 4 reports success.
        /// </summary>
        public void ChangeObjectState()
        {
            GameManagerMaster.instance.PauseCamMovement();
            if (LevelState.CurrentLevel == 1)
            {
                lManager().m_l1Specifics.transform.GetChild(10).gameObject.SetActive(false);
                lManager().m_l1Specifics.transform.GetChild(3).gameObject.SetActive(true);                          

            }
            else if (LevelState.CurrentLevel == 2 || LevelState.CurrentLevel == 10)
            {

            }
            else if (LevelState.CurrentLevel == 4)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 6)
            {

            }
        }

        public void HideTalk()
        {
            // The panel's first child is deactivated as well, so it starts hidden the next time
            // the panel is shown.
            m_TalkPanel.transform.GetChild(0).gameObject.SetActive(false);
            m_TalkPanel.SetActive(false);
        }

        /// <summary>
        /// Shorthand for the LevelManager singleton used throughout the class.
        /// </summary>
        public LevelManager lManager()
        {
            return LevelManager.instance;
        }

        /// <summary>
        /// For each entry whose level matches the current level, makes things[placingActions] the
        /// next state of place's PickItem, applies it, and has the player recheck its next state.
        /// If that thing also carries a PickItem, its item is copied onto place. Entries are
        /// applied in list order, so with two matching entries the last one wins. For example, the
        /// first level-1 placement uses things[0] and the second uses things[1].
        /// </summary>
        public void PlaceAndUpdateState(GameObject place, List<NextItem> nextItems)
        {
            for (int i = 0; i < nextItems.Count; i++)
            {
                if (nextItems[i].level == LevelState.CurrentLevel)
                {
                    place.GetComponent<PickItem>().nextState = nextItems[i].things[placingActions].gameObject;
                    place.GetComponent<PickItem>().isNextState = true;
                    place.GetComponent<PickItem>().UpdateNextState();
                    CharacterUtil.player().GetComponent<PlayerController>().UpdateNext = false;
                    CharacterUtil.player().GetComponent<PlayerController>().checkNextState();

                    if (nextItems[i].things[placingActions].gameObject.GetComponent<PickItem>() != null)
                    {
                        place.GetComponent<PickItem>().item = nextItems[i].things[placingActions].gameObject.GetComponent<PickItem>().item;
                    }
                }
            }
        }
        /// <summary>
        /// StartCoroutine exists only on MonoBehaviour, so every coroutine here runs on
        /// LevelManager.instance. Such coroutines stop if that object is deactivated or destroyed.
        /// </summary>
        public void PlayCoroutine(IEnumerator coroutineToPlay)
        {
            LevelManager.instance.StartCoroutine(coroutineToPlay);
        }

        /// <summary>
        /// Acts only in level 3. Count 0 stops the baby's agent and patrol. Count 2 sends the son
        /// to the player, but only after UncarryAction's count-1 step has moved the counter from 1
        /// to 2.
        /// </summary>
        public void PickUpAction(GameObject item)
        {
            if (LevelState.CurrentLevel == 3)
            {
                if (actionCount == 0)
                {
                    m_Baby.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    m_Baby.GetComponent<HumanAIMovement>().isPetrolling = false;
                    actionCount++;
                }
                else if (actionCount == 2)
                {
                    // The son is moved 1 unit back along world z before getting up, turned to face
                    // the player, and told to follow the player with argument 2.
                    Vector3 startPos = m_Son.transform.position;    
                    startPos.z-=1;
                    m_Son.transform.position = startPos;
                    m_Son.transform.LookAt(CharacterUtil.player().transform);
                    actions.GetUp(m_Son);
                    m_Son.GetComponent<HumanAIMovement>().setDestination(CharacterUtil.player().transform,2);
                    LevelUtility.ShowTalk(0.1f, "Come on thomas. its time to sleep! Come With Me", 2);
                    actionCount++;                    
                }
            }
        }

        /// <summary>
        /// Reacts when an item changes state, in levels 1 and 4 only, and only at specific counts.
        /// </summary>
        public void ItemStatechangeAction(GameObject Item)
        {
            if (LevelState.CurrentLevel == 1)
            {
                if (actionCount == 1)
                {
                    // Level 1 at count 1 shows the item, plays sound 0 and advances to 2, which
                    // unlocks DialogClosed's count-2 branch and PerformAnimationAction's mother
                    // step.
                    Item.SetActive(true);
                    SoundManager.instance.PlaySound(0);
                    actionCount++;
                }                
            }
            else if (LevelState.CurrentLevel == 4)
            {
                if (actionCount == 4)
                {
                    // Level 4 at count 4 only shows the item. The crafting step then needs count
                    // 5.
                    Item.SetActive(true);
                    actionCount++;
                }
                else if (actionCount == 5)
                {
                    Item.SetActive(true);
                    // Child 0 of both the player's fourth in-hand item and the placed item is
                    // swapped for child 1, and child 0 of child 1 is shown. With "craft" on,
                    // GeneralPurposeMethod's count-6 branch clears the flag two seconds later.
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.
                        GetChild(0).gameObject.SetActive(false);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.
                        GetChild(1).gameObject.SetActive(true);
                    CharacterUtil.player().GetComponent<PlayerController>().m_InHandItems[3].transform.
                        GetChild(1).transform.GetChild(0).gameObject.SetActive(true);

                    Item.transform.GetChild(0).gameObject.SetActive(false);
                    Item.transform.GetChild(1).gameObject.SetActive(true);
                    Item.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
                    CharacterUtil.player().GetComponent<Animator>().SetBool("craft", true);
                    actionCount++;
                    PlayCoroutine(AddDelay(2));

                    
                }
                
                
            }
        }

        /// <summary>
        /// Reacts when an item is placed. Levels 8 and 9 report success for any item.
        /// </summary>
        public void ItemPlaceAction(GameObject Item)
        {
            if (LevelState.CurrentLevel==1)
            {   
                // Only counts 0 and 1 pass, so level 1 handles exactly two placements and ignores
                // later ones. The increment comes after PlaceAndUpdateState because that call
                // reads the current index.
                if(placingActions>=0 && placingActions <= 1)
                {
                    PlaceAndUpdateState(m_TrollyPlacer, next);
                    placingActions++;
                }
            }
            else if (LevelState.CurrentLevel == 5)
            {
                // Two seconds later, GeneralPurposeMethod's level-5 branch hands the son his item,
                // sends him to l5BusPoint and reports success.
                PlayCoroutine(AddDelay(2));
            }
            else if (LevelState.CurrentLevel == 6)
            {
                // Equals is an exact, case-sensitive match, so only an object named exactly
                // "bottle" triggers this. The baby's first in-hand item gets IK hand targets at
                // its children 0 and 1. Two seconds later GeneralPurposeMethod's level-6 branch
                // reports success.
                if (Item.name.Equals("bottle"))
                {
                    GameObject inHandItem = m_Baby.GetComponent<AIController>().m_InHandItems[0];
                    inHandItem.SetActive(true);
                    m_Baby.GetComponent<UseIK>().enabled = true;
                    m_Baby.GetComponent<UseIK>().m_LeftHPosition = inHandItem.transform.GetChild(0).transform;
                    m_Baby.GetComponent<UseIK>().m_RightHPosition = inHandItem.transform.GetChild(1).transform;
                    m_Baby.GetComponent<UseIK>().StartIK();
                    PlayCoroutine(AddDelay(2));
                }
            }
            else if (LevelState.CurrentLevel == 8)
            {
                LevelUtility.TriggerSuccess();
            }

            else if (LevelState.CurrentLevel == 9)
            {
                LevelUtility.TriggerSuccess();
            }
        }

        /// <summary>
        /// Reacts to an animation event. Most levels step through actionCount, while levels 5, 8
        /// and 9 act on every call.
        /// </summary>
        public void PerformAnimationAction()
        {
            if (LevelState.CurrentLevel == 1)
            {
                if (actionCount == 0)
                {                    
                    // The player is deactivated while it is moved, and the black screen covers the
                    // change. The taxi goes to child 1 and the player to child 0 of child 1 of the
                    // level-1 object, and the arrow points at child 3. fadeOut reveals the scene
                    // after 1 s plus a 2 s fade. The five-second delay ends in
                    // GeneralPurposeMethod hiding the taxi.
                    CharacterUtil.player().SetActive(false);
                    blackScreen.gameObject.SetActive(true);
                    m_Taxi.transform.SetPositionAndRotation(LevelUtility.levelSpecificChildOfaChild(1, 1, 1).transform.position, LevelUtility.levelSpecificChildOfaChild(1, 1, 1).transform.rotation);
                    CharacterUtil.player().transform.SetPositionAndRotation(LevelUtility.levelSpecificChildOfaChild(1, 1, 0).transform.position, LevelUtility.levelSpecificChildOfaChild(1, 1, 0).transform.rotation);
                    CharacterUtil.player().SetActive(true);
                    CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(1, 3).transform, true);
                    PlayCoroutine(fadeOut());
                    m_Taxi.GetComponent<RCC_CarControllerV3>().enabled = true;
                    m_Taxi.GetComponent<RCC_AICarController>().enabled = true;
                    PlayCoroutine(AddDelay(5));
                    actionCount++;
                }
                else if (actionCount == 2)
                {
                    // At count 2 the mother gets up, steps 0.5 back along z, faces the player and
                    // starts dialog 1. The count becomes 3 so that DialogClosed's count-3 branch
                    // handles the close.
                    actions.GetUp(m_Mother);
                    Vector3 pos=m_Mother.transform.position;
                    pos.z -= 0.5f;
                    m_Mother.transform.position = pos;
                    m_Mother.transform.LookAt(CharacterUtil.player().transform);
                    dialog = 1;
                    StartDialog(CharacterUtil.player(), m_Mother);
                    actionCount++;
                }

            }
            else if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 1)
                {
                    // Level 2 chain: count 1 leads, 2.5 s later, to GeneralPurposeMethod at 2,
                    // which calls itself again at 3. The count-3 step walks the son off and leaves
                    // 4 for UncarryAction.
                    LevelUtility.ShowTalk(0.1f, "Emma: Thomas show me Harry's Room?", 2);
                    PlayCoroutine(AddDelay(2.5f));
                    actionCount++;
                }
                else if(actionCount==5)
                {
                    // Count 5 is reached only after UncarryAction's count-4 step.
                    CharacterUtil.player().GetComponent<Animator>().SetBool("craft", true);
                    LevelUtility.TriggerSuccess();
                }
            }
            else if (LevelState.CurrentLevel == 3)
            {
                if (actionCount == 3)
                {
                    // At count 3 the son's AI is turned off before he is placed by hand. He goes 1
                    // unit along z and 0.7 up from child 6 of the level-3 object, turned to yaw
                    // 90° and posed asleep. Two seconds later GeneralPurposeMethod's level-3
                    // branch reports success.
                    m_Son.GetComponent<HumanAIMovement>().DeactivateAI();                    
                    Vector3 pos = LevelUtility.levelSpecificChild(3, 6).transform.position;
                    pos.z += 1;
                    pos.y += 0.7f;
                    m_Son.transform.position = pos;
                    m_Son.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
                    actions.Sleep(m_Son,0);
                    PlayCoroutine(AddDelay(2.0f));
                    actionCount++; 
                }
            }
            else if (LevelState.CurrentLevel == 4)
            {
                if (actionCount == 0)
                {
                    // Level 4 chain: count 0 leads, 2 s later, to GeneralPurposeMethod at 1 (the
                    // son wakes and walks), then at 2 (the joystick returns), leaving 3 for the
                    // seating step below.
                    LevelUtility.ShowTalk(0.1f, "Thomas Wake Up its time to school!", 2);
                    PlayCoroutine(AddDelay(2.0f));
                    actionCount++;
                }
                else if (actionCount == 3)
                {
                    Debug.Log(LevelUtility.levelSpecificChildOfaChild(4, 10, 0).name);
                    // The son is seated at child 0 of child 10, under the same child 10 he was
                    // sent to walk to in GeneralPurposeMethod's count-1 step.
                    m_Son.GetComponent<HumanAIMovement>().DeactivateAI();                    
                    m_Son.transform.position = LevelUtility.levelSpecificChildOfaChild(4, 10, 0).transform.position;
                    m_Son.transform.rotation = LevelUtility.levelSpecificChildOfaChild(4, 10, 0).transform.
                        rotation;                                        
                    actions.SitDown(m_Son, 0);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 5)
            {
                LevelUtility.ShowTalk(0.1f, "Bag is not here, find it in another room!", 2);
            }
            else if (LevelState.CurrentLevel == 6)
            {
                if (actionCount == 0)
                {
                    // Level 6 says this line only on the first call, at count 0.
                    LevelUtility.ShowTalk(3.3f, "Seems like nothing is missing. OK come with me, i am going to show you way to the kitchen!", 3);
                    actionCount++;
                }

            }
            else if (LevelState.CurrentLevel == 7)
            {
                if (actionCount == 0)
                {
                    // Level 7 gives two hints on its first two calls. The third call starts the
                    // phone animation, and 8 s later GeneralPurposeMethod continues at count 3.
                    LevelUtility.ShowTalk(0.3f, "Phone is not here I think it is up stairs!", 4);
                    actionCount++;                    
                }
                else if (actionCount == 1)
                {
                    LevelUtility.ShowTalk(0.3f, "Phone is still not here I think it is in launch down stairs!", 4);
                    actionCount++;
                }
                else if (actionCount == 2)
                {
                    CharacterUtil.player().GetComponent<Animator>().SetBool("phone", true);
                    CharacterUtil.player().GetComponent<Animator>().Play("Dial");
                    LevelUtility.ShowTalk(4.2f, "Hello Officer! I am Emma from Mr. Rufus's Home, someone is trying to break into house. Help Us!",4);
                    PlayCoroutine(AddDelay(8.0f));
                    actionCount++;
                }
            }
            else if(LevelState.CurrentLevel == 8)
            {
                LevelUtility.ShowTalk(0.3f, "Boy come with me, your mother is looking for you!", 3);
                m_Son.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance = 1.5f;
            }
            else if(LevelState.CurrentLevel==9)
            {
                LevelUtility.ShowTalk(0.1f, "Tab is not here, may be it is somewhere in the launch!", 4);
            }
            else if (LevelState.CurrentLevel == 10)
            {
                if (actionCount == 0)
                {
                    // Level 10 turns the mother toward the player, points the arrow at child 5 and
                    // re-enables the joystick through its component's flag.
                    m_Mother.transform.LookAt(CharacterUtil.player().transform);
                    LevelUtility.ShowTalk(0.1f, "Thank you for your help, I will give you a good reward for that. You can go now.", 3);
                    CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(10, 5).transform, true);
                    lManager().m_Joystick.GetComponent<EasyJoystick>().enable = true;
                    actionCount++;
                }
                else if (actionCount == 1)
                {
                }
            }
        }

        /// <summary>
        /// Reacts when an item is put down, in levels 2, 3 and 4 only, each at one specific count.
        /// </summary>
        public void UncarryAction(GameObject Item)
        {
            if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 4)
                {
                    // Level 2 at count 4 lays the baby down and moves to 5, which
                    // PerformAnimationAction needs for its success step.
                    actions.Sleep(m_Baby,1);
                    LevelUtility.ShowTalk(0.1f, "Find Harry's Diaper in the room!", 2);
                    actionCount++;
                }
            }
            else if(LevelState.CurrentLevel==3)
            {
                if (actionCount == 1)
                {
                    // The baby's agent and patrol are turned off again, as in PickUpAction, before
                    // the sleep pose. Count 2 then unlocks PickUpAction's son step.
                    m_Baby.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
                    m_Baby.GetComponent<HumanAIMovement>().isPetrolling = false;
                    actions.Sleep(m_Baby,0);
                    LevelUtility.ShowTalk(1, "Now take Thomas to his room!", 2);
                    actionCount++;
                }
            }
            else if(LevelState.CurrentLevel==4)
            {
                Debug.Log(actionCount);
                // Level 4 reports success only at count 7, which is reached after the crafting
                // step's delayed follow-up.
                if (actionCount == 7)
                {
                    LevelUtility.TriggerSuccess();
                }
            }
        }

        /// <summary>
        /// Hides the joystick only when the character is tagged Player. It waits the delay, plays
        /// the state, then waits twice the length reported for layer 0's current state before
        /// giving the joystick back and running GeneralPurposeMethod. For example, a delay of 0.5
        /// and a length of 1.2 make a total of 0.5 + 2.4 s.
        /// </summary>
        IEnumerator PlayAnimation(float delay, GameObject Person, string anim)
        {
            if (Person.gameObject.CompareTag("Player"))
            {
                LevelManager.instance.m_Joystick.SetActive(false);
            }
            yield return new WaitForSeconds(delay);
            Person.GetComponent<Animator>().Play(anim);
            float waittime = Person.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
            yield return new WaitForSeconds(waittime * 2);
            if (Person.gameObject.CompareTag("Player"))
            {
                LevelManager.instance.m_Joystick.SetActive(true);
            }
            GeneralPurposeMethod();
        }

        /// <summary>
        /// The common bridge between steps. GeneralPurposeMethod reads actionCount when the wait
        /// ends, not when it was scheduled, so the count at that moment picks the branch.
        /// </summary>
        public IEnumerator AddDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            GeneralPurposeMethod();
        }

        /// <summary>
        /// The delayed step for each level. Traced for level 4: PerformAnimationAction at 0 → here
        /// at 1 → here at 2 → PerformAnimationAction at 3 → ItemStatechangeAction at 4 and 5 → here
        /// at 6 → UncarryAction at 7, which reports success.
        /// </summary>
        public void GeneralPurposeMethod()
        {
            if (LevelState.CurrentLevel == 1)
            {
                // Level 1 hides the taxi whatever the count is.
                m_Taxi.SetActive(false);
            }
            else if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 2)
                {
                    // Level 2 at count 2 increments the count before scheduling itself again, so
                    // the next call takes the count-3 branch.
                    LevelUtility.ShowTalk(2.3f, "Thomas: Follow me!", 2);
                    actionCount++;
                    PlayCoroutine(AddDelay(2.5f));
                }
                else if (actionCount == 3)
                {
                    // The son steps 1 unit back along z, gets up, and walks to child 7 of the
                    // level-2 object with argument 2.
                    Vector3 start = m_Son.transform.position;
                    start.z -= 1;
                    m_Son.transform.position = start;
                    actions.GetUp(m_Son);
                    m_Son.GetComponent<HumanAIMovement>().setDestination(LevelUtility.levelSpecificChild(2, 7).transform, 2);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 3)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 4)
            {
                if (actionCount == 1)
                {
                    // The son wakes up, is placed 0.5 along z and 0.7 below child 1, faces the
                    // player, and walks to child 10. The joystick stays hidden for the 2 s until
                    // the count-2 branch shows it again.
                    LevelUtility.ShowTalk(0.1f, "Ok!", 1);
                    actions.WakeUp(m_Son);
                    Vector3 pos = LevelUtility.levelSpecificChild(4, 1).transform.position;
                    pos.z += 0.5f;
                    pos.y -= 0.7f;
                    m_Son.transform.position = pos;
                    m_Son.transform.LookAt(CharacterUtil.player().transform.position);
                    m_Son.GetComponent<HumanAIMovement>().ActivateAI();
                    m_Son.GetComponent<HumanAIMovement>().setDestination(LevelUtility.levelSpecificChild(4, 10).transform);
                    lManager().m_Joystick.SetActive(false);
                    PlayCoroutine(AddDelay(2.0f));
                    actionCount++;

                }
                else if (actionCount == 2)
                {
                    lManager().m_Joystick.SetActive(true);
                    actionCount++;
                }
                else if(actionCount==6)
                {
                    // At count 6 the crafting animation flag is cleared and child 7 of the level-4
                    // object is shown, leaving 7 for UncarryAction.
                    CharacterUtil.player().GetComponent<Animator>().SetBool("craft",false);
                    LevelUtility.levelSpecificChild(4, 7).SetActive(true);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 5)
            {
                // Level 5 shows the son's first in-hand item, sends him to l5BusPoint and reports
                // success without waiting for him to arrive.
                m_Son.GetComponent<AIController>().m_InHandItems[0].SetActive(true);
                m_Son.GetComponent<HumanAIMovement>().setDestination(l5BusPoint,3);
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 6)
            {
                LevelUtility.TriggerSuccess();
            }
            else if (LevelState.CurrentLevel == 7)
            {
                if (actionCount == 3)
                {
                    // Level 7 chain: at count 3 the officer's reply ends the phone pose, and 2 s
                    // later count 4 starts the chase.
                    LevelUtility.ShowTalk(0.1f, "Officer: Miss! Dispatch is on the way to your house!", 3);
                    CharacterUtil.player().GetComponent<Animator>().SetBool("phone", false);
                    PlayCoroutine(AddDelay(2.0f));

                    actionCount++;
                }
                else if (actionCount == 4)
                {
                    // With the joystick and player camera off, children 1 and 8 are shown and the
                    // thief runs to child 10. Five seconds later, count 5 restores the player
                    // camera, hides child 1 and reports success.
                    lManager().m_Joystick.SetActive(false);
                    LevelUtility.levelSpecificChild(7,1).SetActive(true);
                    lManager().m_PlayerCamera.SetActive(false);
                    LevelUtility.levelSpecificChild(7, 8).gameObject.SetActive(true);
                    m_Thief.GetComponent<AudioSource>().enabled= false;
                    m_Thief.GetComponent<Animator>().SetBool("craft", false);
                    m_Thief.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;
                    m_Thief.GetComponent<HumanAIMovement>().setDestination(LevelUtility.levelSpecificChild(7, 10).transform, 3);
                    m_Thief.GetComponent<HumanAIMovement>().Run();
                    PlayCoroutine(AddDelay(5.0f));
                    actionCount++;
                }
                else if(actionCount==5)
                {
                    lManager().m_PlayerCamera.SetActive(true);
                    LevelUtility.levelSpecificChild(7,1).SetActive(false);
                    LevelUtility.TriggerSuccess();
                }
                else
                {
                    // Any other level-7 count restores the joystick and player camera and hides
                    // child 1.
                    lManager().m_Joystick.SetActive(true);
                    lManager().m_PlayerCamera.SetActive(true);
                    LevelUtility.levelSpecificChild(7, 1).SetActive(false);
                }
                
            }
            
        }
        /// <summary>
        /// Shows the black screen for 1 s, then fades its alpha to 0 over 2 s, ignoring time scale,
        /// and hides it. Once hidden, the image is opaque again for its next showing.
        /// </summary>
        public IEnumerator fadeOut()
        {
            blackScreen.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
            blackScreen.CrossFadeAlpha(0, 2, true);
            yield return new WaitForSeconds(2);
            blackScreen.gameObject.SetActive(false);
            blackScreen.canvasRenderer.SetAlpha(1);
        }

        /// <summary>
        /// A null switchPoint keeps the camera's current first switch view. The view and target are
        /// set before CamSwitch is called, so that call sees them. DialogClosed passes null for
        /// levels 3 and 7 and so reuses the view chosen in Generic2Trigger.
        /// </summary>
        IEnumerator CameraSwitch(float delay, GameObject Person, Transform switchPoint = null)
        {
            yield return new WaitForSeconds(delay);
            if (switchPoint != null)
            {
                lManager().m_PlayerCamera.GetComponent<VehicleCamera>().cameraSwitchView[0] = switchPoint;
            }
            lManager().m_PlayerCamera.GetComponent<VehicleCamera>().target = Person.transform;
            lManager().m_PlayerCamera.GetComponent<VehicleCamera>().CamSwitch();
        }

        /// <summary>
        /// After 2 s, shows the player's line with a 0.3 s delay and a duration argument of 3.
        /// </summary>
        IEnumerator PlayerTalk()
        {
            yield return new WaitForSeconds(2);
            LevelUtility.ShowTalk(0.3f, "Ok, Let me check what's going on.", 3);
        }

        /// <summary>
        /// Waits 3 s and then 2 s more, 5 s in total, before reporting success.
        /// </summary>
        IEnumerator NextAction()
        {
            yield return new WaitForSeconds(3);
            yield return new WaitForSeconds(2);
            LevelUtility.TriggerSuccess();
        }

        /// <summary>
        /// Both wrappers use the current dialog index: this one calls Dialog(0) and TalkWrapper2
        /// calls Dialog(1). An index past dialogs' length throws, because nothing here catches it.
        /// </summary>
        public void TalkWrapper()
        {
            dialogs[dialog].Dialog(0);  
        }

        public void TalkWrapper2()
        {
            dialogs[dialog].Dialog(1);
        }

        /// <summary>
        /// Hands both characters' Animators, the panel and the button to the selected dialog. Any
        /// exception, including one from a null character, is only logged by message. In that case
        /// the button keeps its previous state, because it is shown after InitateDialog inside the
        /// try.
        /// </summary>
        public void StartDialog(GameObject firstPerson,GameObject secondPerson)
        {
            try
            {
                dialogs[dialog].InitateDialog(m_TalkPanel, m_TalkButton, firstPerson.GetComponent<Animator>(), secondPerson.GetComponent<Animator>());
                m_TalkButton.SetActive(true);
            }
            catch(System.Exception ex)
            {
                Debug.LogError(ex.Message);
            }

        }

        /// <summary>
        /// Reacts when a dialog closes. Level 1 handles three closes in turn, at counts 2, 3 and 4.
        /// The count-2 close does not increment, so the next step has to come from
        /// PerformAnimationAction.
        /// </summary>
        public void DialogClosed()
        {
            if (LevelState.CurrentLevel == 1)
            {
                if (actionCount == 2)
                {
                    m_TalkButton.SetActive(false);
                    LevelUtility.levelSpecificChild(1, 2).SetActive(false);
                    CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(1, 11).transform, true);
                }
                else if (actionCount == 3)
                {
                    m_TalkButton.SetActive(false);
                    // At count 3 the mother walks to the baby and starts dialog 2, speaking first,
                    // while the arrow points at child 4. The count-4 close then sends her to the
                    // son and moves the counter to 5.
                    m_Mother.GetComponent<HumanAIMovement>().setDestination(m_Baby.transform,3);
                    dialog = 2;
                    StartDialog(m_Mother, CharacterUtil.player());
                    CharacterUtil.PlayerArrowToLook(LevelUtility.levelSpecificChild(1, 4).transform, true);
                    actionCount++;
                }
                else if (actionCount == 4)
                {
                    m_TalkButton.SetActive(false);
                    LevelUtility.ShowTalk(0.1f, "Follow Me!", 2);
                    m_Mother.GetComponent<HumanAIMovement>().setDestination(m_Son.transform,3);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 2)
            {
                if (actionCount == 0)
                {
                    // Level 2 at count 0 hides the talk UI, sends the mother to child 4 and points
                    // the arrow at the baby.
                    m_TalkButton.SetActive(false);
                    m_TalkPanel.SetActive(false);
                    m_Mother.GetComponent<HumanAIMovement>().setDestination(LevelUtility.levelSpecificChild(2,4).transform);
                    CharacterUtil.PlayerArrowToLook(m_Baby.transform, true);
                    actionCount++;
                }
            }
            else if (LevelState.CurrentLevel == 3)
            {
                // Levels 3 and 7 give control back, switch the camera after 0.1 s and report
                // success at once, without waiting for the switch.
                lManager().m_Joystick.SetActive(true);
                m_TalkButton.SetActive(false);
                PlayCoroutine(CameraSwitch(0.1f, m_Father,null));
                LevelUtility.TriggerSuccess();
            }
            else if(LevelState.CurrentLevel==4)
            {
                lManager().m_Joystick.SetActive(true);
                m_TalkButton.SetActive(false);
                // Level 4 shows the black screen, which fadeOut keeps up for 1 s and then fades
                // over 2 s, while the camera view switches immediately behind it.
                blackScreen.gameObject.SetActive(true);
                PlayCoroutine(fadeOut());
                LevelManager.instance.m_PlayerCamera.GetComponent<VehicleCamera>().CamSwitch();
            }
            else if(LevelState.CurrentLevel==7)
            {
                lManager().m_Joystick.SetActive(true);
                m_TalkButton.SetActive(false);
                PlayCoroutine(CameraSwitch(0.1f, CharacterUtil.player(), null));
                LevelUtility.TriggerSuccess();
            }
        }

        /// <summary>
        /// Level 1 only. It starts a dialog with the mother first, using whatever index dialog
        /// currently holds.
        /// </summary>
        public void AfterSoundPlayed()
        {
            if(LevelState.CurrentLevel==1)
            {
                StartDialog(m_Mother, CharacterUtil.player());
            }
        }

        public void AIMeetDestination()
        {
        }
    }

}

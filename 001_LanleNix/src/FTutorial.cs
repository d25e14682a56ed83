/*
 * Chooses one FTutorialPhase handler from FGlobalMiscData.TutorialPhase at Start and forwards
 * Update to it every frame. Several phase values share one handler class, and a value not listed
 * leaves no handler, so nothing runs. Setup calls Start and then AttachEvent. OnDestroy, ReStart
 * and StopTutorial each tear down with DetachEvent and then OnDestroy before dropping the handler.
 * ReStart then runs the selection again.
 */
using UnityEngine;

public class FTutorial : MonoBehaviour
{
    public string[] ToturialAudioClip = null;
    [HideInInspector]
    public AudioSource ToturialAudioSource = null;
    FTutorialPhase mTutorialPhase = null;
    // Use this for initialization
    void Start ()
    {
        // Stays null and is passed as null to the handler's Start.
        GameObject receiver = null;

        if (mTutorialPhase != null)
        {
            mTutorialPhase = null;
        }

        // Waiting and active variants share a class; for example, TUTORIAL_PKWAIT and TUTORIAL_PK
        // both create FTutorialPK.
        switch (FGlobalMiscData.TutorialPhase)
        {
            case TutorialPhase.GUN_USAGE:
                {
                    mTutorialPhase = new FTutorialMachineGun();
                }
                break;
            case TutorialPhase.GUNCOMBAT_USAGE:
                {
                    mTutorialPhase = new FTutorialGunCombat();
                }
                break;
            case TutorialPhase.SNIPER_USAGE:
                {
                    mTutorialPhase = new FTutorialSniper();
                }
                break;
            case TutorialPhase.GRENADES_USAGE:
                {
                    mTutorialPhase = new FTutorialGrenades();
                }
                break;
            case TutorialPhase.UIENTER_USAGE:
            case TutorialPhase.UIGETDIAMOND_USAGE:
            case TutorialPhase.TUTORIAL_WAITHIREFRIENDS:
                {
                    mTutorialPhase = new FTutorialMainUI();
                }
                break;
            case TutorialPhase.TUTORIAL_PLAYERUPGRADEWAIT:
            case TutorialPhase.TUTORIAL_PLAYERUPGRADE:
                {
                    mTutorialPhase = new FTutorialEquipUpgrade();
                }
                break;
            case TutorialPhase.TUTORIAL_WEAPONUPGRADEWAIT:
            case TutorialPhase.TUTORIAL_WEAPONUPGRADE:
                {
                    mTutorialPhase = new FTutorialWeaponUpgrade(); 
                }
                break;
            case TutorialPhase.UIGETSNIPER_USAGE:
            case TutorialPhase.TUTORIAL_WEAPONSELECT:
            case TutorialPhase.TUTORIAL_SNIPERCOMBATWAIT:
                {
                    mTutorialPhase = new FTutorialWeaponSelect();
                }
                break;
            case TutorialPhase.TUTORIAL_BUYGRENADESWAIT:
            case TutorialPhase.TUTORIAL_WAITGRENADES:
            case TutorialPhase.TUTORIAL_BUYFOCUSATTACKWAIT:
            case TutorialPhase.TUTORIAL_FOCUSATTACKWAIT:
            case TutorialPhase.TUTORIAL_BUYHEALSKILLWAIT:
            case TutorialPhase.TUTORIAL_HEALSKILLWAIT:
            case TutorialPhase.TUTORIAL_BUYRPGSKILLWAIT:
            case TutorialPhase.TUTORIAL_RPGSKILLWAIT:
                {
                    mTutorialPhase = new FTutorialBuySkillProps();
                }
                break;
            case TutorialPhase.TUTORIAL_FOCUSATTACK:
            case TutorialPhase.TUTORIAL_HEALSKILL:
            case TutorialPhase.TUTORIAL_RPGSKILL:
                {
                    mTutorialPhase = new FTutorialHelp();
                }
                break;
            case TutorialPhase.TUTORIAL_TASKSYS:
                {
                    mTutorialPhase = new FTutorialTaskSystem();
                }
                break;
            case TutorialPhase.TUTORIAL_CHALLENGEWAIT:
            case TutorialPhase.TUTORIAL_CHALLENGE:
                {
                    mTutorialPhase = new FTutorialChallenge();
                }
                break;
            case TutorialPhase.TUTORIAL_PKWAIT:
            case TutorialPhase.TUTORIAL_PK:
                {
                    mTutorialPhase = new FTutorialPK();
                }
                break;
            case TutorialPhase.TUTORIAL_HARDWAIT:
            case TutorialPhase.TUTORIAL_HARD:
                {
                    mTutorialPhase = new FTutorialHard();
                }
                break;
            case TutorialPhase.TUTORIAL_FREEMOVEWAIT:
            case TutorialPhase.TUTORIAL_FREEMOVE:
                {
                    mTutorialPhase = new FTutorialFreeMove();
                }
                break;
            case TutorialPhase.TUTORIAL_PVEWAIT:
            case TutorialPhase.TUTORIAL_PVE:
            case TutorialPhase.TUTORIAL_PVEINNERWAIT:
            case TutorialPhase.TUTORIAL_PVEINNER:
                {
                    mTutorialPhase = new FTutorialPVE();
                }
                break;
            default:
            {
                break;
            }
        }

        // With no matching phase, nothing is started and Update does nothing.
        if(mTutorialPhase == null)
        {
            return;
        }

        // The audio source is looked up before the handler's Start, which receives this component.
        ToturialAudioSource = gameObject.GetComponent<AudioSource>();
        mTutorialPhase.Start(receiver, this);
        mTutorialPhase.AttachEvent();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (mTutorialPhase == null)
            return;

        mTutorialPhase.Update();
	}

    void OnDestroy()
    {
        if (mTutorialPhase != null) 
        {
            mTutorialPhase.DetachEvent();
            mTutorialPhase.OnDestroy();
            mTutorialPhase = null;
        }
    }

    public void ReStart()
    {
        // Tears down the current handler, then reruns Start, which reads
        // FGlobalMiscData.TutorialPhase again and picks the handler for the current phase.
        if (mTutorialPhase != null)
        {
            mTutorialPhase.DetachEvent();
            mTutorialPhase.OnDestroy();
            mTutorialPhase = null;
        }

        Start();
    }

    public void StopTutorial()
    {
        // Performs the same teardown as OnDestroy without choosing a new phase, so Update does
        // nothing until ReStart is called.
        if (mTutorialPhase != null)
        {
            mTutorialPhase.DetachEvent();
            mTutorialPhase.OnDestroy();
            mTutorialPhase = null;
        }
    }
}

/*
 * Boss introduction popup that registers itself with the player HUD and starts hidden. Show pauses
 * the game, hides the HUD countdown, loads the boss record, and Update then types out the skill
 * text followed by the solution text, one more character every textSpeed seconds. Once textSpeed
 * times the total length has passed, the continue button appears, or the popup hides itself in
 * auto-test challenge mode. Hide resets the typing state and resumes the game after the window is
 * gone.
 */
using UnityEngine;

public class FBossIntroInfoMenu : MonoBehaviour
{
	private FHUD hud;

	public UILabel textBossName;
	public UILabel textEnemyType;
	public UILabel textSkills;
	public UILabel textSolutions;

	public UIButton btnContinue;

	//typing
	private float textSpeed = 0.12f;
	private float startTime = 0;
	private float lastTextTime = 0;
	/// <summary>
	/// Starts at 1 so the first tick already shows one character; Hide puts it back to 1.
	/// </summary>
	private int currentLength = 1;
	private bool isDisplay = false;
	
	private string displaySkills;
	private string displaySolutions;
	private int totalTextLength;
	private float finishTime = 0;

	void Awake()
	{
		if( FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null )
		{
			hud = FPlayerController.Instance.myHUD;
			
			hud.bossIntroInfoMenu = this;
		}

		gameObject.SetActive( false );
	}

	public void Show( int bossResID )
	{
		if( hud && hud.countDown )
		{
			hud.countDown.Hide();
		}
		
		FGameRoot.PauseGame(FPauseType.BOSS_INTRO_WND);

		gameObject.SetActive( true );

		// Both timers use RealTime, which NGUI keeps independent of Time.timeScale.
		startTime = RealTime.time;
		lastTextTime = startTime;
		isDisplay = true;

		btnContinue.gameObject.SetActive( false );
		
		setText(bossResID);
	}

	void Update()
	{
		// Once true this branch runs every frame until Hide, repeating the button activation and
		// audio stop.
		if( isDisplay && ( ( RealTime.time - startTime ) > finishTime ))
		{
			if(FGlobalMiscData.Instance.IsChallengeNewMode() && FChallengeNewManager.Instance.IsAutoTestMode)
			{
				Hide();
			}
			else
			{
				btnContinue.gameObject.SetActive( true );
			}
			audio.Stop();
		}

		// Example: skills "ab" and solutions "cde" give totalTextLength 5; lengths 1 and 2 reveal
		// "a" and "ab", lengths 3 to 5 reveal "c", "cd", "cde".
		if( isDisplay && (RealTime.time - lastTextTime) > textSpeed && (currentLength <= (totalTextLength)))
		{
			if( textSkills && (currentLength <= displaySkills.Length))
			{
				// Clearing solutions while skills are typing removes text left from an earlier
				// showing.
				textSolutions.text = string.Empty;
				textSkills.text = displaySkills.Substring(0, currentLength);
			}

			//if currentlength longer and skill finish
			if(textSolutions && currentLength  > displaySkills.Length)
			{
				// The solution index is offset by the skill length, so solutions begin at their
				// own first character.
				textSolutions.text = displaySolutions.Substring(0, currentLength - displaySkills.Length);
			}

			currentLength++;
			lastTextTime = RealTime.time;
		}
	}
	
	public void Hide()
	{
		btnContinue.gameObject.SetActive( false );

		gameObject.SetActive( false );

		FDebug.Log(FGameRoot.Instance.IsPause.ToString());
		currentLength = 1;
		isDisplay = false;
		//时停恢复放到隐藏后
		FGameRoot.ResumeGame(FPauseType.BOSS_INTRO_WND);

	}

	void setText(int bossResID)
	{
		tdrStruct.ResBossIntroInfoCfg resData = FTableMgr.Instance.bossIntroInfoCfg.FindRecord(bossResID);
		if (resData==null)
			return;
		if( textBossName )
		{
			textBossName.text = resData.szBossName;
		}
		
		if( textEnemyType )
		{
			// Enemy type 0 selects string 700570; every other value selects 700571.
			textEnemyType.text = (resData.iEnemyType == 0 ? FTableMgr.Instance.GetPopMsgStr(700570) : FTableMgr.Instance.GetPopMsgStr(700571));
		}

		// Skill lines after the first are added only when non-empty, each preceded by a newline.
		displaySkills = resData.szSkill01;

		if(resData.szSkill02 != null && resData.szSkill02.Length > 0)
		{
			displaySkills += "\n";
			displaySkills += resData.szSkill02;
		}
		
		if(resData.szSkill03 != null && resData.szSkill03.Length > 0)
		{
			displaySkills += "\n";
			displaySkills += resData.szSkill03;
		}
		
		if(resData.szSkill04 != null && resData.szSkill04.Length > 0)
		{
			displaySkills += "\n";
			displaySkills += resData.szSkill04;
		}
		
		if(resData.szSkill05 != null && resData.szSkill05.Length > 0)
		{
			displaySkills += "\n";
			displaySkills += resData.szSkill05;
		}
		
		displaySolutions = resData.szSolution01;
		
		if(resData.szSolution02 != null && resData.szSolution02.Length > 0)
		{
			displaySolutions += "\n";
			displaySolutions += resData.szSolution02;
		}
		
		if(resData.szSolution03 != null && resData.szSolution03.Length > 0)
		{
			displaySolutions += "\n";
			displaySolutions += resData.szSolution03;
		}
		
		if(resData.szSolution04 != null && resData.szSolution04.Length > 0)
		{
			displaySolutions += "\n";
			displaySolutions += resData.szSolution04;
		}
		
		if(resData.szSolution05 != null && resData.szSolution05.Length > 0)
		{
			displaySolutions += "\n";
			displaySolutions += resData.szSolution05;
		}

		if( resData.fTypingSpeed > 0 )
		{
			textSpeed = resData.fTypingSpeed;
		}

		totalTextLength = displaySkills.Length + displaySolutions.Length;
		// With the default speed and 5 characters, the continue button appears after 0.6 seconds.
		finishTime = textSpeed * totalTextLength;
	}
}

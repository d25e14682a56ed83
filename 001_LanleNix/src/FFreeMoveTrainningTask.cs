/*
 * Runs the free-move training mode: a 180-second countdown shown on the HUD score box. The round
 * ends after 10 player kills or when time runs out.
 */
using UnityEngine;
using System;

public class FFreeMoveTrainningTask : MonoBehaviour {
    public bool isQuitGame = false;
    private int lastSecond=0;

    /// <summary>
    /// Leaves the round by exiting the game to mode entry and resetting tasks with 0, then resumes
    /// the game that Update paused at round end.
    /// </summary>
    public void QuitGame(bool quit)
    {
        FGlobalMiscData.Instance.ExitGameInner(EExitGameType.EnterMode);
        FTaskManager.ClearAndInitTasksWith(0);
        FGameRoot.ResumeGame(0);
    }

    public void SetRestTime(int restSecond)
    {
        if (restSecond < 0) restSecond = 0;
        // Skipping repeated values means the label text is rebuilt at most once per whole second;
        // for example, 125 seconds shows "02:05".
        if (restSecond == lastSecond) return;
        
        lastSecond = restSecond;

        if (restSecond < 0) restSecond = 0;
        int iMinutes = restSecond / 60;
        int iSeconds = restSecond % 60;

        if (FPlayerController.Instance != null && FPlayerController.Instance.MyHUD !=null && 
            FPlayerController.Instance.MyHUD.fmScoreBox!=null)
        {
            FPlayerController.Instance.MyHUD.fmScoreBox.restTime.text = String.Format("{0:D2}:{1:D2}", iMinutes, iSeconds);
        }
    }

	void Start () {
        FTaskManager.ClearAndInitTasksWith(0);
        gameDuration = 180;//3mins
	}
	#region FreeMove变化模式倒计时
	private float gameDuration=180;
	#endregion
	void Update () 
    {     
        if (!isQuitGame && FTaskManager.Instance != null)
        {
            // FreemoveMove计时
            gameDuration -= Time.deltaTime;
            if (gameDuration > 0)
            {
                SetRestTime((int)gameDuration);
            }

            if (FTaskManager.Instance.PlayerKillCount >= 10||gameDuration<0)
            {
                FGameRoot.PauseGame(1);
                // isQuitGame stops Update from running this end sequence again on later frames.
                isQuitGame = true;

                FPlayerController.Instance.CameraController.LockCamera(false);
                FPlayerController.Instance.MyHUD.PVPResuktNewUI.Show(true);
                FPlayerController.Instance.MyHUD.operateSeletor.gameObject.SetActive(false);

                if (FPlayerController.Instance.MyWeaponManager && FPlayerController.Instance.MyWeaponManager.currentWeapon)
                {
                    FPlayerController.Instance.MyWeaponManager.currentWeapon.OnGameEnd();
                }
            }

        }
    }

   
}

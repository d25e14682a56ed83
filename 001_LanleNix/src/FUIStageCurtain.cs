/*
 * Covers scene-state changes with a curtain. Each entry point activates this object and fades out
 * the HUD's top-left layout. After 0.3 s via Invoke, it asks FFEStateManager to replace or exit
 * the state, then deactivates. m_bIsPlay blocks a new replace, push or null curtain while one is
 * running; ExitStageFade does not check it. The state type and parameters are kept in fields
 * because the Invoke callbacks take no arguments.
 */
using System;
using UnityEngine;


public class FUIStageCurtain : MonoBehaviour
{
	Type			m_StateType;
	object			m_StateParamEnter;
	object			m_StateParamExit;
	bool			m_bIsPlay;

	/// <summary>
	/// Registers with the HUD so other code can reach this curtain, and starts hidden.
	/// </summary>
	void Awake()
	{
		FFrontEndHUD iHUD = FFrontEndHUD.Instance;
		if (iHUD)
		{
			iHUD.uiStageCurtain = this;
		}

		gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
			FFrontEndHUD.Instance.uiStageCurtain = null;
	}

	public void ReplaceStageFade(Type newState, object paramEnter = null, object paramExit = null)
	{
		if (m_bIsPlay)
		{
			return;
		}

		m_StateType = newState;
		m_StateParamEnter = paramEnter;
		m_StateParamExit = paramExit;
		m_bIsPlay = true;

		gameObject.SetActive(true);

		if (FFrontEndHUD.Instance.leftTopPanel != null && FFrontEndHUD.Instance.leftTopPanel.gameObject.activeSelf)
		{
			FLayoutTop layoutTop = FFrontEndHUD.Instance.leftTopPanel.GetComponent<FLayoutTop>();
			if (layoutTop)
			{
				layoutTop.ActionFadeOut();
			}
		}

		// After 0.3 s the parameterless overload replaces the state, and 0.3 s after that it hides
		// the curtain.
		Invoke("ReplaceStageFade", 0.3f);
	}

	void ReplaceStageFade()
	{
		FFEStateManager.Instance.ReplaceState(m_StateType, m_StateParamEnter, m_StateParamExit);

		Invoke("HideStageFade", 0.3f);
	}

	public void ExitStageFade(object paramExit = null, object paramEnter = null)
	{
		m_StateParamEnter = paramEnter;
		m_StateParamExit = paramExit;
		m_bIsPlay = true;

		gameObject.SetActive(true);

		if (FFrontEndHUD.Instance.leftTopPanel != null && FFrontEndHUD.Instance.leftTopPanel.gameObject.activeSelf)
		{
			FLayoutTop layoutTop = FFrontEndHUD.Instance.leftTopPanel.GetComponent<FLayoutTop>();
			if (layoutTop)
			{
				layoutTop.ActionFadeOut();
			}
		}

		Invoke("ExitState", 0.3f);
	}

	void ExitState()
	{
		FFEStateManager.Instance.ExitState(m_StateParamExit, m_StateParamEnter);

		Invoke("HideStageFade", 0.3f);
	}

	void HideStageFade()
	{
		gameObject.SetActive(false);
		m_bIsPlay = false;
	}

	public void PushStageFade(Type newState, object paramEnter = null, object paramExit = null)
	{
		if (m_bIsPlay)
		{
			return;
		}
		
		gameObject.SetActive(true);
		m_StateType = newState;
		m_StateParamEnter = paramEnter;
		m_StateParamExit = paramExit;
		m_bIsPlay = true;

		if (FFrontEndHUD.Instance.leftTopPanel != null && FFrontEndHUD.Instance.leftTopPanel.gameObject.activeSelf)
		{
			FLayoutTop layoutTop = FFrontEndHUD.Instance.leftTopPanel.GetComponent<FLayoutTop>();
			if (layoutTop)
			{
				layoutTop.ActionFadeOut();
			}
		}

		// Unlike the replace path, the delayed step hides the curtain at once after replacing the
		// state.
		Invoke("PushStageFade", 0.3f);
	}

	void PushStageFade()
	{
		FFEStateManager.Instance.ReplaceState(m_StateType, m_StateParamEnter, m_StateParamExit);

		gameObject.SetActive(false);
		m_bIsPlay = false;
	}

    /// <summary>
    /// Holds the curtain for outTime seconds without any state change.
    /// </summary>
    public void PushStageNull(float outTime = 1.5f)
	{
		if (m_bIsPlay)
		{	
			FDebug.LogError("[FUIStageCurtain]:PushStageNull isPlay");
			return;
		}

		m_bIsPlay = true;
		m_StateType = null;
		gameObject.SetActive(true);

        Invoke("StageNull", outTime);
	}

	void StageNull()
	{
		gameObject.SetActive(false);
		m_bIsPlay = false;
	}
}

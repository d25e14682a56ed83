/*
 * Lets a teammate slot in a scrolling NGUI list be selected and centred. Start caches the nearest
 * UICenterOnChild and UIPanel above the slot and, for the start slot, centres on it at once. A
 * click passes the slot's GameObject to UITeamPanel.
 */
using UnityEngine;

public class FUITeammateSlot : MonoBehaviour
{
	public enum EUITeamSlotType
	{
		EUITST_NONE,
		EUITST_MAIN,
		EUITST_LANSQUENET,
		EUITST_VEHICLE
	}

	public FUITeamInfoPanel UITeamPanel;

	public FUITeammateSlot PreTeamSlot;

	public FUITeammateSlot NextTeamSlot;

	public UITexture SpritePoster;

	public FUITeammateSlot.EUITeamSlotType SlotType;

	public bool IsStartSlot;

	public int TeammateGID;

	public int TeamIndex;

	public int UIIndex;

	private UIPanel mPanel;

	private UICenterOnChild mCenter;

	private void Start()
	{
		this.mCenter = NGUITools.FindInParents<UICenterOnChild>(base.gameObject);
		this.mPanel = NGUITools.FindInParents<UIPanel>(base.gameObject);
		if (this.IsStartSlot)
		{
			this.CenterOn();
		}
	}

	private void OnClick()
	{
		if (this.UITeamPanel)
		{
			this.UITeamPanel.OnChangeSelectMember(base.gameObject);
		}
	}

	/// <summary>
	/// Uses UICenterOnChild when one was found, and does nothing if it is disabled. Otherwise it
	/// springs a clipped panel toward the slot. Before Start runs, both references are null, so the
	/// call does nothing.
	/// </summary>
	public void CenterOn()
	{
		if (this.mCenter != null)
		{
			if (this.mCenter.enabled)
			{
				this.mCenter.CenterOn(base.transform);
			}
		}
		else if (this.mPanel != null && this.mPanel.clipping != UIDrawCall.Clipping.None)
		{
			SpringPanel.Begin(this.mPanel.cachedGameObject, this.mPanel.cachedTransform.InverseTransformPoint(base.transform.position), 6f);
		}
	}
}

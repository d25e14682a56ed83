namespace LanleNix
{
	/// <summary>
	/// One health range of SkillEffectTriggerEventByHp: while the owner's health fraction is in
	/// [minHpPercent, maxHpPercent) the effect sends the in-level event eventID.
	/// </summary>
	[System.Serializable]
	public class Hp2EventIDMap
	{
		public float minHpPercent;
		public float maxHpPercent;
		public int eventID;
	}
}

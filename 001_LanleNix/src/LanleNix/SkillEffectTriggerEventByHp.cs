/*
 * Checks the owning pawn's current health fraction against configured ranges and sends the event
 * id of the first matching range to the current task level; nothing runs for a server
 * notification. SerializeToXml writes each range as an Element child together with the element
 * count.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// 通知PVE关卡发出不同的事件
/// </summary>
namespace LanleNix
{
	public class SkillEffectTriggerEventByHp : SkillEffect
	{
		public Hp2EventIDMap[] hp2EventIDs;

		/// <summary>
		/// In this class the field is only written out by SerializeToXml.
		/// </summary>
		public bool breakWhenAllDead;

		public override bool Execute(bool isServerNotify = false)
		{
			if (isServerNotify) { // 本skilleffect不运行于服务器
				return true;
			}

			if (parentSkill == null || parentSkill.OwnerPawn == null || parentSkill.OwnerPawn.GetController() == null) {
				return false;
			}

			// The float cast keeps the division fractional. For example, 300 of 1000 gives 0.3,
			// which matches a range of [0.25, 0.5). The lower bound is inclusive and the upper
			// exclusive, so full health (1.0) needs a maximum above 1.
			float hpPercent = parentSkill.OwnerPawn.Health / (float)parentSkill.OwnerPawn.maxHealth;

			for (int i = 0; i < hp2EventIDs.Length; ++i) {
				if (hpPercent >= hp2EventIDs [i].minHpPercent && hpPercent < hp2EventIDs [i].maxHpPercent) {
					FTaskLevel currentLevel = FGameManager.Instance.GameLevel as FTaskLevel;
					if (currentLevel != null) {
						currentLevel.SendInLevelEvent (hp2EventIDs [i].eventID);
					}

					// Only the first matching range fires; later ranges that overlap it are
					// ignored.
					break;
				}
			}

			return true;
		}

		#region Serialized
		public override void SerializeToXml (XmlDocument doc, XmlElement parent)
		{
			XmlElement ele = doc.CreateElement (GetType().Name);
			int b = breakWhenAllDead ? 1 : 0;
			ele.SetAttribute ("breakWhenAllDead", b.ToString());

			ele.SetAttribute ("elementSize", hp2EventIDs.Length.ToString ());
			for (int i = 0; i < hp2EventIDs.Length; ++i) {
				XmlElement element = doc.CreateElement ("Element");
				element.SetAttribute ("minHpPercent", hp2EventIDs[i].minHpPercent.ToString());
				element.SetAttribute ("maxHpPercent", hp2EventIDs[i].maxHpPercent.ToString());
				element.SetAttribute ("eventID", hp2EventIDs[i].eventID.ToString());
				ele.AppendChild (element);
			}

			// The element is still built when parent is null; it is just not attached anywhere.
			if (parent != null) {
				parent.AppendChild (ele);
			}
		}
		#endregion
	}
}

/*
 * A skill effect that subscribes to unit-died, unit-spawn and waypoint-arrival events on the root
 * dispatcher from Start until OnDestroy. OnFireEvent casts param1 to the event type for the key
 * and passes it to a virtual handler. The default handlers do nothing and return true; subclasses
 * override the ones they need.
 */
namespace LanleNix
{
	public class SkillEffectUnitEvent : SkillEffect, IEventListener
	{
		private uint[] eventKeyArray = {
			GameLogicEventDefs.EVENT_UINT_DIED,
			GameLogicEventDefs.EVENT_UNIT_SPAWN,
			FEventDefine.UNIT_ARRIVEWAYPOINT_EVENT
		};

		public virtual void AttachEvent ()
		{
			for (int i = 0; i < eventKeyArray.Length; i++) {
				FGameRoot.rootEventDispatcher.AttachListenerNext (this, eventKeyArray [i]);
			}
		}

		public virtual void DetachEvent ()
		{
			for (int i = 0; i < eventKeyArray.Length; i++) {
				FGameRoot.rootEventDispatcher.DetachListenerNow (this, eventKeyArray [i]);
			}
		}

		public virtual bool OnFireEvent (uint key, object param1, object param2)
		{
			switch (key) {
			case GameLogicEventDefs.EVENT_UINT_DIED:
				// The as cast yields null when param1 is of another type, so handlers must accept
				// a null event.
				UnitDiedEvent unitDiedEvent = param1 as UnitDiedEvent;
				OnUnitDiedEvent (unitDiedEvent);
				break;
			case GameLogicEventDefs.EVENT_UNIT_SPAWN:
				UnitSpawnEvent unitSpawnEvent = param1 as UnitSpawnEvent;
				OnUnitSpawnEvent (unitSpawnEvent);
				break;
			case FEventDefine.UNIT_ARRIVEWAYPOINT_EVENT:
				UnitArriveWayPointEvent unitArriveWaypointEvent = param1 as UnitArriveWayPointEvent;
				OnUnitArriveWaypointEvent (unitArriveWaypointEvent);
				break;
			}
			// The return value is always false, and the handlers' results are ignored here.
			return false;
		}

		public virtual int GetListenerPriority (uint eventKey)
		{
			return 0;
		}

		public virtual bool OnUnitSpawnEvent (UnitSpawnEvent unitSpawnEvent)
		{
			return true;
		}

		public virtual bool OnUnitDiedEvent (UnitDiedEvent unitDiedEvent)
		{
			return true;
		}

		public virtual bool OnUnitArriveWaypointEvent (UnitArriveWayPointEvent unitArriveWaypointEvent)
		{
			return true;
		}

		public override void Start ()
		{
			base.Start ();
			AttachEvent ();
		}

		protected override void OnDestroy ()
		{
			// Removes the same three keys that Start attached.
			DetachEvent ();
		}
	}
}

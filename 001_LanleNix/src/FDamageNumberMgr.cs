/*
 * Shows floating damage numbers for a pawn on the local player's side. Start registers the
 * component on its FPawn, loads the damage-number prefab and fills the pool, but only when neither
 * the pawn, its parent pawn nor, in lansquenet PK, its partner is run by a simulate or offline AI
 * controller. Each CreateOneNumberObj call then takes a pooled instance and places it under a
 * shared layer beneath the HUD root. It picks the colour and scale from the hit type and passes
 * the value and position to FDamageNumber.SetDamageNumber.
 */
using UnityEngine;

//伤害数字管理类：挂到玩家或者怪物上
public class FDamageNumberMgr : MonoBehaviour
{

    /// <summary>
    /// Pool size filled outside PVP; PVP mode fills only 10.
    /// </summary>
    private const int PreLoad_DAMAGENUM = 30;

		/// <summary>
		/// Taken from this GameObject in Start when not already set.
		/// </summary>
		private FPawn OwnerPawn;				//伤害数字是挂到Pawn上的！
		
		private Transform layerTransform;
		private GameObject damageNumberPrefab;
		private string layerName = "NumberLayer";
		/// <summary>
		/// Cleared only once the HUD root exists; until then every number retries the lookup and
		/// layerTransform stays null.
		/// </summary>
		private bool _needInitNumberLayer = true;
		private Vector3 localScale	= new Vector3 (1.0f, 1.0f, 1.0f);
		
		public Color normalDamageColor 		= Color.white;
		public Color criticalDamageColor 	= Color.yellow;
		public Color hitHeadDamameColor 	= Color.red;
		public Color parallelDamameColor	= Color.red;
	    public Color parallelDamameIceColor = new Color(0, 141, 202);
	    /// <summary>
	    /// Unlike the public colours above, these protected ones are not serialized by Unity, so
	    /// the inspector cannot change them.
	    /// </summary>
	    protected Color parallelDamageDragonColor = new Color(0, 10, 255);
	    protected Color parallelDamageT2Color = new Color(243f / 255f, 84f / 255f, 3f / 255f);
		
		void Start () 
		{
			if (OwnerPawn == null)
			{
				OwnerPawn = GetComponent<FPawn>();
			}
            if (OwnerPawn == null)
                return;
			
		    // Every early return leaves OwnerPawn.DamageNumberMgr unset and the prefab unloaded,
		    // so no numbers are spawned through this component.
		    if (FHUD.IsLocalPlayerFriend(OwnerPawn.teamNum) == false)
		        return;

		    if(OwnerPawn.ParentPawn && OwnerPawn.ParentPawn.controller is FSimulateController)
		        return;

		    if (OwnerPawn.ParentPawn && OwnerPawn.ParentPawn.controller is FOfflinePlayerAIController)
		        return;

		    if (OwnerPawn.controller is FSimulateController)
		        return;
		    if (OwnerPawn.controller is FOfflinePlayerAIController)
		        return;
		    // In lansquenet PK a pawn is also skipped when its partner pawn is AI-driven.
		    if (FPVPManger.Instance.IsLansquenetPK())
		    {
            var pawn = OwnerPawn as FLansquenetPawn;
            if (pawn != null)
            {
                FPawn partner = pawn.partnerPawn;
                if (partner != null &&
                    (partner.controller is FOfflinePlayerAIController || partner.controller is FSimulateController))
                {
                    return;
                }
            }
		    }		    

			// Registered before loading, so the pawn keeps this reference even if the prefab load
			// fails below.
			OwnerPawn.DamageNumberMgr = this;
			
		    // req.asset is read right after Load returns, so this path expects the load to finish
		    // within the call.
		    FLoadReq req = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("UIDamageNumber"), ELoadResType.UI_InGame, null, null);
            FResourceMgr.Instance.Load(req, false);
		    if (req == null || req.asset == null)
		    {
		        FDebug.LogError("load failed: prefabs/UI/DamageNumber");
                return;
		    }
		    damageNumberPrefab = req.asset as GameObject;
            if (damageNumberPrefab != null)
            {
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    FPoolUtils.PreLoadPrefab(damageNumberPrefab, EPoolType.Default, 10);
                }
                else
                {
                    FPoolUtils.PreLoadPrefab(damageNumberPrefab, EPoolType.Default, PreLoad_DAMAGENUM);
                }
            }
		}
		
		void OnDestroy()
		{
		}
		
		/// <summary>
		/// Finds the child named layerName under the HUD root, or creates it with zero position and
		/// rotation and unit scale, so every manager shares one layer.
		/// </summary>
		private void NeedInitNumberLayer()
		{
			if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null && FPlayerController.Instance.myHUD.obleRoUIRoot != null)
			{
				layerTransform = FPlayerController.Instance.myHUD.obleRoUIRoot.transform.FindChild(layerName);
				
				if(layerTransform == null)
				{
					GameObject layerGameObject = new GameObject(layerName);
					
					layerGameObject.transform.parent = FPlayerController.Instance.myHUD.obleRoUIRoot.transform;
					layerGameObject.transform.localPosition 		= Vector3.zero;
					layerGameObject.transform.localEulerAngles	= Vector3.zero;
					layerGameObject.transform.localScale			= localScale;
					layerTransform = layerGameObject.transform;
				}
				_needInitNumberLayer = false;
			}
		}
		
		/// <summary>
		/// The scale argument is used only by the ice, dragon and T2 parallel types.
		/// </summary>
		public void CreateOneNumberObj(int damageValue, Vector3 damagePosition, DamageNumberType numberType, float scale = 1f)
		{
			if (_needInitNumberLayer)
			{
			   NeedInitNumberLayer();
			}
			
			// If the HUD root was not ready, parent is still null here.
			FDamageNumber uiItem = GetDamageNumberUnit(layerTransform);
			
			if(uiItem == null)
			{
				return;
			}
			
			Transform ts = uiItem.transform;
			ts.localPosition 		= Vector3.zero;
			ts.localEulerAngles	= Vector3.zero;
			ts.localScale			= localScale;
			
			Color theColor = normalDamageColor;
			
			uiItem.transform.localScale = new Vector3(1f, 1f, 1f);
			
			// Scale was reset to 1 above because a pooled object may keep an earlier enlarged
			// scale; e.g. an ice hit with scale 1.5 gets (1.5, 1.5, 1.5), and a later normal hit
			// on the same object returns to 1.
			switch(numberType)
			{
			case DamageNumberType.TEXT_COMMSHOT:
				theColor = normalDamageColor;
				break;
			case DamageNumberType.TEXT_CRITSHOT:
				theColor = criticalDamageColor;
				break;
			case DamageNumberType.TEXT_HEADSHOT:
				theColor = hitHeadDamameColor;
				break;
			case DamageNumberType.TEXT_PARALLEL:
				theColor = parallelDamameColor;
				break;
            case DamageNumberType.TEXT_PARALLEL_ICE:
				theColor = parallelDamameIceColor;
                uiItem.transform.localScale = new Vector3(scale, scale, scale);
				break;
            case DamageNumberType.TEXT_PARALLEL_DRAGON:
                theColor = parallelDamageDragonColor;
                uiItem.transform.localScale = new Vector3(scale, scale, scale);
                break;
            case DamageNumberType.TEXT_PARALLEL_T2:
                theColor = parallelDamageT2Color;
                uiItem.transform.localScale = new Vector3(scale, scale, scale);
                break;
			// Unlisted types keep the normal colour.
			default:
				break;
			}
			
			uiItem.SetDamageNumber(damageValue, damagePosition, numberType, theColor);
		}
		
		/// <summary>
		/// Returns null when the pool gives no object or it lacks FDamageNumber; CreateOneNumberObj
		/// then shows nothing.
		/// </summary>
		protected FDamageNumber GetDamageNumberUnit(Transform parent)
		{
		    var obj = FPoolUtils.Spawn(damageNumberPrefab, parent, EPoolType.Default);
            if (null != obj)
                return obj.GetComponent<FDamageNumber>();
          return null;
		}
}

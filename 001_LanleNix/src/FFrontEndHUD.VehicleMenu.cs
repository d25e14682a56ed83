/*
 * Three vehicle front-end panels. The refine panel and the weapon upgrade panel show each refine
 * attribute's level and gold cost, and send a strength request for the attribute named by the
 * clicked button's GameObject name. The upgrade panel shows the same levels as slider fractions
 * next to the vehicle's stats. Each panel registers itself on FFrontEndHUD.Instance in Awake,
 * hides itself and attaches to the root event dispatcher; it clears that reference and detaches in
 * OnDestroy. Both refine panels keep an attribute-point countdown: RefreshTime resets and resyncs
 * it, and Update advances it each frame.
 */
using protocol;
using UnityEngine;

	/// <summary>
	/// Refine panel for the eight machine-gun and armour attributes, shown on demand through the
	/// HUD reference.
	/// </summary>
	public class FVehicleRefinePanel : MonoBehaviour, IEventListener
	{
		/// <summary>
		/// Root of the refine controls; it is hidden once every one of the eight attributes has
		/// reached MAX_LEVEL.
		/// </summary>
		public GameObject	restRoot;

		public UILabel labelBulletProofLevel;
		public UILabel labelBulletProofCost;

		public UILabel labelArmourStrengthLevel;
		public UILabel labelArmourStrengthCost;

		public UILabel labelMachineGunDamageLevel;
		public UILabel labelMachineGunDamageCost;

		public UILabel labelMachineGunFireRateLevel;
		public UILabel labelMachineGunFireRateCost;

		public UILabel labelMagazineCapacityLevel;
		public UILabel labelMagazineCapacityCost;

		public UILabel labelReloadSpeedLevel;
		public UILabel labelReloadSpeedCost;

		public UILabel labelMachineGunCritRateLevel;
		public UILabel labelMachineGunCritRateCost;

		public UILabel labelMachineAccuracyLevel;
		public UILabel labelMachineAccuracyCost;

		public UILabel labelRestPoint;
		public UILabel labelCountTime;
		/// <summary>
		/// Seconds elapsed in the current attribute-point period. Update advances it per frame, and
		/// CaculateDeltaTime overwrites it from server time.
		/// </summary>
		private float nowDeltaTime = 0.0f;
		/// <summary>
		/// Length of one attribute-point period in seconds. The 300 stays in force until
		/// CaculateDeltaTime copies AttrPointDeadTime under NET_TOGGLE.
		/// </summary>
		private int oneAttrPointSeconds = 300;

		private void OnBtnCloseClick(UnityEngine.GameObject btn)
		{
			// Bound in Awake to a click on the panel's own root object, so clicking the panel
			// background hides it.
			gameObject.SetActive (false);
		}
		
		void Awake()
		{
			// The HUD reference lets FVehicleUpgradePanel.OnClickOpenRefineMenu show this panel.
			// Events are attached here, not in OnEnable, so attribute-point changes still reach
			// the panel while it is hidden.
			FFrontEndHUD.Instance.vehicleRefinePanel = this;
			gameObject.SetActive (false);
			UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
			AttachEvent ();
		}
		
		void OnDestroy()
		{
			DetachEvent ();
			UIEventListener.Get(gameObject).onClick = null;
			// At teardown the HUD may already be gone, so the reference is cleared only if it
			// still exists.
			if(FFrontEndHUD.Instance != null)
			{
				FFrontEndHUD.Instance.vehicleRefinePanel = null;
			}
		}

		private void OnEnable()
		{
            // Both views are rebuilt on every show because refine events are ignored while the
            // panel is hidden.
            RefreshAttribute();
			RefreshTime();
		}

		private void Update()
		{
			// The countdown runs only while RefreshTime has enabled the label. When the elapsed
			// time reaches the period, RefreshTime resyncs it. The display shows the remaining
			// whole seconds: a period of 300 and 75.6 elapsed gives 300 - 75 = 225, shown as
			// "(03:45)". The label goes blank once the elapsed time reaches or passes the period.
			if (null == labelCountTime)
				return;

			if (labelCountTime.enabled)
			{
				nowDeltaTime += Time.deltaTime;
				if(nowDeltaTime >= oneAttrPointSeconds)
				{
					RefreshTime();
				}

				if (oneAttrPointSeconds > (int)nowDeltaTime)
					labelCountTime.text = GetTimeStrBySeconds(oneAttrPointSeconds - ((int)nowDeltaTime));
				else
					labelCountTime.text = string.Empty;
			}
		}
		/// <summary>
		/// Splits the seconds into minutes and seconds and zero-pads seconds below 10; for example,
		/// 65 gives 5 and 1, shown as "(01:05)". Minutes always get a literal leading 0, whatever
		/// their size.
		/// </summary>
		public string GetTimeStrBySeconds(int seconds)
		{
			int secondsPrint = seconds % 60;
			int minutesPrint = (seconds - secondsPrint) / 60;
			if( secondsPrint>= 10)
			{
				return string.Format("(0{0}:{1})",minutesPrint,secondsPrint);
			}
			else
			{
				return string.Format("(0{0}:0{1})",minutesPrint,secondsPrint);
			}
		}
		
		/// <summary>
		/// Writes the current attribute-point count, then enables the countdown only while
		/// IsShowReStoreAttr holds. If labelRestPoint is missing, none of the timer state is
		/// touched.
		/// </summary>
		public void RefreshTime()
		{
			if (labelRestPoint == null)
				return;

			labelRestPoint.text = FGlobalPlayerData.Instance.AttrPoint.ToString();

			if (labelCountTime == null)
				return;
			
			if (FGlobalPlayerData.Instance.IsShowReStoreAttr())
			{
				// Restarting from zero keeps the local count right when NET_TOGGLE is off; with it
				// on, CaculateDeltaTime replaces the value right after.
				nowDeltaTime =0;
				labelCountTime.enabled = true;
			}
			else
			{
				labelCountTime.enabled = false;
			}

			CaculateDeltaTime ();
		}
		
		/// <summary>
		/// Under NET_TOGGLE, sets elapsed to the current time in whole seconds minus
		/// AttrPointStartTime, and the period to AttrPointDeadTime. For example, now 1000 and start
		/// 940 give 60 elapsed; with a period of 300 the label then shows 240, that is "(04:00)".
		/// Without the toggle, the local values are kept.
		/// </summary>
		public  void CaculateDeltaTime()
		{
			if (LoginControl.NET_TOGGLE)
			{
				int now = (int)(ApplicationEX.GetCurrnSystemMillisecond()/1000);
				nowDeltaTime = now - FGlobalPlayerData.Instance.AttrPointStartTime;
				oneAttrPointSeconds = FGlobalPlayerData.Instance.AttrPointDeadTime;
			}
		}

		private void RefreshAttribute()
		{
			// Without vehicle data, every label keeps its previous text.
			FTempVehicleData vd = FVehicleManager.Instance.GetVehicleData();
			if (null == vd)
				return;

			//--是否所有的属性都强化完
			bool isFullLevel = true;
			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_BULLETPROOF] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ARMORSTRENGTH] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGDAMAGE] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGSHOOTSPEED] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_CLIPSIZE] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_RELOADSPEED] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGCRITRATE] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MACHINEACCURACY] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			// Unity's object bool test skips any label or root left unassigned in the prefab; the
			// same pattern guards every field below.
			if (restRoot)
			    restRoot.SetActive(!isFullLevel);


			if (labelRestPoint)
				labelRestPoint.text = FGlobalPlayerData.Instance.AttrPoint.ToString();

			if (labelBulletProofLevel)
				labelBulletProofLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_BULLETPROOF];
			// The cost shown is GetGoldCost evaluated at the attribute's current refine level.
			if (labelBulletProofCost)
				labelBulletProofCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_BULLETPROOF]).ToString();

			if (labelArmourStrengthLevel)
				labelArmourStrengthLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ARMORSTRENGTH];
			if (labelArmourStrengthCost)
				labelArmourStrengthCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ARMORSTRENGTH]).ToString();

			if (labelMachineGunDamageLevel)
				labelMachineGunDamageLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGDAMAGE];
			if (labelMachineGunDamageCost)
				labelMachineGunDamageCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGDAMAGE]).ToString();

			if (labelMachineGunFireRateLevel)
				labelMachineGunFireRateLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGSHOOTSPEED];
			if (labelMachineGunFireRateCost)
				labelMachineGunFireRateCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGSHOOTSPEED]).ToString();

			if (labelMagazineCapacityLevel)
				labelMagazineCapacityLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_CLIPSIZE];
			if (labelMagazineCapacityCost)
				labelMagazineCapacityCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_CLIPSIZE]).ToString();

			if (labelReloadSpeedLevel)
				labelReloadSpeedLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_RELOADSPEED];
			if (labelReloadSpeedCost)
				labelReloadSpeedCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_RELOADSPEED]).ToString();

			if (labelMachineGunCritRateLevel)
				labelMachineGunCritRateLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGCRITRATE];
			if (labelMachineGunCritRateCost)
				labelMachineGunCritRateCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGCRITRATE]).ToString();

			//-- 机枪精确度
			if (labelMachineAccuracyLevel)
				labelMachineAccuracyLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MACHINEACCURACY];
			if (labelMachineAccuracyCost)
				labelMachineAccuracyCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MACHINEACCURACY]).ToString();
		}

		public void AttachEvent()
		{
			// Refine success redraws the levels and costs, while an attribute-point change only
			// resyncs the countdown.
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
			//属性点变化
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGM_ATTR_POINT_CHANGE);
		}
		
		public void DetachEvent()
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
			//属性点变化
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGM_ATTR_POINT_CHANGE);
		}
		
		public bool OnFireEvent(uint key, object param1, object param2)
		{
			switch(key)
			{
				// Refine results are applied only while the panel is visible; a hidden panel
				// catches up in OnEnable.
				case FEventDefine.EFE_VEHICLE_REFINE_SUCCESS:
					if (gameObject != null && gameObject.activeSelf)
					{
						RefreshAttribute();
					}
					break;
				case FEventDefine.EGM_ATTR_POINT_CHANGE:
					// Runs whether or not the panel is visible, so the counter is current when the
					// panel is shown.
					RefreshTime();
					break;
				default:
					break;
			}
			
			// Returns false for every key, whether handled or not.
			return false;
		}
		
		public int GetListenerPriority(uint eventKey)
		{
			return 0;
		}

		/// <summary>
		/// Maps the clicked button's GameObject name to a refine attribute, so a button renamed in
		/// the prefab no longer matches its case. An unknown name is logged.
		/// </summary>
		private void OnClickRefine(GameObject go)
		{
			VehicleTypeMacros refineType = VehicleTypeMacros.VEHTYPE_BULLETPROOF;
			switch (go.name)
			{
				case "btnBulletProof":
					refineType = VehicleTypeMacros.VEHTYPE_BULLETPROOF;//防弹
					break;
				case "btnArmourStrength":
					refineType = VehicleTypeMacros.VEHTYPE_ARMORSTRENGTH;//装甲
					break;
				case "btnMachineGunDamage":
					refineType = VehicleTypeMacros.VEHTYPE_MGDAMAGE;//机枪伤害
					break;
				case "btnMachineGunFireRate":
					refineType = VehicleTypeMacros.VEHTYPE_MGSHOOTSPEED;//机枪射速
					break;
				case "btnMagazineCapacity":
					refineType = VehicleTypeMacros.VEHTYPE_CLIPSIZE;//弹夹容量
					break;
				case "btnReloadSpeed":
					refineType = VehicleTypeMacros.VEHTYPE_RELOADSPEED;//换弹速度
					break;
				case "btnMachineGunCritRate":
					refineType = VehicleTypeMacros.VEHTYPE_MGCRITRATE;//机枪暴击率
					break;
				case "btnMachineAccuracy":
					refineType = VehicleTypeMacros.VEHTYPE_MACHINEACCURACY;//机枪精准
					break;
				default:
					FDebug.LogError("FVehicleRefinePanel invalid refineButtonName" + "=" + go.name);
					break;
			}
			// Only the request is sent here; the labels change when EFE_VEHICLE_REFINE_SUCCESS
			// arrives.
			FVehicleManager.Instance.ReqStrength(FVehicleManager.Instance.vehicleGID,refineType);

		}
		/// <summary>
		/// Hides the panel the same way as the background click, without leaving the front-end
		/// state.
		/// </summary>
		public void OnClickBackToLastMenu() 
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Vehicle overview panel: name, level, power, description, one slider and value per refine
	/// attribute, and hot-point markers for refine and upgrade.
	/// </summary>
	public class FVehicleUpgradePanel : MonoBehaviour, IEventListener
	{
		public UILabel labelName;
		public UILabel labelLevel;
		public UILabel labelPower;
		public UILabel labelDesc;

		[Tooltip("防弹装置百分比")]
		public UISlider sliderBulletProof;
		[Tooltip("防弹装置值")]
		public UILabel labelBulletProof;

		[Tooltip("装甲材质百分比")]
		public UISlider sliderArmourStrength;
		[Tooltip("装甲材质值")]
		public UILabel labelArmourStrength;

		[Tooltip("机枪伤害百分比")]
		public UISlider sliderMachineGunDamage;
		[Tooltip("机枪伤害值")]
		public UILabel labelMachineGunDamage;

		[Tooltip("机枪射速百分比")]
		public UISlider sliderMachineGunFireRate;
		[Tooltip("机枪射速值")]
		public UILabel labelMachineGunFireRate;

		[Tooltip("弹夹容量百分比")]
		public UISlider sliderMagazineCapacity;
		[Tooltip("弹夹容量值")]
		public UILabel labelMagazineCapacity;

		[Tooltip("换弹速度百分比")]
		public UISlider sliderReloadSpeed;
		[Tooltip("换弹速度值")]
		public UILabel labelReloadSpeed;

		[Tooltip("机枪暴击率百分比")]
		public UISlider sliderMachineGunCritRate;
		[Tooltip("机枪暴击率值")]
		public UILabel labelMachineGunCritRate;

		[Tooltip("机枪精准百分比")]
		public UISlider sliderMachineAccuracy;
		[Tooltip("机枪精准值")]
		public UILabel labelMachineAccuracy;

		/// <summary>
		/// Markers shown only when FVehicleManager reports that the main weapon can be upgraded.
		/// </summary>
		[Tooltip("强化红点")]
		public UISprite RefineHotPoint;
		/// <summary>
		/// Marker shown only when FVehicleManager reports that the vehicle can be upgraded.
		/// </summary>
		[Tooltip("升级红点")]
		public UISprite UpgradeHotPoint;
		
		void Awake()
		{
			// Registers on the HUD and starts hidden. It stays attached while hidden, but refine
			// events only redraw it when it is active.
			FFrontEndHUD.Instance.vehicleUpgradePanel = this;
			gameObject.SetActive(false);
			AttachEvent ();
		}
		
		void OnDestroy()
		{
			DetachEvent ();
			if(FFrontEndHUD.Instance != null)
			{
				FFrontEndHUD.Instance.vehicleUpgradePanel = null;
			}
		}
		
		
		private void OnEnable()
		{
			// Points the shared top-left bar's back action at this panel and sets its title on
			// every show.
			if (FFrontEndHUD.Instance.leftTopPanel != null)
			{
				FFrontEndHUD.Instance.leftTopPanel.SetData(OnClickBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(179));
			}

			RefreshAttribute ();
		}
		
		private void RefreshAttribute()
		{

			    // Both markers are hidden first, so they stay off when vehicle data is missing and
			    // reappear only if their checks pass below.
			    if (RefineHotPoint) RefineHotPoint.gameObject.SetActive(false);
			    if (UpgradeHotPoint) UpgradeHotPoint.gameObject.SetActive(false);
				FTempVehicleData vd = FVehicleManager.Instance.GetVehicleData();
				if (null == vd)
					return;

			if (labelName)
				labelName.text = vd.Name;
			if (labelLevel)
				labelLevel.text = "Lv" + vd.Level;
            if (labelPower)
                labelPower.text = FTableMgr.Instance.GetPopMsgStr(172) + " " + vd.GetPower(vd.Level);
			if (labelDesc)
				labelDesc.text = vd.Desc;

			if (sliderBulletProof)
                sliderBulletProof.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_BULLETPROOF] / FGlobalMiscData.MAX_LEVEL;
			if (labelBulletProof)
				labelBulletProof.text = vd.BulletProof.ToString();

			if (sliderArmourStrength)
                sliderArmourStrength.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ARMORSTRENGTH] / FGlobalMiscData.MAX_LEVEL;
			if (labelArmourStrength)
				labelArmourStrength.text = vd.ArmourStrength.ToString();

			if (sliderMachineGunDamage)
                sliderMachineGunDamage.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGDAMAGE] / FGlobalMiscData.MAX_LEVEL;
			if (labelMachineGunDamage)
				labelMachineGunDamage.text = vd.MachineGunDamage.ToString();

			if (sliderMachineGunFireRate)
                sliderMachineGunFireRate.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGSHOOTSPEED] / FGlobalMiscData.MAX_LEVEL;
			if (labelMachineGunFireRate)
				labelMachineGunFireRate.text = vd.MachineGunFireRate.ToString();

			if (sliderMagazineCapacity)
                sliderMagazineCapacity.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_CLIPSIZE] / FGlobalMiscData.MAX_LEVEL;
			if (labelMagazineCapacity)
				labelMagazineCapacity.text = vd.MagazineCapacity.ToString();

			if (sliderReloadSpeed)
                sliderReloadSpeed.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_RELOADSPEED] / FGlobalMiscData.MAX_LEVEL;
			if (labelReloadSpeed)
				labelReloadSpeed.text = vd.ReloadSpeed.ToString();

			if (sliderMachineGunCritRate)
                sliderMachineGunCritRate.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MGCRITRATE] / FGlobalMiscData.MAX_LEVEL;
			if (labelMachineGunCritRate)
				labelMachineGunCritRate.text = (vd.MachineGunCritRate*0.05f).ToString("F2")+"%";

            if (sliderMachineAccuracy)
                sliderMachineAccuracy.value = (float)vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_MACHINEACCURACY] / FGlobalMiscData.MAX_LEVEL;
            if (labelMachineAccuracy)
                labelMachineAccuracy.text = vd.MachineAccuracy.ToString();



			if (RefineHotPoint!= null && FVehicleManager.Instance.CanUpgradeMainWeapon())
			{
				RefineHotPoint.gameObject.SetActive(true);
			}

			if (UpgradeHotPoint!= null && FVehicleManager.Instance.CanUpgradeVehicle())
			{
				UpgradeHotPoint.gameObject.SetActive(true);
			}

		}
		
		public void AttachEvent()
		{
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
		}
		
		public void DetachEvent()
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
		}
		
		public bool OnFireEvent(uint key, object param1, object param2)
		{
			// Only refine success is subscribed, and it redraws only while the panel is active.
			if (key == FEventDefine.EFE_VEHICLE_REFINE_SUCCESS)
			{
                if (gameObject != null && gameObject.activeSelf)
				{
					RefreshAttribute();
				}
			}
			return false;
		}
		
		public int GetListenerPriority(uint eventKey)
		{
			return 0;
		}

		/// <summary>
		/// Depends on the refine panel having registered itself in its own Awake; until then the
		/// HUD reference is empty.
		/// </summary>
		public void OnClickOpenRefineMenu()
		{
			FFrontEndHUD.Instance.vehicleRefinePanel.gameObject.SetActive(true);
			
		}
		
		/// <summary>
		/// At MAX_LEVEL, shows a two-second tip and stays in the current state instead of opening
		/// the level-up state.
		/// </summary>
		public void OpenUpgradeQualityMenu()
		{
			
				FTempVehicleData vd = FVehicleManager.Instance.GetVehicleData();
				if (null == vd)
					return;
			
				if (vd.Level == FGlobalMiscData.MAX_LEVEL) 
				{
					FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(175), 2f, 0.0f, 0.0f);
					return;
				}
			
				FFEStateManager.Instance.ReplaceState(typeof(FFEVehicleLevelUpState));

		}

		public void OnClickBackToLastMenu()
		{
			// Leaves the current front-end state instead of just hiding the panel.
			FFEStateManager.Instance.ExitState();
		}
	}
	
	/// <summary>
	/// Refine panel for the four rocket attributes, with the same attribute-point countdown as the
	/// machine-gun refine panel.
	/// </summary>
	public class FVehicleWeaponUpgradePanel : MonoBehaviour, IEventListener
	{
		/// <summary>
		/// Hidden once all four rocket attributes have reached MAX_LEVEL.
		/// </summary>
		public GameObject	restRoot;
		public UILabel labelRestPoint;
		public UILabel labelCountTime;
		public UILabel labelDamageLevel;
		public UILabel labelDamageCost;
		public UILabel labelRangeLevel;
		public UILabel labelRangeCost;
		public UILabel labelRuningFireLevel;
		public UILabel labelRuningFireCost;
		public UILabel labelOvertimeLevel;
		public UILabel labelOvertimeCost;
		private float nowDeltaTime = 0.0f;
		private int oneAttrPointSeconds = 300;
		/// <summary>
		/// Unlike the other refine panel, a background click here exits the whole front-end state.
		/// </summary>
		private void OnBtnCloseClick(UnityEngine.GameObject btn)
		{
			FFEStateManager.Instance.ExitState();
		}
		void Awake()
		{
			FFrontEndHUD.Instance.vehicleWeaponUpgradePanel = this;
			gameObject.SetActive (false);
			UIEventListener.Get(gameObject).onClick = OnBtnCloseClick;
			AttachEvent ();
		}
		
		void OnDestroy()
		{
			DetachEvent ();
			if(FFrontEndHUD.Instance != null)
			{
				FFrontEndHUD.Instance.vehicleWeaponUpgradePanel = null;
			}
		}
		private void OnEnable()
		{
			if (FFrontEndHUD.Instance.leftTopPanel != null)
			{
				// This top-bar setup passes two table strings, while the upgrade panel passes one.
				FFrontEndHUD.Instance.leftTopPanel.SetData(OnBackToLastMenu, FTableMgr.Instance.GetPopMsgStr(180), FTableMgr.Instance.GetPopMsgStr(181));
			}
			
			RefreshAttribute ();
			RefreshTime ();
		}

		/// <summary>
		/// The remaining time is written on every frame the label is enabled, using the same period
		/// and elapsed values as RefreshTime.
		/// </summary>
		private void Update()
		{
			if (null == labelCountTime)
				return;
			
			if (labelCountTime.enabled)
			{
				nowDeltaTime += Time.deltaTime;
				// Reaching the period resyncs the count through RefreshTime, which restarts it
				// from zero or takes server values under NET_TOGGLE.
				if(nowDeltaTime >= oneAttrPointSeconds)
				{
					RefreshTime();
				}
				
				labelCountTime.text = GetTimeStrBySeconds(oneAttrPointSeconds - ((int)nowDeltaTime));
			}
		}
		public void AttachEvent()
		{
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
			
			//属性点变化
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.EGM_ATTR_POINT_CHANGE);
		}
		
		public void DetachEvent()
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EFE_VEHICLE_REFINE_SUCCESS);
			
			//属性点变化
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.EGM_ATTR_POINT_CHANGE);
		}
		
		public bool OnFireEvent(uint key, object param1, object param2)
		{
			if (key == FEventDefine.EFE_VEHICLE_REFINE_SUCCESS)
			{
				if (gameObject != null && gameObject.activeSelf)
				{
					RefreshAttribute();
				}
			}
			
			// An attribute-point change resyncs the countdown even while hidden; refine success
			// redraws only a visible panel.
			if (key == FEventDefine.EGM_ATTR_POINT_CHANGE)
			{
				RefreshTime();
			}
			
			return false;
		}
		
		public int GetListenerPriority(uint eventKey)
		{
			return 0;
		}
		public string GetTimeStrBySeconds(int seconds)
		{
			int secondsPrint = seconds % 60;
			int minutesPrint = (seconds - secondsPrint) / 60;
			if( secondsPrint>= 10)
			{
				return string.Format("(0{0}:{1})",minutesPrint,secondsPrint);
			}
			else
			{
				return string.Format("(0{0}:0{1})",minutesPrint,secondsPrint);
			}
		}
		/// <summary>
		/// Shares the rules of the machine-gun refine panel: it writes the point count and enables
		/// the countdown only when IsShowReStoreAttr holds.
		/// </summary>
		public void RefreshTime()
		{
			if (labelRestPoint == null)
				return;
			
			labelRestPoint.text = FGlobalPlayerData.Instance.AttrPoint.ToString();
			
			if (labelCountTime == null)
				return;
			
			if (FGlobalPlayerData.Instance.IsShowReStoreAttr())
			{
				nowDeltaTime =0;
				labelCountTime.enabled = true;
			}
			else
			{
				labelCountTime.enabled = false;
			}
			
			CaculateDeltaTime ();
		}
		
		/// <summary>
		/// Server-time resync: elapsed = current seconds - AttrPointStartTime, and period =
		/// AttrPointDeadTime, applied only under NET_TOGGLE.
		/// </summary>
		public  void CaculateDeltaTime()
		{
			if (LoginControl.NET_TOGGLE)
			{
				int now = (int)(ApplicationEX.GetCurrnSystemMillisecond()/1000);
				nowDeltaTime = now - FGlobalPlayerData.Instance.AttrPointStartTime;
				oneAttrPointSeconds = FGlobalPlayerData.Instance.AttrPointDeadTime;
			}
		}
		/// <summary>
		/// Reads the four rocket refine levels; restRoot is shown while any of them is below
		/// MAX_LEVEL.
		/// </summary>
		private void RefreshAttribute()
		{
			
			FTempVehicleData vd = FVehicleManager.Instance.GetVehicleData();
			if (null == vd)
				return;
			//-- 属性点
			if (labelRestPoint)
				labelRestPoint.text = FGlobalPlayerData.Instance.AttrPoint.ToString();

			//-- 火箭伤害    
			bool isFullLevel = true;
			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ROCKETDAMAGE] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			//-- 火箭射程
			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ROCKETRANGE] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			//-- 奔跑开火
			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_UNSTOPFIRE] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			//-- 过热时间
			if (vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_OVERHEATTIME] < FGlobalMiscData.MAX_LEVEL)
				isFullLevel = false;

			if (restRoot)
				restRoot.SetActive(!isFullLevel);

			//-- 火箭伤害    
			if (labelDamageLevel)
				labelDamageLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ROCKETDAMAGE];
			if (labelDamageCost)
				labelDamageCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ROCKETDAMAGE]).ToString();

			//-- 火箭射程
			if (labelRangeLevel)
				labelRangeLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ROCKETRANGE];
			if (labelRangeCost)
				labelRangeCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_ROCKETRANGE]).ToString();

			//-- 奔跑开火
			if (labelRuningFireLevel)
				labelRuningFireLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_UNSTOPFIRE];
			if (labelRuningFireCost)
				labelRuningFireCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_UNSTOPFIRE]).ToString();

			//-- 过热时间
			if (labelOvertimeLevel)
				labelOvertimeLevel.text = "Lv" + vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_OVERHEATTIME];
			if (labelOvertimeCost)
				labelOvertimeCost.text = vd.GetGoldCost(vd.RefineLevels[(int)VehicleTypeMacros.VEHTYPE_OVERHEATTIME]).ToString();

		}
		
		/// <summary>
		/// Without vehicle data no request is sent. The button name picks the rocket attribute, and
		/// a renamed button no longer matches.
		/// </summary>
		private void OnClickRefine(GameObject go)
		{
			FTempVehicleData vd = FVehicleManager.Instance.GetVehicleData();
			if (null == vd)
				return;
			
			VehicleTypeMacros refineType = VehicleTypeMacros.VEHTYPE_ROCKETDAMAGE;
			switch (go.name)
			{
			case "btnRocketDamage":
				refineType = VehicleTypeMacros.VEHTYPE_ROCKETDAMAGE;//强化火箭伤害
				break;
			case "btnRocketRange":
				refineType = VehicleTypeMacros.VEHTYPE_ROCKETRANGE;//强化火箭射程
				break;
			case "btnRuningFire":
				refineType = VehicleTypeMacros.VEHTYPE_UNSTOPFIRE;//强化奔跑开火
				break;
			case "btnOverHeatTime":
				refineType = VehicleTypeMacros.VEHTYPE_OVERHEATTIME;//过热时间
				break;
			default:
				FDebug.LogError("FVehicleWeaponUpgradePanel invalid refineButtonName" + "=" + go.name);
				break;
			}

				// An attribute index outside this vehicle's RefineLevels array sends no request.
				if(((int)refineType) >= vd.RefineLevels.Length)
				{
					return;
				}
			
			FVehicleManager.Instance.ReqStrength(FVehicleManager.Instance.vehicleGID,refineType);
		}
		
		public void OnBackToLastMenu()
		{
			FFEStateManager.Instance.ExitState();
		}
	}

/*
 * Runs location-based social search for the current role. A location fix comes either from Unity's
 * location service or from the MSDK callback, and it is stored as integer millionths of a degree.
 * The fix is then sent to the server as a report, a nearby-people search or a shake search. Server
 * replies, routed through FNetMsgManager handlers, fill the near and shake role dictionaries and
 * raise dispatcher events for the UI. Update drives a refresh cooldown and two 15-second reply
 * timeouts that clear pending searches when no response arrives. RefreshRoleEnterData must run for
 * each role before searches, because it resets every flag and counter and sets roleGID, without
 * which SendToServer sends nothing.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using protocol;
using System.Timers;

/// <summary>
/// Singleton MonoBehaviour: Awake publishes the instance and registers its handlers, and OnDestroy
/// undoes both, so only one live instance should exist at a time.
/// </summary>
public class FLbsManager : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Chooses which coroutine GetStartGPS runs; RefreshRoleEnterData sets it from
    /// isDisableUnityApiAndroid.
    /// </summary>
    public enum LocationAPIType
    {
        UNITY,
        MSDK,
    };

    public enum SexType
    {
        MALE = 1,
        FEMALE = 2,    
    };

    /// <summary>
    /// The location time out event key.
    /// </summary>
    private const uint LBS_LOCATION_TIMEOUT = 2719u;

    /// <summary>
    /// Nearby-search results keyed by ullRoleId; a repeated id overwrites the earlier entry, and
    /// each successful near response clears and refills the dictionary.
    /// </summary>
    [HideInInspector]
    public Dictionary<ulong, CSLbsRole> lbsNearRoleDic = new Dictionary<ulong, CSLbsRole>();

    /// <summary>
    /// Shake results keyed by ullRoleId; LBSReq clears it when a shake search is sent, and both the
    /// search response and the shake notify add to it.
    /// </summary>
    [HideInInspector]
    public Dictionary<ulong, CSLbsRole> lbsShakeRoleDic = new Dictionary<ulong, CSLbsRole>();

    /// <summary>
    /// Countdown of 0.1-second polls; both location coroutines reset it to 200 before waiting, so
    /// the initial 10 is overwritten before any wait uses it.
    /// </summary>
    [HideInInspector]
    public int maxWait = 10;

    [HideInInspector]
    public bool isDisabledNearPerson = false;

    [HideInInspector]
    public bool isDisabledShake = false;

    /// <summary>
    /// Not consulted by RefreshRoleEnterData, which picks the API from the Android flag alone.
    /// </summary>
    public bool isDisableUnityApiIphone = false;

    /// <summary>
    /// When true, RefreshRoleEnterData selects the MSDK location path instead of Unity's
    /// Input.location.
    /// </summary>
    public bool isDisableUnityApiAndroid = false;

    private LocationAPIType apiType;

    /// <summary>
    /// The refresh near time.
    /// </summary>
    private float refreshNearTime = 10.0f;

    /// <summary>
    /// Set by Awake and cleared by OnDestroy, so Instance is null before the component wakes and
    /// after it is destroyed.
    /// </summary>
    private static FLbsManager mInstance;

    /// <summary>
    /// The is disabled share posi.
    /// </summary>
    private bool _isDisabledSharePosi = false;

    private bool _isDisabledAllowedChat = false;

    [HideInInspector]
    public bool isGetNearRole = false;
    
    [HideInInspector]
    public bool isGetShakeRole = false;

    [HideInInspector]
    public float restRefreshNearTime = 0.0f;

    [HideInInspector]
    public bool isRefreshNearCD = false;

    [HideInInspector]
    public int totalShakeTimes = 0;

    [HideInInspector]
    public int usedShakeTimes = 0;

    [HideInInspector]
    public bool isSearchingNearPerson = false;

    [HideInInspector]
    public bool isSearchingShakePerson = false;

    /// <summary>
    /// Last result handed to MSDKGPSCallback; StartGPSMSDK accepts it only when it is non-null and
    /// its flag is 0.
    /// </summary>
    private LocationRetInfo MSDKLocationInfo;

    /// <summary>
    /// Set by MSDKGPSCallback and cleared before each MSDK request; the MSDK coroutine polls it to
    /// detect that the callback arrived.
    /// </summary>
    private bool isMSDKNotify = false;

    /// <summary>
    /// Zero means no role has entered; SendToServer sends nothing while it is 0.
    /// </summary>
    private ulong roleGID = 0;

    /// <summary>
    /// The gid key.
    /// </summary>
    private string gidKey = string.Empty;

    /// <summary>
    /// The latitude.
    /// </summary>
    private int latitude;

    /// <summary>
    /// The longitude.
    /// </summary>
    private int longitude;

    /// <summary>
    /// The is location finished.
    /// </summary>
    private bool isLocationFinished = false;

    /// <summary>
    /// The is getting location.
    /// </summary>
    private bool isGettingLocation = false;

    /// <summary>
    /// The GPS coroutine.
    /// </summary>
    private Coroutine gpsCoroutine;

    /// <summary>
    /// The is check near person over time.
    /// </summary>
    private bool isCheckNearPersonOverTime = false;

    /// <summary>
    /// The inter near over time.
    /// </summary>
    private float interNearOverTime = 0.0f;

    /// <summary>
    /// The near over time.
    /// </summary>
    private float nearOverTime = 15.0f;

    /// <summary>
    /// The is check shake over time.
    /// </summary>
    private bool isCheckShakeOverTime = false;

    /// <summary>
    /// The inter shake over time.
    /// </summary>
    private float interShakeOverTime = 0.0f;

    /// <summary>
    /// The shake over time.
    /// </summary>
    private float shakeOverTime = 15.0f;

    /// <summary>
    /// Remembers the open flag of the last switch request so HandleLBSRsp can set
    /// _isDisabledSharePosi to its inverse when the switch succeeds.
    /// </summary>
    private bool isOpenPosi = false;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static FLbsManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="FLbsManager"/> is disabled share posi.
    /// </summary>
    /// <value><c>true</c> if is disabled share posi; otherwise, <c>false</c>.</value>
    [HideInInspector]
    public bool isDisabledSharePosi
    {
        get
        {
            return this._isDisabledSharePosi;
        }
        set
        {
            this._isDisabledSharePosi = value;
        }
    }

    /// <summary>
    /// Sets the isDisabledSharePosi.
    /// </summary>
    /// <param name="value">If set to <c>true</c> value.</param>
    public void SetIsDisabledSharePosi(bool value, bool isSearchNear = false)
    {
        // Setting the same value is a no-op, so no events fire and no search restarts.
        if (this._isDisabledSharePosi == value)
        {
            return;
        }

        this._isDisabledSharePosi = value;

        // Turning sharing off cancels any running fix and forgets the old results, then fires
        // LBS_SEARCH_NEAR_RSP so listeners redraw with an empty near list.
        if (this._isDisabledSharePosi == true)
        {
            this.StopGps();
            this.isLocationFinished = false;
            this.isGettingLocation = false;
            this.isGetNearRole = false;
            this.isGetShakeRole = false;
            this.lbsNearRoleDic.Clear();
            this.lbsShakeRoleDic.Clear();
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SEARCH_NEAR_RSP, null, null);
        }

        // A near search restarts only when sharing is turned back on, nearby people are not
        // function-locked and the caller asked for it; StartRefreshNearFriend can still refuse
        // during its cooldown.
        if (this._isDisabledSharePosi == false && false == this.isDisabledNearPerson && isSearchNear == true)
        {
            this.StartRefreshNearFriend();
        }

        // Fires on every real change, whether sharing was disabled or enabled; no server request
        // is made here, unlike LBSReq with CS_LBSSWITCH.
        FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.LBS_SWITCH_RSP, null, null);
    }

    [HideInInspector]
    public bool isDisabledAllowedChat
    {
        get
        {
            return this._isDisabledAllowedChat;
        }
        set
        {
            this._isDisabledAllowedChat = value;
        }
    }

    /// <summary>
    /// Updates the chat flag only on a real change and then fires UPDATE_LBS_FUNCTION_LOCK; the
    /// isDisabledAllowedChat property setter changes it without raising that event.
    /// </summary>
    public void SetIsDisabledAllowedChat(bool value)
    {
        if (this._isDisabledAllowedChat == value)
        {
            return;
        }

        this._isDisabledAllowedChat = value;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.UPDATE_LBS_FUNCTION_LOCK, null, null); 
    }

    /// <summary>
    /// Gets the latitude.
    /// </summary>
    /// <value>The latitude.</value>
    [HideInInspector]
    public int Latitude
    {
        get
        {
            return this.latitude;
        }
    }

    /// <summary>
    /// Gets the longitude.
    /// </summary>
    /// <value>The longitude.</value>
    [HideInInspector]
    public int Longitude
    {
        get
        {
            return this.longitude;
        }
    }

    [HideInInspector]
    public bool IsLocationFinished
    {
        get 
        {
            return isLocationFinished;
        }
    }

    [HideInInspector]
    public bool IsGettingLocation
    {
        get
        {
            return isGettingLocation;
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        // Publishes the singleton before registering handlers, so code reached from those handlers
        // can already use Instance.
        mInstance = this;

        this.AttachNetEvent();

        this.AttachEvent();
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
    }
    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Counts the near-refresh cooldown down with Time.deltaTime, which is scaled time, so a
        // time scale of 0 freezes it. For example, with refreshNearTime 10 StartRefreshNearFriend
        // is refused for about 10 seconds after a successful call.
        if (isRefreshNearCD)
        {
            restRefreshNearTime -= Time.deltaTime;
            if (restRefreshNearTime <= 0)
            {
                restRefreshNearTime = 0;
                isRefreshNearCD = false;
            }
        }

        // Near-search timeout: if no near response stops this timer within nearOverTime (15 s),
        // DoNearOverTime clears the search state. The flag is cleared before the call so it fires
        // once per search.
        if (isCheckNearPersonOverTime)
        {
            interNearOverTime += Time.deltaTime;
            if (interNearOverTime >= nearOverTime)
            {
                isCheckNearPersonOverTime = false;
                interNearOverTime = 0.0f;
                this.DoNearOverTime();
            }
        }

        // Shake-search timeout, which works the same way as the near one but calls DoShakeOverTime
        // after shakeOverTime (15 s).
        if (isCheckShakeOverTime)
        {
            interShakeOverTime += Time.deltaTime;
            if (interShakeOverTime >= shakeOverTime)
            {
                isCheckShakeOverTime = false;
                interShakeOverTime = 0.0f;
                this.DoShakeOverTime();
            }
        }
    }

    /// <summary>
    /// Refreshs the role enter data.
    /// </summary>
    public void RefreshRoleEnterData(ulong roleGID)
    {
        // Resets every location, search, cooldown, timeout and shake-count field to its starting
        // value so nothing from a previous role carries over. It also restores refreshNearTime to
        // 10.
        this.latitude = 0;

        this.longitude = 0;

        this.gidKey = string.Empty;

        this.lbsNearRoleDic.Clear();

        this.lbsShakeRoleDic.Clear();

        this.isRefreshNearCD = false;

        this.restRefreshNearTime = 0.0f;

        this.refreshNearTime = 10.0f;

        this.isGettingLocation = false;

        this.isLocationFinished = false;

        this.totalShakeTimes = 0;

        this.usedShakeTimes = 0;

        isSearchingNearPerson = false;

        isSearchingShakePerson = false;

        isGetNearRole = false;

        isGetShakeRole = false;

        isMSDKNotify = false;

        isCheckNearPersonOverTime = false;

        interNearOverTime = 0.0f;

        isCheckShakeOverTime = false;

        interShakeOverTime = 0.0f;

        // The API type is fixed here per role entry, so changing isDisableUnityApiAndroid later
        // has no effect until the next call.
        if (isDisableUnityApiAndroid)
        {
            apiType = LocationAPIType.MSDK;
        }
        else
        {
            apiType = LocationAPIType.UNITY;
        }

        FFileLogger.Log("[FlbsManager]:ApiType:" + apiType.ToString());

        // roleGID is stored last; once it is nonzero, SendToServer is allowed to send requests.
        this.roleGID = roleGID;

        this.InitGidKey(roleGID);
    }

    /// <summary>
    /// Inits the gid key.
    /// </summary>
    /// <param name="roleGID">Role GI.</param>
    private void InitGidKey(ulong roleGID)
    {
        // Builds gidKey from a prefix plus the role id. The default "pc" prefix is kept when there
        // is no login info or the platform matches none of the cases.
        this.gidKey = "pc" + roleGID;
        if (MSDK.Instance.loginRetInfo != null)
        {
            switch (MSDK.Instance.loginRetInfo.platform)
            {
                case PlatformType.QQ:
                case PlatformType.QQHall:
                    this.gidKey = "qqa" + roleGID;
                    break;
                case PlatformType.Weixin:
                    this.gidKey = "wxa" + roleGID;
                    break;
                case PlatformType.Guest:
                    this.gidKey = "ga" + roleGID;
                    break;
            }
        }
    }

    /// <summary>
    /// Starts the refresh near friend.
    /// </summary>
    /// <returns><c>true</c>, if refresh near friend was started, <c>false</c> otherwise.</returns>
    public bool StartRefreshNearFriend()
    {
        // Refuses while the cooldown is running or nearby people are locked; a true result only
        // means a new fix was started, not that it will succeed.
        if (this.isRefreshNearCD == true)
        {
            return false;
        }

        if (true == this.isDisabledNearPerson)
        {
            return false;
        }

        // Clears old near results and tells listeners right away, so the UI empties before the new
        // fix and server reply arrive.
        this.lbsNearRoleDic.Clear();

        isGetNearRole = false;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SEARCH_NEAR_RSP, null, null);

        // Any running fix is stopped first so two location coroutines never write shared state at
        // once. The new fix runs a near search only, with no position report.
        this.StopGps();
        this.GetStartGPS(false, true);

        // The cooldown starts even if the fix later fails or times out.
        this.isRefreshNearCD = true;

        this.restRefreshNearTime = this.refreshNearTime;

        return true;
    }

    /// <summary>
    /// Gets the start gps.
    /// </summary>
    /// <param name="isReport">If set to <c>true</c> is report.</param>
    /// <param name="isSearchNear">If set to <c>true</c> is search near.</param>
    /// <param name="isShake">If set to <c>true</c> is shake.</param>
    /// <param name="isUseOld">If set to <c>true</c> is use old.</param>
    public void GetStartGPS(bool isReport = false, bool isSearchNear = false, bool isShake = false, bool isUseOld = false)
    {
        // Starts the coroutine for the API chosen in RefreshRoleEnterData and keeps its handle so
        // StopGps can cancel it; with any other value nothing runs and gpsCoroutine keeps its old
        // handle.
        if (apiType == LocationAPIType.UNITY)
            gpsCoroutine = this.StartCoroutine(this.StartGPSUnity(isReport, isSearchNear, isShake, isUseOld));
        else if (apiType == LocationAPIType.MSDK)
            gpsCoroutine = this.StartCoroutine(this.StartGPSMSDK(isReport, isSearchNear, isShake, isUseOld));
    }

    /// <summary>
    /// Stops the GPS.
    /// </summary>
    public void StopGps()
    {
        // Stops the last started coroutine if there is one and clears isGettingLocation; it does
        // not touch isLocationFinished or the stored coordinates.
        if (this.gpsCoroutine != null)
        {
            this.StopCoroutine(this.gpsCoroutine);
        }

        isGettingLocation = false;
    }

    /// <summary>
    /// MSDK location callback: it stores the result and raises the flag that StartGPSMSDK polls, so
    /// the data is read on the coroutine's next poll.
    /// </summary>
    public void MSDKGPSCallback(LocationRetInfo result)
    {
        MSDKLocationInfo = result;
        isMSDKNotify = true;
    }

    /// <summary>
    /// Starts the GPS MSD.
    /// </summary>
    /// <returns>The GPS MSD.</returns>
    public IEnumerator StartGPSMSDK(bool isReport = false, bool isSearchNear = false, bool isShake = false, bool isUseOld = false)
    {
        // Reuses the stored fix only when the caller allows it and an earlier fix succeeded;
        // otherwise a new MSDK request is made.
        bool useOldTag = false;
        if (isUseOld == true && this.isLocationFinished == true)
        {
            useOldTag = true;
        }

        if (useOldTag == false)
        {
            // 200 polls of 0.1 s give a wait of about 20 seconds for the callback.
            maxWait = 200;
            this.isGettingLocation = true;
            isMSDKNotify = false;
            // The callback is installed and the notify flag cleared before the request, so an
            // earlier result cannot count as this request's answer.
            MSDK.Instance.onGetLocationCallback =  MSDKGPSCallback;
            

            // A false return from the request fails at once, without waiting, and fires
            // LBS_LOCATION_FAILED.
            if (!MSDK.Instance.getLocationInfo())
            {
                FFileLogger.Log("[FLbsManager]:MSDK.Instance.getLocationInfo return wrong!");

                this.isGettingLocation = false;
                this.isLocationFinished = false;
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.LBS_LOCATION_FAILED, null, null);
                yield break;
            }
          
            // Polls every 0.1 s until the callback arrives or maxWait reaches 0.
            while (maxWait > 0 && !isMSDKNotify)
            {
                yield return new WaitForSeconds(0.1f);
                maxWait--;
            }

            this.isGettingLocation = false;

            // maxWait below 1 is treated as a timeout and raises the LBS_LOCATION_TIMEOUT key; no
            // server request follows.
            if (maxWait < 1)
            {
                FFileLogger.Log("[FLbsManager]:MSDK Start location start Timed out!");

                this.isLocationFinished = false;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(LBS_LOCATION_TIMEOUT, null, null);
                yield break;
            }
            
            // A missing result or a nonzero flag counts as a failed fix and leaves the old
            // coordinates in place.
            if (isMSDKNotify == false || MSDKLocationInfo == null || MSDKLocationInfo.flag != 0)
            {
                FFileLogger.Log("[FLbsManager]:MSDK Start Unable to determine device location!");
                this.isLocationFinished = false;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_LOCATION_FAILED, null, null);
                yield break;
            }
            else
            {
                this.isLocationFinished = true;
                // Degrees are scaled to integer millionths to match the iLongitudeE6/iLatitudeE6
                // request fields; for example 113.943 becomes 113943000, and the int cast
                // truncates any further digits.
                this.SetLocation((int)(MSDKLocationInfo.longitude * 1000000), (int)(MSDKLocationInfo.latitude * 1000000));
                this.SendToServer(isReport, isSearchNear, isShake);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_LOCATION_FINISH, null, null);
            }
        }
        else
        {
            // Reuse path: it sends with the coordinates already stored and fires
            // LBS_LOCATION_FINISH without contacting MSDK.
            this.SendToServer(isReport, isSearchNear, isShake);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_LOCATION_FINISH, null, null);
        }
    }

    /// <summary>
    /// Starts the GPS.
    /// </summary>
    /// <returns>The GPS.</returns>
    public IEnumerator StartGPSUnity(bool isReport = false, bool isSearchNear = false, bool isShake = false, bool isUseOld = false)
    {
        // Reuses the stored fix only when the caller allows it and an earlier fix has succeeded.
        bool useOldTag = false;
        if (isUseOld == true && this.isLocationFinished == true)
        {
            useOldTag = true;
        }

        if (useOldTag == false)
        {
            // Stops Unity's location service first, so status restarts from Initializing for this
            // attempt.
            Input.location.Stop();

            // With location disabled by the user, it fails at once and never starts the service.
            if (!Input.location.isEnabledByUser)
            {
                FFileLogger.Log("[FLbsManager]:GPRS is refused");
                this.isGettingLocation = false;
                this.isLocationFinished = false;
                FGameRoot.rootEventDispatcher.FireAsynchorEvent(FEventDefine.LBS_LOCATION_FAILED, null, null);
                yield break;
            }

            // Unity's Start takes a desired accuracy and an update distance, both 10 metres here.
            Input.location.Start(10f, 10f);

            this.isGettingLocation = true;

            // Waits up to 200 polls of 0.1 s, about 20 seconds, while the service reports
            // Initializing.
            maxWait = 200;
            // Wait until service initializes
            while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0)
            {
                yield return new WaitForSeconds(0.1f);
                maxWait--;
            }

            FFileLogger.Log("[FLbsManager]:Start location maxWait:" + maxWait);

            this.isGettingLocation = false;

            // Reaching zero polls while still initializing counts as a timeout; the service is not
            // stopped on this path.
            if (maxWait < 1)
            {
                FFileLogger.Log("[FLbsManager]:Start location start Timed out!");
                this.isLocationFinished = false;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(LBS_LOCATION_TIMEOUT, null, null);
                yield break;
            }

            // A Failed status ends the attempt. Any other status after initialization, including
            // Running, is treated as a usable fix and read from lastData.
            if (Input.location.status == LocationServiceStatus.Failed)
            {
                FFileLogger.Log("[FLbsManager]:Start Unable to determine device location!");
                this.isLocationFinished = false;
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_LOCATION_FAILED, null, null);
                yield break;
            }
            else
            {
                FFileLogger.Log("Location: " 
                    + Input.location.lastData.latitude + " " 
                    + Input.location.lastData.longitude + " " 
                    + Input.location.lastData.altitude + " " 
                    + Input.location.lastData.horizontalAccuracy + " " 
                    + Input.location.lastData.timestamp);

                // Converts degrees to millionths as the MSDK path does, for example 22.5431 to
                // 22543100. isLocationFinished is set only after the coordinates are stored.
                this.SetLocation((int)(Input.location.lastData.longitude * 1000000), (int)(Input.location.lastData.latitude * 1000000));
                this.isLocationFinished = true;
                this.SendToServer(isReport, isSearchNear, isShake);
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_LOCATION_FINISH, null, null);
                // The service is stopped once one fix is taken; this manager does not track the
                // position continuously.
                Input.location.Stop();
            }
        }
        else
        {
            // Reuse path: it sends the stored coordinates and reports success without touching
            // Input.location.
            this.SendToServer(isReport, isSearchNear, isShake);
            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_LOCATION_FINISH, null, null);
        }
    }

    /// <summary>
    /// Sends to server.
    /// </summary>
    /// <returns><c>true</c>, if to server was sent, <c>false</c> otherwise.</returns>
    /// <param name="isReport">If set to <c>true</c> is report.</param>
    /// <param name="isSearchNear">If set to <c>true</c> is search near.</param>
    /// <param name="isShake">If set to <c>true</c> is shake.</param>
    private bool SendToServer(bool isReport = false, bool isSearchNear = false, bool isShake = false)
    {
        // Nothing is sent until a role has entered and while sharing is disabled; the location
        // coroutines still fire LBS_LOCATION_FINISH in that case. The flags are independent, so
        // one call can send up to three requests.
        if (this.roleGID > 0 && false == this.isDisabledSharePosi)
        {
            if (true == isReport)
            {
                this.LBSReq((int)LBSOP.CS_LBSREPORT, 0, false);
            }

            if (true == isSearchNear)
            {
                this.LBSReq((int)LBSOP.CS_LBSSEARCH, (int)LBSSEARCHTYP.CS_LBSSEARCH_NEAR, false);
                // Each search starts its reply timeout right after its request is queued; a
                // matching response stops it in HandleLBSRsp.
                this.StartCheckNearOverTime();
            }
           
            if (true == isShake)
            {
                this.LBSReq((int)LBSOP.CS_LBSSEARCH, (int)LBSSEARCHTYP.CS_LBSSEARCH_SHAKE, false);
                this.StartCheckShakeOverTime();
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends a shake search with the coordinates already stored and starts its timeout. Unlike
    /// SendToServer it checks neither roleGID nor the sharing flag and takes no new fix.
    /// </summary>
    public void HandleShakeReq()
    {
        this.LBSReq((int)LBSOP.CS_LBSSEARCH, (int)LBSSEARCHTYP.CS_LBSSEARCH_SHAKE, false);
        this.StartCheckShakeOverTime();
    }

    /// <summary>
    /// These helpers arm or disarm the reply timeouts that Update counts; starting resets the
    /// elapsed time, so a repeat search restarts the full 15 seconds.
    /// </summary>
    private void StartCheckNearOverTime()
    {
        this.isCheckNearPersonOverTime = true;
        this.interNearOverTime = 0.0f;
    }

    private void StartCheckShakeOverTime()
    {
        this.isCheckShakeOverTime = true;
        this.interShakeOverTime = 0.0f;
    }
    private void StopCheckNearOverTime()
    {
        this.isCheckNearPersonOverTime = false;
        this.interNearOverTime = 0.0f;
    }

    private void StopCheckShakeOverTime()
    {
        this.isCheckShakeOverTime = false;
        this.interShakeOverTime = 0.0f;
    }

    /// <summary>
    /// Near timeout: it drops any partial results, marks the search as not running and not
    /// answered, and fires LBS_SEARCH_NEAR_RSP so listeners see the empty state.
    /// </summary>
    private void DoNearOverTime()
    {
        this.lbsNearRoleDic.Clear();
        isSearchingNearPerson = false;
        isGetNearRole = false;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SEARCH_NEAR_RSP, null, null);
    }

    /// <summary>
    /// Shake timeout: it only ends the searching state; lbsShakeRoleDic and isGetShakeRole are left
    /// as they are.
    /// </summary>
    private void DoShakeOverTime()
    {
        isSearchingShakePerson = false;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_RSP, null, null);
    }

    /*****************************Event****************************/
    #region Event

    /// <summary>
    /// Gets the listener priority.
    /// </summary>
    /// <returns>The listener priority.</returns>
    /// <param name="eventKey">Event key.</param>
    public int GetListenerPriority(uint eventKey)
    {
        // Returns 0 for every event key.
        return 0;
    }

    /// <summary>
    /// Attachs the event.
    /// </summary>
    public void AttachEvent()
    {
        // Listens only for FETCH_SELF_ROLE_RSP; DetachEvent removes that same key.
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.FETCH_SELF_ROLE_RSP);
    }

    /// <summary>
    /// Detachs the event.
    /// </summary>
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FETCH_SELF_ROLE_RSP);
    }

    /// <summary>
    /// Raises the fire event event.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="param1">Param1.</param>
    /// <param name="param2">Param2.</param>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FETCH_SELF_ROLE_RSP:
                // Reads the function locks and forbids from the global data and asks the server
                // for shake counts; all of this is skipped when that data has no instance.
                if (FGlobalMiscData.Instance != null)
                {
                    this.isDisabledNearPerson = FGlobalMiscData.Instance.CheckFuncLock(6);
                    this.isDisabledShake = FGlobalMiscData.Instance.CheckFuncForbid(4);
                    this.HandleShakeDailyTimesReq();
                }
                // Starts a fresh fix only when sharing is allowed, the LBS red-point state marks
                // it as used and nearby people are not locked. The fix reports the position only
                // once a role id is set.
                if (false == isDisabledSharePosi && this.IsUsedLBS() && this.isDisabledNearPerson == false)
                {
                    this.StopGps();
                    this.GetStartGPS(roleGID > 0 && this.IsUsedLBS());
                }
                break;
        }

        return false;
    }
    #endregion

    /************************************Net pro*******************************/
    #region Net pro

    /// <summary>
    /// Attachs the net event.
    /// </summary>
    private void AttachNetEvent()
    {
        // Three server messages are routed here: LBS responses, daily shake counts and shake
        // notifies. DetachNetEvent removes the same three pairs.
        FNetMsgManager.Instance.RegisterMsgHandler((ushort)cs_cmdkey.CS_CMDKEY_LBSRSP, this.HandleLBSRsp);

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)cs_cmdkey.CS_CMDKEY_LBSDAILYTIMERSP, this.HandleShakeDailyTimesRsp);

        FNetMsgManager.Instance.RegisterMsgHandler((ushort)cs_cmdkey.CS_CMDKEY_LBSSHAKENOTIFY, this.HandleLBSNotify);
    }

    private void DetachNetEvent()
    {
        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)cs_cmdkey.CS_CMDKEY_LBSRSP, this.HandleLBSRsp);

        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)cs_cmdkey.CS_CMDKEY_LBSDAILYTIMERSP, this.HandleShakeDailyTimesRsp);

        FNetMsgManager.Instance.UnRegisterMsgHandler((ushort)cs_cmdkey.CS_CMDKEY_LBSSHAKENOTIFY, this.HandleLBSNotify);
    }

    public void ReportPosition(int longitude, int latitude)
    {
    }

    /// <summary>
    /// Checks the shake is used times.
    /// </summary>
    /// <returns><c>true</c>, if shake is used times, <c>false</c> otherwise.</returns>
    public bool CheckShakeIsUsedTimes()
    {
        // Shake is available only when neither lock applies and used is below total; for example,
        // 3 used out of 3 gives false, and 0 out of 0 also gives false.
        if (this.isDisabledNearPerson == true)
        {
            return false;
        }

        if (this.isDisabledShake == true)
        {
            return false;
        }

        if (this.usedShakeTimes >= this.totalShakeTimes)
        {
            return false;
        }

        return true;
    }
    /// <summary>
    /// Checks the show shake red point.
    /// </summary>
    /// <returns><c>true</c>, if show shake red point was checked, <c>false</c> otherwise.</returns>
    public bool CheckShowShakeRedPoint()
    {
        // The shake red point is offered only before the first shake of the day and only if the
        // daily allowance is above zero.
        if (this.isDisabledNearPerson == true)
        {
            return false;
        }

        if (this.isDisabledShake == true)
        {
            return false;
        }

        // Any shake already used hides the red point, whatever the total.
        if (this.usedShakeTimes >= 1)
        {
            return false;
        }

        if (this.usedShakeTimes >= this.totalShakeTimes)
        {
            return false;
        }

        // The key is per tutorial GID, so each account keeps its own last-shown day in
        // PlayerPrefs.
        string strKey = "lbsShakeRecord" + FGlobalMiscData.gTutorialGIDStr;

        string strCurDataTime = PlayerPrefs.GetString(strKey);
        if (strCurDataTime != null && strCurDataTime.Length > 0)
        {
            System.DateTime curtime = this.getDateTime();

            // Compares the stored day with today's server-based date in the unpadded
            // year/month/day form that ShakeRecord writes. A match hides the point; any other
            // stored text shows it.
            if (strCurDataTime == curtime.Year.ToString() + "/" + curtime.Month.ToString() + "/" + curtime.Day.ToString())
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        return true;
    }

    public void ShakeRecord()
    {
        // Writes today's server-based date in the same unpadded year/month/day form that
        // CheckShowShakeRedPoint compares against, so the shake red point stays hidden for the
        // rest of that day.
        System.DateTime curtime = this.getDateTime();

        string strKey = "lbsShakeRecord" + FGlobalMiscData.gTutorialGIDStr;

        string strCurDataTime = curtime.Year.ToString() + "/" + curtime.Month.ToString() + "/" + curtime.Day.ToString();

        PlayerPrefs.SetString(strKey, strCurDataTime);
    }

    public System.DateTime getDateTime()
    {
        // Server time is taken as seconds after the 1970 epoch; the epoch is converted to local
        // time and the seconds are added, so 86400 gives one day after the local epoch.
        uint serverTime = FGlobalPlayerData.Instance.NowServerTime;

        System.DateTime time = System.DateTime.MinValue;

        time = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0)).AddSeconds(serverTime);

        return time;
    }

    /// <summary>
    /// Handles the shake daily times req.
    /// </summary>
    public void HandleShakeDailyTimesReq()
    {
        // Sends an empty daily-times request; the counts come back through
        // HandleShakeDailyTimesRsp.
        CSLbsDailyTimesReq dailyTimesReq = new CSLbsDailyTimesReq();

        FNetMsgManager.Instance.SendMsgToServer((ushort)cs_cmdkey.CS_CMDKEY_LBSDAILYTIMEREQ, dailyTimesReq, null, false);
    }

    /// <summary>
    /// Handles the shake daily times rsp.
    /// </summary>
    /// <returns><c>true</c>, if shake daily times rsp was handled, <c>false</c> otherwise.</returns>
    /// <param name="msgID">Message I.</param>
    /// <param name="pkg">Package.</param>
    protected bool HandleShakeDailyTimesRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // The handler refuses a message id other than the one it was registered for and returns
        // false.
        if (msgID != (ushort)cs_cmdkey.CS_CMDKEY_LBSDAILYTIMERSP)
        {
            FFileLogger.LogError("[FLBSManager]:HandleShakeDailyTimesRsp msgId = " + msgID + " is not match.");
            return false;
        }

        CSLbsDailyTimesRes res = pkg.stLbsDailyTimesRes;

        if (res == null)
        {
            FFileLogger.LogError("[FLBSManager]:HandleShakeDailyTimesRsp stLbsDailyTimesRes is null.");
            return false;
        }

        // The counts are stored and LBS_SHAKE_NOTIFY fires before the error code is checked, so
        // they update even when the server reports an error.
        this.totalShakeTimes = res.chTotalTimes;
        this.usedShakeTimes = res.chUsedTimes;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_NOTIFY, null, null);

        // On an error, listeners get LBS_FUNTION_RESULT with false only when the pop-message table
        // has a type for the code. Level and task errors fill the message's format slots with the
        // configured values.
        if (res.iEno != 0)
        {
            if (FTableMgr.Instance.GetPopMsgType(res.iEno) != 0)
            {
                if (res.iEno == (int)csEno.FL_ERR_LBS_PLAYER_LEVEL_NOT_ENOUGH)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_FUNTION_RESULT, false, string.Format(FTableMgr.Instance.GetPopMsgStr(res.iEno), res.chPlayerLevelCfg));
                }
                else if (res.iEno == (int)csEno.FL_ERR_LBS_PLAYER_TASK_NOT_ENOUGH)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_FUNTION_RESULT, false, string.Format(FTableMgr.Instance.GetPopMsgStr(res.iEno), res.chPlayerTasksCfg, res.chFinishedTasksNums));
                }
                else
                {
                    FFileLogger.Log("[FLBSManager]:HandleShakeDailyTimesRsp rspEno = " + res.iEno);
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_FUNTION_RESULT, false, FTableMgr.Instance.GetPopMsgStr(res.iEno));
                }
            }

            return false;
        }

        // On success, LBS_FUNTION_RESULT carries true with no text; the handler returns false on
        // this path too.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_FUNTION_RESULT, true, null);

        return false;
    }

    /// <summary>
    /// Lbss the req.
    /// </summary>
    /// <param name="chOp">Ch op.</param>
    /// <param name="flag">Flag.</param>
    /// <param name="isOpen">If set to <c>true</c> is open.</param>
    public void LBSReq(int chOp, int flag = (int)LBSSEARCHTYP.CS_LBSSEARCH_NEAR, bool isOpen = false)
    {
        CSLbsReq lbsReq = new CSLbsReq();
        // The operation code is narrowed to sbyte and then switched on; an operation matching none
        // of the cases returns before anything is sent.
        lbsReq.chOp = (sbyte)chOp;

        switch (lbsReq.chOp)
        {
            case (int)LBSOP.CS_LBSREPORT:
                lbsReq.stData.stLbsReportReq = new CSLbsReportReq();
                lbsReq.stData.stLbsReportReq.stLocation.iLongitudeE6 = this.longitude;
                lbsReq.stData.stLbsReportReq.stLocation.iLatitudeE6 = this.latitude;
                break;
            case (int)LBSOP.CS_LBSSWITCH:
                lbsReq.stData.stLbsSwitchReq = new CSLbsSwitchReq();
                lbsReq.stData.stLbsSwitchReq.stLocation.iLongitudeE6 = this.longitude;
                lbsReq.stData.stLbsSwitchReq.stLocation.iLatitudeE6 = this.latitude;
                if (isOpen == true)
                {
                    lbsReq.stData.stLbsSwitchReq.bIsOpen = 1;
                }
                else
                {
                    lbsReq.stData.stLbsSwitchReq.bIsOpen = 0;
                }
                // Records the requested switch state now; HandleLBSRsp applies it to
                // _isDisabledSharePosi only after the server confirms success.
                this.isOpenPosi = isOpen;
                break;
            case (int)LBSOP.CS_LBSSEARCH:
                lbsReq.stData.stLbsSearchReq = new CSLbsSearchReq();
                lbsReq.stData.stLbsSearchReq.stLocation.iLongitudeE6 = this.longitude;
                lbsReq.stData.stLbsSearchReq.stLocation.iLatitudeE6 = this.latitude;
                // bFlag carries the search type; the near and shake types each set their own
                // searching flag so the timeout and response code can end it.
                lbsReq.stData.stLbsSearchReq.bFlag = (byte)flag;

                if (flag == (int)LBSSEARCHTYP.CS_LBSSEARCH_NEAR)
                {
                    isSearchingNearPerson = true;
                }
                else if(flag == (int)LBSSEARCHTYP.CS_LBSSEARCH_SHAKE)
                {
                    // Old shake results are dropped when a new shake search is sent, because the
                    // success response adds to this dictionary without clearing it.
                    this.lbsShakeRoleDic.Clear();

                    isSearchingShakePerson = true;
                }
                break;
            // Unknown operations send nothing and change no state.
            default:
                return;
        }

        FNetMsgManager.Instance.SendMsgToServer((ushort)cs_cmdkey.CS_CMDKEY_LBSREQ, lbsReq, null, false);
    }

    protected bool HandleLBSNotify(ushort msgID, ref CSMsgBody pkg)
    {
        // Rejects a message id that does not match the registered notify and returns false.
        if (msgID != (ushort)cs_cmdkey.CS_CMDKEY_LBSSHAKENOTIFY)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSNotify msgId = " + msgID + " is not match.");
            return false;
        }

        CSLbsShakeNotify res = pkg.stLbsShakeNotify;

        if (res == null)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSNotify stLbsShakeNotify is null.");
            return false;
        }

        if (res.iEno != 0)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSNotify rspEno = " + res.iEno);
            return false;
        }

        if (res.stData == null)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSNotify stLbsShakeNotify.stData is null!");
            return false;
        }

        //只有摇一摇通知同步使用次数
        this.usedShakeTimes = res.stData.chUsedTimes;

        // The shake count and LBS_SHAKE_NOTIFY are applied even when the notify carries no friend
        // role.
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_NOTIFY, null, null);

        if(res.stData.stFriendRole == null)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSNotify stLbsShakeNotify.stData.stFriendRole is null!");
            return false;   
        }

        // Only a role id above 0 is stored; it overwrites any entry with the same id and fires
        // LBS_SHAKE_RSP.
        if (res.stData.stFriendRole.ullRoleId > 0)
        {
            this.lbsShakeRoleDic[res.stData.stFriendRole.ullRoleId] = res.stData.stFriendRole;
        
            FFileLogger.Log("[FLBSManager]:HandleLBSNotify lbsNearRoleDic ullRoleId:" + res.stData.stFriendRole.ullRoleId);

            FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_RSP, null, null);
        }

        return true;
    }

    /// <summary>
    /// Handles the LBSR sp.
    /// </summary>
    /// <returns><c>true</c>, if sr sp was handled, <c>false</c> otherwise.</returns>
    /// <param name="msgID">Message I.</param>
    /// <param name="pkg">Package.</param>
    protected bool HandleLBSRsp(ushort msgID, ref CSMsgBody pkg)
    {
        // Rejects a message id that does not match the registered response and returns false.
        if (msgID != (ushort)cs_cmdkey.CS_CMDKEY_LBSRSP)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSRsp msgId = " + msgID + " is not match.");
            return false;
        }

        CSLbsRes rsp = pkg.stLbsRes;
        if (rsp == null)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSRsp stLbsRes is null.");
            return false;
        }

        // On an error code, a tip is shown when the pop-message table has a type for it, and a
        // failed search is closed so its timeout stops and listeners are told.
        if (rsp.iEno != 0)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSRsp rspEno = " + rsp.iEno);

            if (FTableMgr.Instance.GetPopMsgType(rsp.iEno) != 0)
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(rsp.iEno), 2.0f, 0f, 0f);
            }

            switch (rsp.chOp)
            {
                case (int)LBSOP.CS_LBSREPORT:
                    break;
                case (int)LBSOP.CS_LBSSWITCH:
                    break;
                case (int)LBSOP.CS_LBSSEARCH:
                    // rsp.stData is dereferenced here before the null check that guards the
                    // success path.
                    if (rsp.stData.stLbsSearchRes == null)
                    {
                        FFileLogger.Log("[FLBSManager]:HandleLBSRsp rsp.stData.stLbsSearchRes is null!");
                        return false;
                    }

                    CSLbsSearchRes searchRes = rsp.stData.stLbsSearchRes;

                    // A bFlag of 0 is handled as the near search: results are cleared and
                    // isGetNearRole is left false.
                    if (searchRes.bFlag == 0)
                    {
                        this.StopCheckNearOverTime();

                        this.lbsNearRoleDic.Clear();
                        isSearchingNearPerson = false;
                        isGetNearRole = false;
                        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SEARCH_NEAR_RSP, null, null);
                    }
                    else if (searchRes.bFlag == 1)
                    {
                        // A bFlag of 1 is handled as shake: the timeout stops and isGetShakeRole
                        // becomes true even though the search failed.
                        this.StopCheckShakeOverTime();
                        isSearchingShakePerson = false;
                        isGetShakeRole = true;
                        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_RSP, null, null);
                    }
                    break;
            }
            return false;
        }

        // Success path: data must be present before any operation result is handled.
        if (rsp.stData == null)
        {
            FFileLogger.LogError("[FLBSManager]:HandleLBSRsp stLbsRes.stData is null.");
            return false;
        }

        switch (rsp.chOp)
        {
            case (int)LBSOP.CS_LBSREPORT:
                FFileLogger.Log("[FLBSManager]:HandleLBSRsp succeed CSLbsOp_Report!");

                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_REPORT_RSP, null, null);
                break;
            case (int)LBSOP.CS_LBSSWITCH:
                FFileLogger.Log("[FLBSManager]:HandleLBSRsp succeed CSLbsOp_Switch!");

                // Applies the state recorded by the last switch request; an open request turns
                // sharing back on.
                this._isDisabledSharePosi = !isOpenPosi;

                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SWITCH_RSP, null, null);
                break;
            case (int)LBSOP.CS_LBSSEARCH:
                if (rsp.stData.stLbsSearchRes == null)
                {
                    FFileLogger.Log("[FLBSManager]:HandleLBSRsp rsp.stData.stLbsSearchRes is null!");
                    return false;
                }

                CSLbsSearchRes searchRes = rsp.stData.stLbsSearchRes;

                // Near success clears and refills the near dictionary and sets isGetNearRole; any
                // other bFlag than 0 or 1 stops no timer.
                if (searchRes.bFlag == 0)
                {
                    this.StopCheckNearOverTime();

                    this.lbsNearRoleDic.Clear();
                    isSearchingNearPerson = false;
                    isGetNearRole = true;
                }
                else if (searchRes.bFlag == 1)
                {
                    this.StopCheckShakeOverTime();

                    // A shake response also brings the server's used count, keeping usedShakeTimes
                    // in step with the daily allowance.
                    usedShakeTimes = searchRes.chUsedTimes;

                    isSearchingShakePerson = false;
                    isGetShakeRole = true;
                }

                // The loop is bounded by both iNum and the array length, and skips null entries;
                // for example, iNum 5 with only 3 array slots reads 3 roles.
                for (int i = 0; i < searchRes.iNum; i++)
                {
                    if (i < searchRes.astRoleList.Length && searchRes.astRoleList[i] != null)
                    {
                        if (searchRes.bFlag == 0)
                        {
                            this.lbsNearRoleDic[searchRes.astRoleList[i].ullRoleId] = searchRes.astRoleList[i];
                        }
                        else if (searchRes.bFlag == 1)
                        {
                            this.lbsShakeRoleDic[searchRes.astRoleList[i].ullRoleId] = searchRes.astRoleList[i];
                        }
                    }
                }

                // Near success raises LBS_SEARCH_NEAR_RSP; shake success raises the count event
                // first and then the result event.
                if (searchRes.bFlag == 0)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SEARCH_NEAR_RSP, null, null);
                }
                else if (searchRes.bFlag == 1)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_NOTIFY, null, null);

                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_SHAKE_RSP, null, null);
                }

                break;
        }

        return true;
    }
    /// <summary>
    /// Gets the shake friend role info.
    /// </summary>
    /// <returns>The shake friend role info.</returns>
    /// <param name="ullId">Ull identifier.</param>
    public CSLbsRole GetShakeFriendRoleInfo(ulong ullId)
    {
        // Returns the stored shake result for the id, or null when the id is absent.
        if (this.lbsShakeRoleDic.ContainsKey(ullId) == true)
        {
            return this.lbsShakeRoleDic[ullId];
        }

        return null;
    }

    /// <summary>
    /// Gets the near friend role info.
    /// </summary>
    /// <returns>The near friend role info.</returns>
    /// <param name="ullId">Ull identifier.</param>
    public CSLbsRole GetNearFriendRoleInfo(ulong ullId)
    {
        // Returns the stored near result for the id, or null when the id is absent.
        if (this.lbsNearRoleDic.ContainsKey(ullId) == true)
        {
            return this.lbsNearRoleDic[ullId];
        }

        return null;
    }

    /// <summary>
    /// Sets the location.
    /// </summary>
    /// <param name="longitude">Longitude.</param>
    /// <param name="latitude">Latitude.</param>
    private void SetLocation(int longitude, int latitude)
    {
        // Both values are in millionths of a degree; every request that LBSReq builds afterwards
        // sends them.
        this.longitude = longitude;
        this.latitude = latitude;

        FFileLogger.Log("[FLbsManager]:SetLocation,longitude:" + this.longitude.ToString() + " ,latitude:" + this.latitude.ToString());
    }

    /// <summary>
    /// Sets the shake red switch.
    /// </summary>
    /// <param name="tag">If set to <c>true</c> tag.</param>
    public void SetShakeRedSwitch(bool tag)
    {
        // The stored value is inverted: true writes 0 and false writes 1, matching how
        // IsShakeRedSwitchOn reads it back.
        if (tag == true)
        {
            PlayerPrefs.SetInt("FLBSShakeRedPoint", 0);
        }
        else
        {
            PlayerPrefs.SetInt("FLBSShakeRedPoint", 1);
        }
    }

    public bool IsShakeRedSwitchOn()
    {
       // PlayerPrefs.GetInt returns 0 for a missing key, so the switch counts as on until
       // SetShakeRedSwitch(false) stores 1.
       int dataTemp = PlayerPrefs.GetInt("FLBSShakeRedPoint");

        if (dataTemp == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sets the used LB.
    /// </summary>
    /// <param name="tag">If set to <c>true</c> tag.</param>
    public void SetUsedLBS(bool tag = true)
    {
        // Whatever tag is passed, the near-person state is set to LBS_SHOW, which makes IsUsedLBS
        // true and lets FETCH_SELF_ROLE_RSP start a fix.
        FGlobalMiscData.Instance.NearPersonNew = (int)FRedPointType.LBS_SHOW;

        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.LBS_RED_POINT_STATE_CHANGED, null, null);
    }

    /// <summary>
    /// Sets the used shake.
    /// </summary>
    /// <param name="tag">If set to <c>true</c> tag.</param>
    public void SetUsedShake(bool tag = true)
    {
        // Whatever tag is passed, the shake state is set to SHAKE_SHOW, which makes IsUsedShake
        // true, and the red-point change event fires.
        FGlobalMiscData.Instance.ShakeNew = (int)FRedPointType.SHAKE_SHOW;
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SHAKE_RED_POINT_STATE_CHANGED, null, null);
    }

    /// <summary>
    /// Gets the local path.
    /// </summary>
    /// <returns>The local path.</returns>
    private string GetLocalPath()
    {
        // Builds a per-account key from a fixed prefix and the tutorial GID string.
        string strName = "FLBSOpen" + FGlobalMiscData.gTutorialGIDStr;
        return strName;
    }

    /// <summary>
    /// Gets the shake local path.
    /// </summary>
    /// <returns>The shake local path.</returns>
    private string GetShakeLocalPath()
    {
        string strName = "FShakeOpen" + FGlobalMiscData.gTutorialGIDStr;
        return strName;
    }

    /// <summary>
    /// Determines whether this instance is used LB.
    /// </summary>
    /// <returns><c>true</c> if this instance is used LB; otherwise, <c>false</c>.</returns>
    public bool IsUsedLBS()
    {
        // True only when the global near-person state equals LBS_SHOW; any other value counts as
        // unused.
        if (FGlobalMiscData.Instance.NearPersonNew == (int)FRedPointType.LBS_SHOW)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Determines whether this instance is used shake.
    /// </summary>
    /// <returns><c>true</c> if this instance is used shake; otherwise, <c>false</c>.</returns>
    public bool IsUsedShake()
    {
        // True only when the global shake state equals SHAKE_SHOW.
        if (FGlobalMiscData.Instance.ShakeNew == (int)FRedPointType.SHAKE_SHOW)
        {
            return true;
        }

        return false;
    }

    #endregion

    void OnDestroy()
    {
        // Clears the singleton before detaching, so Instance is null while the handlers are being
        // removed.
        mInstance = null;

        this.DetachNetEvent();

        this.DetachEvent();
    }
}

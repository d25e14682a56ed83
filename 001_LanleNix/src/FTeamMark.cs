/*
 * Places an on-screen marker over a pawn's overhead point and switches it between friend, enemy
 * and died icons. Start or OnSpawned loads a marker prefab into the HUD's MarkLayer and applies
 * the current type; friend markers are shown at once and other types are hidden. Each frame,
 * Update projects the OverheadIcon point through the main camera and clamps it to the screen in
 * PVP mode. It then converts that point through the UI camera and moves the marker root there.
 * Enemy markers appear through ShowTeamMark and, after HideTeamMark, linger for MARK_LAST_TIME
 * seconds before hiding.
 */
using UnityEngine;

public class FTeamMark : MonoBehaviour {

	/// <summary>
	/// Seconds an enemy marker stays visible after HideTeamMark; e.g. hidden at Time.time 10.0, it
	/// disappears on the first Update after 10.5.
	/// </summary>
	private const float MARK_LAST_TIME = 0.5f;

	private Transform _enemyTeamMark;
	private Transform _friendTeamMark;
	private Transform _diedTeamMark;
	/// <summary>
	/// Root of the instantiated marker prefab. This transform is moved and shown or hidden, while
	/// the three children above choose which icon appears within it.
	/// </summary>
	private Transform txuTeamMark; 

	private FPawn ownerPawn;
	private Camera mainCamera;
	private Transform mainCameraTransform;
	private Camera uiCamera;	

	public enum TeamMarkType {
		TeamMark_NA = 0,
		TeamMark_Friend = 1,
		TeamMark_Enemy = 2,
		TeamMark_Npc = 3
	}
	
	/// <summary>
	/// Must be set before Start or OnSpawned runs so those can show the right child icon.
	/// TeamMark_NA keeps Update and ShowTeamMark from doing anything.
	/// </summary>
	private TeamMarkType teamMarkType = TeamMarkType.TeamMark_NA;
	private float hideStartTime = 0f;
	/// <summary>
	/// True between HideTeamMark and the moment SetETeamMarkPos actually hides an enemy marker.
	/// </summary>
	private bool bMarkHiding = false;
	private bool bMarkShow = false;
    /// <summary>
    /// OverheadIcon child of the owner pawn whose world position is projected; stays null until
    /// SetOwnerPawn finds or places one.
    /// </summary>
    private Transform pawnHead = null;

    /// <summary>
    /// Head position, camera position and camera forward from the last recompute; UpdateTeamMarkPos
    /// skips all projection work while all three still match.
    /// </summary>
    private Vector3 lastUpdatePosition = Vector3.zero;
    private Vector3 lastCameraPosition = Vector3.zero;
    private Vector3 lastCameraFaceDir = Vector3.zero;

    /// <summary>
    /// Static, so these are totals across every marker: updateCount grows on each UpdateTeamMarkPos
    /// call that passes the null checks, calcuCount only when the position is recomputed.
    /// </summary>
    private static int updateCount = 0;
    private static int calcuCount = 0;
    /// <summary>
    /// Falls back to Camera.main and to a scene object named UICamera only when no camera is set
    /// already. A missing main camera leaves mainCameraTransform null, which makes every later
    /// position update hide the marker.
    /// </summary>
    void Start	()
	{
        if (mainCamera == null)
        {
		    mainCamera = Camera.main;
        }
		if(null == mainCamera) {
			FDebug.LogForDebug("mainCamera is null!");
		}
        else
        {
            mainCameraTransform = mainCamera.transform;
        }
	
        if (uiCamera == null)
		{
			GameObject cameraObj = GameObject.Find("UICamera");
			if ( null!= cameraObj ) {
				uiCamera = cameraObj.GetComponent<Camera>();
			}
		}
		
		// The prefab must be loaded before SetTeamMarkType, because that call only stores the type
		// while the marker root is null.
		LoadMarkRes();
		SetTeamMarkType( teamMarkType );

        // 默认不显示Mark
        if (teamMarkType == TeamMarkType.TeamMark_Friend)
            ShowTeamMark();
        else
            SetMarkVisible(txuTeamMark, false);
	}

	/// <summary>
	/// The marker children live under the HUD's MarkLayer, not under this pawn, so they are
	/// destroyed here or they would stay in the UI.
	/// </summary>
	void OnDestroy()
	{
		if(_enemyTeamMark != null) {
			Destroy(_enemyTeamMark.gameObject);
		}
		if(_friendTeamMark != null) {
			Destroy(_friendTeamMark.gameObject);
		}
		if(_diedTeamMark != null) {
			Destroy(_diedTeamMark.gameObject);
		}
	}

	/// <summary>
	/// Pool reuse: resets the marks to the current type and clears the cache so the first Update after respawn
	/// recomputes the position.
	/// </summary>
	protected virtual void OnSpawned() {
		if(_enemyTeamMark != null) {
			_enemyTeamMark.gameObject.SetActive(false);
		}
		if(_friendTeamMark != null) {
			_friendTeamMark.gameObject.SetActive(false);
		}
		if(_diedTeamMark != null) {
			_diedTeamMark.gameObject.SetActive(false);
		}

        lastUpdatePosition = Vector3.zero;
        lastCameraPosition = Vector3.zero;
        lastCameraFaceDir = Vector3.zero;

		SetTeamMarkType( teamMarkType );

        // 默认不显示Mark
        if (teamMarkType == TeamMarkType.TeamMark_Friend)
            ShowTeamMark();
        else
		    SetMarkVisible(txuTeamMark, false);
	}

	/// <summary>
	/// Hides the icons and clears the cached positions so a pooled instance starts clean on its
	/// next spawn.
	/// </summary>
	protected virtual void OnDespawned() {
		if(_enemyTeamMark != null) {
			_enemyTeamMark.gameObject.SetActive(false);
		}
		if(_friendTeamMark != null) {
			_friendTeamMark.gameObject.SetActive(false);
		}
		if(_diedTeamMark != null) {
			_diedTeamMark.gameObject.SetActive(false);
		}       

        lastUpdatePosition = Vector3.zero;
        lastCameraPosition = Vector3.zero;
        lastCameraFaceDir = Vector3.zero;
	}	

	/// <summary>
	/// In free-move PVP the layer is looked up under BattleCtrlPanel, otherwise directly under the
	/// game main panel; if not found, a new MarkLayer is created under the main panel with zero
	/// position and rotation.
	/// </summary>
	protected void LoadMarkRes()
	{
		Transform parent;
		if( FGlobalMiscData.Instance.IsFreeMovePVP() )
		{
			Transform battleGameObj = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
			Transform BattleCtrlPanel = battleGameObj.FindChild( "BattleCtrlPanel" );
			parent = BattleCtrlPanel.FindChild( "MarkLayer" );
		}
		else
		{
			Transform gameMainUI = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
			parent = gameMainUI.FindChild( "MarkLayer" );
		}

		GameObject markObj = null;
		if(null == parent)
		{
			markObj = new GameObject("MarkLayer");
			markObj.transform.parent = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
			markObj.transform.localPosition = Vector3.zero;
			markObj.transform.localEulerAngles = Vector3.zero;
			
		}
		else
		{
			markObj = parent.gameObject; 
		}
		
		// Scale is reset to one so markers are not stretched by whatever scale the layer had.
		markObj.transform.localScale = new Vector3(1f,1f,1f);
		
		FLoadReq request = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("TeamMarkPrefab"), 
		                         ELoadResType.Default, null, null );
		if( null == request )
		{
			return;
		}
		
		// The asset is read right after Load, so a missing prefab leaves every marker field null
		// and later calls find nothing to show.
		FResourceMgr.Instance.Load(request);
		if( null == request.asset )
		{
			return;
		}
		
		GameObject go = request.asset as GameObject;
		GameObject markGameObject = Instantiate(go);
		if( null != markGameObject)
		{
			markGameObject.transform.parent = markObj.transform;
			markGameObject.transform.localPosition = Vector3.zero;
			markGameObject.transform.localEulerAngles = Vector3.zero;
			markGameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		// The prefab needs children named EnemyMark, FriendMark and DiedMark; a missing one stays
		// null, and SetMarkVisible skips it.
		_enemyTeamMark = markGameObject.transform.Find("EnemyMark");
		_friendTeamMark = markGameObject.transform.Find("FriendMark");		
		_diedTeamMark = markGameObject.transform.Find("DiedMark");

			txuTeamMark = markGameObject.transform;
		}	
	}
	
	/// <summary>
	/// When the pawn has no OverheadIcon child, one is created 0.3 units above its head transform.
	/// If the pawn has no head transform, pawnHead stays null and the marker is kept hidden.
	/// </summary>
	public void SetOwnerPawn( FPawn pawn ) {
        
		ownerPawn = pawn;
        if (ownerPawn == null) return;
        pawnHead = ownerPawn.transform.FindChild("OverheadIcon");
        if( null == pawnHead )
        {
            GameObject headGameObject = new GameObject("OverheadIcon");
            headGameObject.transform.parent = ownerPawn.transform;
            headGameObject.transform.localPosition = Vector3.zero;
            headGameObject.transform.localEulerAngles = Vector3.zero;
            headGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            if (ownerPawn.GetHeadTransform() != null)
            {
                Vector3 vec = ownerPawn.GetHeadTransform().position;
                vec.y += 0.3f;
                headGameObject.transform.position = vec;
                pawnHead = headGameObject.transform;
            }
        }
    }
	
	/// <summary>
	/// Only friend markers, and enemy markers currently shown, are repositioned; NPC and NA types
	/// never move.
	/// </summary>
	void Update () {
        if (teamMarkType != TeamMarkType.TeamMark_NA && IsMarkShow() )
        {
            switch (teamMarkType)
            {
                case TeamMarkType.TeamMark_Friend:
                    SetFTeamMarkPos();
                    break;

                case TeamMarkType.TeamMark_Enemy:
                    SetETeamMarkPos();
                    break;
            }
        }
	}

	void SetFTeamMarkPos() {
		UpdateTeamMarkPos();
	}

	void SetETeamMarkPos() {
        
		// An enemy marker in its hiding phase is turned off and its flags reset once
		// MARK_LAST_TIME has passed; until then it keeps tracking the pawn.
		if(bMarkHiding && (Time.time > (hideStartTime + MARK_LAST_TIME))) {
			SetMarkVisible(txuTeamMark, false);
			bMarkHiding = false;
			bMarkShow = false;
			return;
		}
		
		UpdateTeamMarkPos();
	}

	/// <summary>
	/// Projects the head point to the screen, clamps it, then converts that screen point into the
	/// UI camera's world space.
	/// </summary>
	private void UpdateTeamMarkPos() {
        if (mainCamera == null || uiCamera == null || mainCameraTransform == null)
        {
            SetMarkVisible(txuTeamMark, false);
            return;
        }
        if (ownerPawn == null || null == pawnHead)
        {
			SetMarkVisible(txuTeamMark, false);
			return;
		}		    
        updateCount++;  
        //没有任何变化，直接返回
        if (pawnHead.position == lastUpdatePosition && lastCameraPosition == mainCameraTransform.position
            && lastCameraFaceDir == mainCameraTransform.forward)
        {
            return;
        }
       
        // The cache is refreshed before the on-screen test, so an off-screen marker is not tested
        // again until the head or the camera moves.
        lastUpdatePosition = pawnHead.position;
        lastCameraPosition = mainCameraTransform.position;
        lastCameraFaceDir = mainCameraTransform.forward;
        
        calcuCount++;        
        
        Vector3 revPos = Vector3.zero;
        // 世界位置转为屏幕位置						
        Vector3 screenPos = mainCamera.WorldToScreenPoint(pawnHead.position);
				
        // Positions behind the camera, and every position outside PVP mode, hide the marker.
        if (!IsInScreen(screenPos, ref revPos))
        {
            if (bMarkShow)
                SetMarkVisible(txuTeamMark, false);
            return;
        }

        // 屏幕位置转为UI世界坐标
        Vector3 uiWorldPos = uiCamera.ScreenToWorldPoint(revPos);
        Vector3 tempPos = txuTeamMark.transform.position;
        // A small fixed offset in UI world units nudges the marker up and to the right of the
        // projected point; z keeps the marker's current depth.
        tempPos.x = uiWorldPos.x + 0.025f;
        tempPos.y = uiWorldPos.y + 0.05f;
        
        // 设置 MarkPos
        if (txuTeamMark)
        {
            txuTeamMark.transform.position = tempPos;
        }

        // Visibility follows bMarkShow, so an enemy marker that was never shown is moved but stays
        // hidden.
        SetMarkVisible(txuTeamMark, bMarkShow);
	}

	bool IsMarkShow () {

		bool bShow = false;
		if( teamMarkType == TeamMarkType.TeamMark_Friend )
		{
			return true;
		}
		else if( teamMarkType == TeamMarkType.TeamMark_Enemy )
		{
			return bMarkShow;
		}

		return bShow;
	}	

	/// <summary>
	/// Calls SetActive only when the state changes; a null or destroyed transform fails Unity's
	/// bool check and is skipped.
	/// </summary>
	void SetMarkVisible( Transform transform, bool visible ) {
		if( transform && transform.gameObject.activeSelf != visible ) {
			transform.gameObject.SetActive( visible );
		}
	}

	/// <summary>
	/// Returns the clamped point through revPos, and reports a position only in PVP mode. A
	/// negative z means the point is behind the camera. Edges are pinned: on a 1920-wide screen, x
	/// 2000 becomes 1905; y at or below 0 becomes -10, and y at or above the height becomes height
	/// minus 20.
	/// </summary>
	private bool IsInScreen( Vector3 screenPos, ref Vector3 revPos ) {
		
		revPos = screenPos;

		// Team Mate 队友位置limit
		if( FGlobalMiscData.Instance.IsPVPMode() )
		{
            int width = Screen.width;
            int height = Screen.height;
			float xLimitMax = width;
			float yLimitMax = height;
			if( screenPos.z < 0f ) {
				return false;
			}
            if (screenPos.x <= width * 0 / 5)
            {
				revPos.x = 0f;
            }
            if (screenPos.x >= width * 5 / 5)
            {
				revPos.x = xLimitMax - 15;
            }
            if (screenPos.y <= height * 0 / 5)
            {
				revPos.y = -10f;
            }
            if (screenPos.y >= height * 5 / 5)
            {
				revPos.y = yLimitMax - 20;
			}
			
			return true;
		}

		return false;
	}	
	
	/// <summary>
	/// Cancels any pending enemy hide and places the marker at once rather than waiting for the
	/// next Update.
	/// </summary>
	public void ShowTeamMark() {
		
		if( teamMarkType == TeamMarkType.TeamMark_NA ) return;
		
		bMarkShow = true;
		bMarkHiding = false;

		UpdateTeamMarkPos();
	}

	/// <summary>
	/// Only enemy markers start the delayed hide; friend and NPC markers ignore the call.
	/// </summary>
	public void HideTeamMark() {
		switch( teamMarkType ) {
		case TeamMarkType.TeamMark_Friend:
			break;
		case TeamMarkType.TeamMark_Enemy:
			hideStartTime = Time.time;
			bMarkHiding = true;
			break;
		case TeamMarkType.TeamMark_Npc:
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Activates only the child for the new type; NPC and NA types activate nothing, and before the
	/// prefab loads only the stored type changes.
	/// </summary>
	public void SetTeamMarkType( TeamMarkType markType ) {
		teamMarkType = markType;
		
		if(txuTeamMark == null) {
			return;
		}
		
		switch( teamMarkType ) {
		case TeamMarkType.TeamMark_Friend:
			SetMarkVisible(_friendTeamMark, true);
			break;
		case TeamMarkType.TeamMark_Enemy:
			SetMarkVisible(_enemyTeamMark, true);
			break;
		case TeamMarkType.TeamMark_Npc:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Friend markers swap to the died icon on death and back on rebirth; other types ignore both
	/// calls.
	/// </summary>
	public void OnFPawnDied( Vector3 pos ) {
		if( teamMarkType != TeamMarkType.TeamMark_Friend ) 
			return;

		SetMarkVisible(_friendTeamMark, false);
		SetMarkVisible(_diedTeamMark, true);
	}

	public void OnFPawnReborn( Vector3 pos ) {
		if( teamMarkType != TeamMarkType.TeamMark_Friend ) 
			return;

		SetMarkVisible(_friendTeamMark, true);
		SetMarkVisible(_diedTeamMark, false);
	}
}

/*
 * Drives a showcase character model. It attaches the equipped weapon model to a hand socket and
 * sets the animator's weapon posture. While a weapon is held, it may play a random idle flourish
 * every FTimeInterval seconds and can run an optional blink cycle. EquipWeapon is the entry point:
 * it loads and parents the weapon through BindWeaponToHand, sets the posture and restarts the
 * flourish timer. The animator flags isShow and isWeaponChange are raised, then cleared 0.1 s
 * later by ResetState through Invoke by name, so ResetState must keep its name.
 */
using UnityEngine;

//走到模型展示角色
public class FUIShowCharacter : MonoBehaviour
{
    [Tooltip("角色动作组件")]
    public Animator CharAnimator;      

    [Tooltip("角色武器的挂点")]
    public Transform CharWeaponSocket;

    [Tooltip("动作切换的时间间隔")]
    public float FTimeInterval = 5.0f;

    [Tooltip("角色出生的默认旋转角度")]
    public Vector3 CharEulerAngles = Vector3.zero;

    /// <summary>
    /// Blink cycle phases: Idle waits a random delay, In raises isWink, and Out clears it and
    /// returns to Idle.
    /// </summary>
    protected enum WinkState : int
    {
        WinkState_Idle = 0,
        WinkState_In,
        WinkState_Out,
    }

    public bool bAllowWink = false;
    private float nextWinkTime;
    public float windLastTime = 0.5f;
    private float winkTimer = 0;
    private WinkState winkState = WinkState.WinkState_Idle;    

    void Update()
    {

        if (!gameObject.activeSelf)
            return;

        //无武器时，不做休闲动作
        if (mWeaponResID <= 0)
            return;

        if (mNextBreak < Time.time)
        {
            mNextBreak = Time.time + FTimeInterval;
            if (CharAnimator)
            {
                
                // Range(0, 10) returns 0 to 9, so only 8 and 9 pass, giving a flourish a 20
                // percent chance at each interval.
                int lRandrom = Random.Range(0, 10);
                if (lRandrom > 7)
                {
                    // Forcing the Out phase with a zero delay clears any blink on the next
                    // ChangeWinkAction call, so it does not overlap the flourish.
                    winkState = WinkState.WinkState_Out;
                    winkTimer = 0; 	
                    nextWinkTime = 0.0f;
                    CharAnimator.SetBool("isShow",true);
                    Invoke("ResetState", 0.1f);
                }
            }            
        }

        ChangeWinkAction();
    }

    
    /// <summary>
    /// Advances the blink cycle once its delay has passed, and the timer restarts at every
    /// transition. Example: Idle picks a 1 to 5 s wait, then In sets isWink for windLastTime
    /// seconds (0.5 by default), then Out clears it and the next call goes straight back to Idle.
    /// </summary>
    protected void ChangeWinkAction()
    {
        
        if (!bAllowWink)
            return;

        winkTimer += Time.deltaTime; 

        if (winkTimer < nextWinkTime)
            return;

        if (winkState == WinkState.WinkState_Idle)
        {
            nextWinkTime = Random.Range(1.0f, 5.0f);
            winkState = WinkState.WinkState_In;
        }
        else if (winkState == WinkState.WinkState_In)
        {
            nextWinkTime = windLastTime;
            SetCharWink(true);
            winkState = WinkState.WinkState_Out;
        }
        else if (winkState == WinkState.WinkState_Out)
        {
            nextWinkTime = 0.0f;

            SetCharWink(false);

            winkState = WinkState.WinkState_Idle;
        }

        winkTimer = 0.0f; 
    }

    protected void SetCharWink(bool bWink)
    {
        if (CharAnimator == null)
            return;         

        CharAnimator.SetBool("isWink", bWink);
    }
    /// <summary>
    /// Resource and avatar IDs of the weapon currently bound; 0 means none, which stops the idle
    /// flourishes in Update.
    /// </summary>
    private int mWeaponResID = 0;
    private int mWeaaponAvatarResID = 0;
    private GameObject mWeaponAttachment = null;
    private float mNextBreak = 0;


    void OnDestroy()
    {
        //bug:23373 此伪3DModel为scene.UI中的GameObject，若Attachment中的Model不销毁，会打开界面会销毁
        if (mWeaponAttachment)
        {
            GameObject.Destroy(mWeaponAttachment);
            mWeaponAttachment = null;
        }
    }

    private void ResetState()
    {
        if (CharAnimator)
        {
            CharAnimator.SetBool("isShow", false);
            CharAnimator.SetBool("isWeaponChange", false); 
        }
    }

    //@ return : false 绑定失败    true  绑定成功
    private bool BindWeaponToHand(string attchmentPath, string matPath)
    {
        //无ModelPath
        if (string.IsNullOrEmpty(attchmentPath))
            return false;
        // The asset is read right after Load returns, so the load is treated as finishing within
        // this call.
        FLoadReq loadReq = FResourceMgr.CreateLoadReq(attchmentPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(loadReq, false);
        if (loadReq != null && loadReq.asset != null)
        {
            GameObject resObj = loadReq.asset as GameObject;
            if (resObj)
            {
                //销毁之前创建的Attachment
                if (mWeaponAttachment)
                {
                    GameObject.Destroy(mWeaponAttachment);
                    mWeaponAttachment = null;
                }

                mWeaponAttachment = GameObject.Instantiate(resObj);
            }
        }
        else
        {
            FDebug.LogError("[FUIShowCharacter]:BindWeaponToHand attchmentpath = " + attchmentPath + " is not exits.");
        }

        //无法创建Model
        if (mWeaponAttachment)
        {
            // Parenting under the socket with zeroed local position and rotation makes the model
            // follow the hand.
            mWeaponAttachment.transform.parent = CharWeaponSocket;
            mWeaponAttachment.transform.localPosition = Vector3.zero;
            mWeaponAttachment.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            FDebug.LogError("[FShowCharacter]:EquipWeapon weaponAttachment is null.");
            return false;
        }

        return true;
    }

    public void EquipWeapon(int nResID, int weaponAvatarResID = 0)
    {
        // A non-positive ID unequips: flourishes stop, and posture 0 destroys the attached model.
        if (nResID <= 0)
        {                                                                                    
            mWeaponResID = 0;                                                                
            SetEquipPosture(0);
            return;
        }
        tdrStruct.ResWeaponType weaponTypeData = FTableMgr.Instance.weaponTypeTable.FindRecord(nResID);
        if (weaponTypeData == null)
        {
            FDebug.LogError("[FShowCharacter]:EquipWeapon resID is not exist!");
            return;
        }

        //武器不同则重置绑定
        if ((nResID != mWeaponResID) || (weaponAvatarResID != mWeaaponAvatarResID) )
        {
            string attachmentPath = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(nResID, weaponAvatarResID, EGraphicLevel.HIGH);
            bool bRet = BindWeaponToHand(attachmentPath, string.Empty);
            // A failed bind clears both IDs, so the next call with the same weapon tries the load
            // again.
            if (bRet == false)
            {
                mWeaponResID = 0;
                mWeaaponAvatarResID = 0;                                                         
                return;
            }
        }

        if (weaponTypeData.iWeaponResId == 103017 || weaponTypeData.iWeaponResId == 103018)
        {
            SetEquipPosture(2);//这两把枪使用步鸟的动作
        }
        else
        {
            SetEquipPosture(weaponTypeData.iWeaponType);
        }

        // The IDs are stored only after a successful bind, and the model returns to its default
        // rotation on each equip.
        mWeaponResID = nResID;
        mWeaaponAvatarResID = weaponAvatarResID;

        mNextBreak = Time.time + FTimeInterval;

        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = CharEulerAngles;
    }

    //切换动作,维护动作控制器..
    protected void SetEquipPosture(int weaponType)
    {
        if (CharAnimator)
        {
            // The animator's WeaponType is one less than the weapon type, so type 0 is sent as -1.
            CharAnimator.SetInteger("WeaponType", weaponType - 1);
            CharAnimator.SetBool("isWeaponChange", true); 
            // isWeaponChange acts as a 0.1 s pulse, with ResetState also clearing isShow, and the
            // blink is forced into Out so any open blink ends.
            Invoke("ResetState", 0.1f);
             
            winkState = WinkState.WinkState_Out;
            winkTimer = 0;
            nextWinkTime = 0.0f;

            CharAnimator.transform.localEulerAngles = Vector3.zero;
        }
        //weapon_type == 0 ,空手刚硬体；
        if (weaponType == 0 && mWeaponAttachment)
            GameObject.Destroy(mWeaponAttachment);                    
   
    }

    public int WeaponResID
    { get { return mWeaponResID; } }    
}

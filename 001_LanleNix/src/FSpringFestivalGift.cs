/*
 * Drives one reward slot on the festival panel in either of two modes: a fixed gift pack with a
 * progress bar, or the daily red packet. Each setItem overload resets the visuals, then picks the
 * button, particle and awarded-badge states from the gift's state. Clicks first require the
 * festival to be open and the state to be claimable, then ask the festival manager to send the
 * claim request; the red packet goes through a two-second shake animation before its request is
 * sent.
 */
using UnityEngine;

public class FSpringFestivalGift : MonoBehaviour
{
    public GameObject btnGetGift;
    public GameObject getNormalState;
    public GameObject getGrayState;
    public GameObject spriteAwarded;
    public UILabel labelAccum;
    public GameObject particle;
    public FSpringFestivalAni shakeAni;
    public UISlider progress;

    private bool isRedPacket = false;
    /// <summary>
    /// Nothing shown here sets this to false, so red-packet claims take the animated path.
    /// </summary>
    private bool isShakeAni = true;
    protocol.CSNewyearGiftpack mGiftDetail;
    protocol.CSNewyearGiftState mGiftState;
    int mGiftId;
    int mAccumCount;

    void Awake()
    {
        if (btnGetGift)
        {
            UIEventListener.Get(btnGetGift).onClick = OnClickGetBtn;
        }
        if (shakeAni)
        {
            shakeAni.Hide();
        }
    }

    public void setItem(protocol.CSNewyearGiftpack giftPack, int accumCount, protocol.CSNewyearGiftpack prevGift)
    {
        if(giftPack == null)
        {
            return;
        }
        if (shakeAni)
        {
            shakeAni.Hide();
        }

        //set member
        this.isRedPacket = false;
        this.mGiftDetail = giftPack;
        this.mAccumCount = accumCount;
        this.mGiftId = giftPack.iGiftpacksId;
        // The server's byte state is cast straight to the enum; values outside the three cases
        // below keep the reset visuals and the click handler from the previous call.
        this.mGiftState = (protocol.CSNewyearGiftState)giftPack.bGiftpacksState;

        if (spriteAwarded)
        {
            spriteAwarded.SetActive(false);
        }
        SetBtnGetState(true);
        if (particle)
        {
            particle.SetActive(false);
        }

        switch (mGiftState)
        {
            case protocol.CSNewyearGiftState.NEWYEAR_CAN_NOT_GET:
                // Before the threshold is reached, tapping the slot shows a tip with the amount
                // needed instead of claiming.
                UIEventListener.Get(btnGetGift).onClick = OnClickGetDetail;
                break;
            case protocol.CSNewyearGiftState.NEWYEAR_CAN_GET:
                UIEventListener.Get(btnGetGift).onClick = OnClickGetBtn;
                if (particle)
                {
                    particle.SetActive(true);
                    ParticleSystem[] allParticleSystem = particle.GetComponentsInChildren<ParticleSystem>();
                    if(allParticleSystem != null && allParticleSystem.Length > 0)
                    {
                        for (int i = 0; i < allParticleSystem.Length; i++)
                        {
                            if (allParticleSystem[i] != null)
                            {
                                allParticleSystem[i].Play();
                            }
                        }
                    }
                }
                break;
            case protocol.CSNewyearGiftState.NEWYEAR_HAVE_GOT:
                // A claimed pack gets the gray button with its collider off, so it cannot be
                // clicked, plus the awarded badge.
                SetBtnGetState(false);
                if (spriteAwarded)
                {
                    spriteAwarded.SetActive(true);
                }
                break;
        }
        if (labelAccum)
        {
            labelAccum.text = giftPack.iGiftNeed.ToString();
            labelAccum.gameObject.SetActive(true);
        }
        if (progress)
        {
            int prevGiftNeed = 0;
            if(prevGift != null)
            {
                prevGiftNeed = prevGift.iGiftNeed;
            }
            // Thresholds must rise from pack to pack; otherwise the range below would be zero or
            // negative, so the method logs and leaves the progress bar as it was.
            if(prevGiftNeed >= giftPack.iGiftNeed)
            {
                FFileLogger.Log("prevGift.iGiftNeed > giftPack.iGiftNeed!!!");
                return;
            }
            if (accumCount - prevGiftNeed <= 0)
            {
                progress.gameObject.SetActive(false);
            }
            else
            {
                // Progress is measured only within this pack's own band; e.g. previous need 10,
                // this need 30 and accumulated 25 give (25 - 10) / (30 - 10) = 0.75, while an
                // accumulated count of 10 or less hides the bar.
                progress.value = (accumCount - prevGiftNeed) / (float)(giftPack.iGiftNeed - prevGiftNeed);
                progress.gameObject.SetActive(true);
                // At 0.99 or more the band counts as filled, so the awarded badge replaces the
                // count label.
                if (progress.value >= 0.99f)
                {
                    spriteAwarded.SetActive(true);
                    labelAccum.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Enabling is done through the collider as well as the sprites, so the gray state also blocks
    /// clicks.
    /// </summary>
    void SetBtnGetState(bool isEnable)
    {
        if (isEnable)
        {
            if (getNormalState)
            {
                getNormalState.SetActive(true);
            }
            if (getGrayState)
            {
                getGrayState.SetActive(false);
            }
        }
        else
        {
            if (getNormalState)
            {
                getNormalState.SetActive(false);
            }
            if (getGrayState)
            {
                getGrayState.SetActive(true);
            }
        }
        if (btnGetGift != null)
        {
            BoxCollider boxCollider = btnGetGift.GetComponent<BoxCollider>();
            if (boxCollider)
            {
                boxCollider.enabled = isEnable;
            }
        }
        
    }

    //这是要显示红包时，调用的
    public void setItem(int giftId, protocol.CSNewyearGiftState redPacketState = protocol.CSNewyearGiftState.NEWYEAR_CAN_NOT_GET)
    {
        // Red-packet mode shows no progress and keeps whatever click handler was last assigned;
        // the button starts disabled and is enabled only in the claimable state.
        this.isRedPacket = true;
        this.mGiftId = giftId;
        this.mGiftState = redPacketState;

        if (shakeAni)
        {
            shakeAni.Hide();
        }
        SetBtnGetState(false);
        if (spriteAwarded)
        {
            spriteAwarded.SetActive(false);
        }
        switch (mGiftState)
        {
            case protocol.CSNewyearGiftState.NEWYEAR_CAN_NOT_GET:
                //红包不显示进度信息 do nothing
                break;
            case protocol.CSNewyearGiftState.NEWYEAR_CAN_GET:
                SetBtnGetState(true);
                break;
            case protocol.CSNewyearGiftState.NEWYEAR_HAVE_GOT:
                if (spriteAwarded)
                {
                    spriteAwarded.SetActive(true);
                }
                break;
        }
    }

    public void OnClickGetBtn(GameObject go)
    {
        if(!FSpringFestivalMgr.Instance.IsSpringFestivalOpen())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700639), 2.0f);
            return;
        }
        if (mGiftState != protocol.CSNewyearGiftState.NEWYEAR_CAN_GET)
        {
            return;
        }
        if (isRedPacket)
        {
            if (isShakeAni)
            {
                AnimationAndDelaySendRedPacket();
            }
            else
            {
                FGameRoot.Instance.springFestivalMgr.HandleGetRedPacketReq();
            }
        }
        else
        {
            if (particle)
            {
                particle.SetActive(false);
            }
            // mGiftDetail is set only by the gift-pack overload, which is also the only place a
            // claimable gift-pack state comes from.
            FGameRoot.Instance.springFestivalMgr.HandleGetGiftReq(mGiftDetail.iGiftpacksId);
        }
    }

    void AnimationAndDelaySendRedPacket()
    {
        if (shakeAni)
        {
            // The request method is passed as the end callback, so it is sent when the two-second
            // shake ends; without shakeAni no request goes out.
            shakeAni.Show(2.0f, FGameRoot.Instance.springFestivalMgr.HandleGetRedPacketReq);
        }
    }

    public void OnClickGetDetail(GameObject go)
    {
        if (!FSpringFestivalMgr.Instance.IsSpringFestivalOpen())
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(700639), 2.0f);
            return;
        }
        // Red packets have no detail tip.
        if(isRedPacket)
        {
            return;
        }
        if (mGiftDetail == null)
        {
            return;
        }
        FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, string.Format(FTableMgr.Instance.GetPopMsgStr(700644), mGiftDetail.iGiftNeed), 2.0f);
    }
}

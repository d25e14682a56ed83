/*
 * Drives one news menu entry. SetNewsInfo stores a news record and its id, and setData writes the
 * title, at most one flag sprite and at most one type icon; it runs from InitMenu or from every
 * Update until it first finds data. The UIToggle's change event recolors the title. A click sends
 * the id to parent objects, as call_ShowNewsById when selected and call_ShowEmpty otherwise. Title
 * colors use NGUI color tags and apply only to the "9lz" service type.
 */
using System;
using UnityEngine;

namespace com.tencent.tplay.ui
{
    internal class CMenuItem : MonoBehaviour
    {
        /// <summary>
        /// Holds the record's iActId; any "item" text is stripped before it is sent upward.
        /// </summary>
        public string sNewsId = string.Empty;
        public UISprite Icon_act;
        public UISprite Icon_gg;
        public UISprite Icon_bb;
        public UISprite Icon_gift;
        public UISprite Flag_new;
        public UISprite Flag_hot;
        public UISprite Flag_xs;
        public UILabel Title;
        private com.tencent.tplay.data.CNewsData mNewsData;

        /// <summary>
        /// Set once setData has a record, so the title and icons are built only once; until then
        /// Update keeps retrying.
        /// </summary>
        private bool blInit;
        public UIToggle toggle;

        /// <summary>
        /// Takes the toggle from the same GameObject, replacing any inspector value, and subscribes
        /// OnSelectChange to its changes.
        /// </summary>
        private void Start()
        {
            toggle = this.gameObject.GetComponent<UIToggle>();
            EventDelegate.Add(toggle.onChange, OnSelectChange);
        }

        /// <summary>
        /// Rebuilds the title for the current toggle state. Example: selected under "9lz" gives
        /// "[fcfcc8]" + name + "[-]"; with an empty color the plain name is used.
        /// </summary>
        public void OnSelectChange()
        {
            if (Title != null)
            {
                if (toggle.value)
                {
                    if (!getSelectColor().Equals(string.Empty))
                    {
                        Title.text = "[" + getSelectColor() + "]" + mNewsData.sName + "[-]";
                    }
                    else
                    {
                        Title.text = mNewsData.sName;
                    }
                }
                else
                {
                    if (!getUnSelectColor().Equals(string.Empty))
                    {
                        Title.text = "[" + getUnSelectColor() + "]" + mNewsData.sName + "[-]";
                    }
                    else
                    {
                        Title.text = mNewsData.sName;
                    }
                }
            }
        }

        /// <summary>
        /// Every "item" substring is removed, so "item12" is sent as "12"; DontRequireReceiver
        /// avoids an error when no parent handles the message.
        /// </summary>
        public void OnClick()
        {
            if (toggle.value)
            {
                this.gameObject.SendMessageUpwards("call_ShowNewsById", this.sNewsId.Replace("item", string.Empty), SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                this.gameObject.SendMessageUpwards("call_ShowEmpty", this.sNewsId.Replace("item", string.Empty), SendMessageOptions.DontRequireReceiver);
            }
        }

        public void InitMenu()
        {
            setData();
        }

        private void Update()
        {
            if (!blInit)
            {
                setData();
            }
        }

        /// <summary>
        /// Without a record this returns without marking init. Once a record exists, blInit is set
        /// before the Title check, so a missing Title means the icons are never set.
        /// </summary>
        private void setData()
        {
            if (null != mNewsData)
            {
                if (blInit)
                {
                    return;
                }

                blInit = true;
                if (null == Title)
                {
                    return;
                }
                // The initial title follows startsActive, not the toggle's current value.
                if (toggle.startsActive)
                {
                    if (!getSelectColor().Equals(string.Empty))
                    {
                        Title.text = "[" + getSelectColor() + "]" + mNewsData.sName + "[-]";
                    }
                    else
                    {
                        Title.text = mNewsData.sName;
                    }
                }
                else
                {
                    if (!getUnSelectColor().Equals(string.Empty))
                    {
                        Title.text = "[" + getUnSelectColor() + "]" + mNewsData.sName + "[-]";
                    }
                    else
                    {
                        Title.text = mNewsData.sName;
                    }
                }

                // All flags are hidden first, then at most one is shown according to iconClass
                // "1", "2" or "3"; Flag_xs is optional.
                this.Flag_hot.gameObject.SetActive(false);
                this.Flag_new.gameObject.SetActive(false);
                if (null != Flag_xs)
                {
                    Flag_xs.gameObject.SetActive(false);
                }

                if (this.mNewsData.iconClass.Equals("1"))
                {
                    this.Flag_hot.gameObject.SetActive(true);
                }
                else if (this.mNewsData.iconClass.Equals("2"))
                {
                    this.Flag_new.gameObject.SetActive(true);
                }
                else if (this.mNewsData.iconClass.Equals("3") && null!=Flag_xs)
                {
                    this.Flag_xs.gameObject.SetActive(true);
                }

                // All icons are hidden first, so at most one type icon is shown; Icon_gift is
                // optional.
                this.Icon_act.gameObject.SetActive(false);
                this.Icon_gg.gameObject.SetActive(false);
                this.Icon_bb.gameObject.SetActive(false);
                if (null != Icon_gift)
                {
                    this.Icon_gift.gameObject.SetActive(false);
                }

                // Outside "fenbevo" an empty title class is given a value from the news type: 1 for
                // activity types and 2 otherwise. This writes to the shared CNewsData object.
                if (!com.tencent.tplay.business.CUserData.user.sServiceType.Equals("fenbevo"))
                {
                    if (this.mNewsData.sTitleClass.Equals(string.Empty))
                    {
                        if (com.tencent.tplay.comm.NewsConfiger.isType(this.mNewsData.sTypeId, com.tencent.tplay.comm.NewsConfiger.TYPE_ACT))
                        {
                            this.mNewsData.sTitleClass = "1";
                        }
                        else
                        {
                            this.mNewsData.sTitleClass = "2";
                        }
                    }
                }

                // "fenbevo" maps 1 activity, 2 gift, 3 bb, 4 gg; other services map 1 activity, 2
                // gg, 3 bb and never show the gift icon.
                if (com.tencent.tplay.business.CUserData.user.sServiceType.Equals("fenbevo"))
                {
                    if (this.mNewsData.sTitleClass.Equals("1"))
                    {
                        this.Icon_act.gameObject.SetActive(true);
                    }
                    else if (this.mNewsData.sTitleClass.Equals("2"))
                    {
                        this.Icon_gift.gameObject.SetActive(true);
                    }
                    else if (this.mNewsData.sTitleClass.Equals("3"))
                    {
                        this.Icon_bb.gameObject.SetActive(true);
                    }
                    else if (this.mNewsData.sTitleClass.Equals("4"))
                    {
                        this.Icon_gg.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (this.mNewsData.sTitleClass.Equals("1"))
                    {
                        this.Icon_act.gameObject.SetActive(true);
                    }
                    else if (this.mNewsData.sTitleClass.Equals("2"))
                    {
                        this.Icon_gg.gameObject.SetActive(true);
                    }
                    else if (this.mNewsData.sTitleClass.Equals("3"))
                    {
                        this.Icon_bb.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Destroys each assigned sprite's GameObject and clears the fields.
        /// </summary>
        private void OnDestroy()
        {
            if (null != Icon_act)
            {
                Destroy(Icon_act.gameObject);
            }
            if (null != Icon_gg)
            {
                Destroy(Icon_gg.gameObject);
            }
            if (null != Icon_bb)
            {
                Destroy(Icon_bb.gameObject);
            }
            if (null != Icon_gift)
            {
                Destroy(Icon_gift.gameObject);
            }
            if (null != Flag_new)
            {
                Destroy(Flag_new.gameObject);
            }
            if (null != Flag_hot)
            {
                Destroy(Flag_hot.gameObject);
            }
            if (null != Flag_xs)
            {
                Destroy(Flag_xs.gameObject);
            }
            Icon_act = null;
            Icon_gg = null;
            Icon_bb = null;
            Icon_gift = null;
            Flag_new = null;
            Flag_hot = null;
            Flag_xs = null;
        }

        public void SetNewsInfo(com.tencent.tplay.data.CNewsData oneNewsData)
        {
            this.sNewsId = oneNewsData.iActId;
            this.mNewsData = oneNewsData;
        }

        /// <summary>
        /// A color tag is returned only for "9lz"; other service types get an empty string, which
        /// makes callers use the plain title.
        /// </summary>
        private string getSelectColor()
        {
            if (com.tencent.tplay.business.CUserData.user.sServiceType.Equals("9lz"))
            {
                return "fcfcc8";
            }
            else
            {
                return string.Empty;
            }
        }

        private string getUnSelectColor()
        {
            if (com.tencent.tplay.business.CUserData.user.sServiceType.Equals("9lz"))
            {
                return "a89573";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}

/*
 * Throttles chosen outgoing message types. Init sets a minimum gap in seconds for each ID, and
 * Check approves a send only if that gap has passed since that ID's last approved send. IDs with
 * no entry, and resends, always pass.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FNetMsgLimiter
{
    public class Item
    {
        public float interval;
        /// <summary>
        /// Starts far in the past so the first send of each type is always allowed.
        /// </summary>
        public float lastTime = -9999f;

        public Item(float interval)
        {
            this.interval = interval;
        }
    }

    /// <summary>
    /// Stays null until Init runs, so calling Check before Init throws.
    /// </summary>
    Dictionary<ushort, Item> items;

	public FNetMsgLimiter() 
    {
    }

    public void Init()
    {
        items = new Dictionary<ushort, Item>();
        items.Add((ushort)CS_MSG.SFX_REQ, new Item(1f)); // Message every 1 sec
        items.Add((ushort)CS_MSG.TALK_REQ, new Item(2f)); // Message every 2 sec
        items.Add((ushort)CS_MSG.PAY_OPENBALANCE_REQ, new Item(1f)); // Message every 1 sec
    }

    public bool Check(SendInfo sendInfo)
    {
        if (sendInfo.isResend)
        {
            return true;
        }

        Item item;
        if (items.TryGetValue(sendInfo.msgID, out item))
        {
            float now = Time.unscaledTime;

            // Example: TALK_REQ with a 2 s gap is approved at t=10, refused at t=11 and approved
            // at t=12. A refused attempt leaves lastTime unchanged, so it does not push the next
            // window back.
            if (now - item.lastTime < item.interval)
            {
                return false;
            }
            else
            {
                item.lastTime = now;
                return true;
            }
        }

        return true;
    }
}

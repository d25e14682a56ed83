/*
 * Chat data holders. FChatRecord keeps one list of messages with a capacity and counters.
 * FChatPlayer holds a participant's id, name, VIP levels and title. FChatInfo holds a message's
 * channel, text, attachments, sender and receiver. The SetData methods let existing instances be
 * refilled in place.
 */
using UnityEngine;
using System.Collections.Generic;
using protocol;

public class FChatRecord
{
	public int maxCnt;
	public int overCnt;
	public int unreadCnt;
	
	public List<FChatInfo> chats = new List<FChatInfo>();

    public FChatRecord(int maxCnt = 0)
	{
		// The counters start at zero and the list starts empty; Clear returns a record to that
		// state but keeps maxCnt.
		this.maxCnt = maxCnt;
	}

	public void Clear()
	{
		overCnt = 0;
		unreadCnt = 0;
		chats.Clear();
	}
}

public class FChatPlayer
{
	public ulong id;
	public string name;
	public sbyte gameVip;
	public sbyte platVip;
	public short quoteCnt;
	public int title;

	public FChatPlayer(ulong id=0, string name=null, sbyte gameVip=0, sbyte platVip=0, int titleID =0)
	{
		this.id = id;
		this.name = name;
		this.gameVip = gameVip;
		this.platVip = platVip;
		this.quoteCnt = 0;
		this.title = titleID;
	}

	/// <summary>
	/// Unlike the constructor, this leaves quoteCnt unchanged when the player is refilled.
	/// </summary>
	public void SetData(ulong id, string name, sbyte gameVip=0, sbyte platVip=0, int titleID = 0)
	{
		this.id = id;
		this.name = name;
		this.gameVip = gameVip;
		this.platVip = platVip;
		this.title = titleID;
	}
}

public class FChatInfo
{
	public short quoteCnt;
	public EChatChn chn;
	public string text;
	public List<ChatAttach> listAttach = new List<ChatAttach>();
	public FChatPlayer sender;
	public FChatPlayer reciver;


	public FChatInfo()
	{

	}

	/// <summary>
	/// Clearing the attachments keeps a reused message from carrying over the previous message's
	/// attachments.
	/// </summary>
	public void SetData(EChatChn chn, string text)
	{
		this.chn = chn;
		this.text = text;
		this.listAttach.Clear();
	}
}

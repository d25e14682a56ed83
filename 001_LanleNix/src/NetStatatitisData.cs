/*
 * Holds one message id with a byte total and a message count, copied as given from the
 * constructor.
 */
using UnityEngine;

public class NetStatatitisData
{
	public 	ushort	msgId;
	public	int		totalBytes;
	public	int		totalCount;
	
	public NetStatatitisData(ushort msgId, int bytes, int count)
	{
		this.msgId			= msgId;
		this.totalBytes		= bytes;
		this.totalCount		= count;
	}
}

/*
 * Builds a GPayRetInfo from a JSON string and logs the input first. The flag is always read, and
 * the remaining fields only when the flag equals eFlag_Succ. Any exception, such as non-numeric
 * text reaching int.Parse, is logged. In that case a fresh instance with flag eFlag_Error is
 * returned instead of the partly filled one.
 */
using System;
using UnityEngine;

public class GPayRetInfo
{
	public eFlag flag = eFlag.eFlag_Error;
	public string transactionID;
	public string productID;
	public int point;
	public int quantity;
	public int roleID;
	public int serverID;
	public string varItem;

	public static GPayRetInfo CreateFromJson(string str)
	{
		GMSDKUtility.logLime("GPayRetInfo", "CreateFromJson", "json = " + str, false);
		GPayRetInfo ret = new GPayRetInfo();
		try
		{
			var jsonObj = SimpleJSON.JSON.Parse(str);
			ret.flag = (eFlag)(int.Parse((string)jsonObj[eKey.flag]));
			// With any other flag, the remaining fields keep their defaults: null strings and zero
			// numbers.
			if(ret.flag == eFlag.eFlag_Succ)
			{
				ret.transactionID = (string)jsonObj[eKey.transactionID];
				ret.productID = (string)jsonObj[eKey.productID];
				ret.varItem = (string)jsonObj[eKey.varItem];
				ret.point = int.Parse((string)jsonObj[eKey.pointAmount]);
				ret.quantity = int.Parse((string)jsonObj[eKey.quantity]);
				ret.roleID = int.Parse((string)jsonObj[eKey.roleID]);
				ret.serverID = int.Parse((string)jsonObj[eKey.serverID]);
			}
			return ret;
		}
		catch (Exception e)
		{
			Debug.LogError("GPayRetInfo json parse error! \n" + e.Message);
		}
		return new GPayRetInfo();
	}
}

using UnityEngine;
using tdrStruct;
using tsf4g_tdr_csharp;
using protocol;
public class FLotteryInfo
{
	/// <summary>
	/// Player info, taken from the LobbyMSG, which is get from DBServer.
	/// Shows the selected items of the player.
	/// </summary>
	public LotteryRoleInfoResult role;

	/// <summary>
	/// Lottery config. match a group of items to a type.
	/// </summary>
	public LotteryCfgInfoResult cfg;

	/// <summary>
	/// Lottery result of the player.
	/// </summary>
	public LotteryResult result;

	/// <summary>
	/// The type of the lottery. 
	/// </summary>
	public LotteryTypeDef curType;

	/// <summary>
	/// The class of the lottery. Determines which type will be choosed.
	/// </summary>
	public LotteryClassDef curClass;

	/// <summary>
	/// There are five types of lottery.
	/// The select result of each item is saved in advance.
	/// </summary>
	public LotteryClassNodeData[] data = new LotteryClassNodeData[5];

	/// <summary>
	/// The middle values of <cfg>.
	/// For get target type more quickly.
	/// </summary>
	public LotteryClassNode[] res = new LotteryClassNode[5];
}

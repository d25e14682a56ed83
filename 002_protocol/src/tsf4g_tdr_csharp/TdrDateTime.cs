using System;

namespace tsf4g_tdr_csharp
{
	/*
	* @brief TDR 日期: 年(16位) 月 日
	*/
	public class TdrDate
	{
		public short nYear;
		public byte bMon;
		public byte bDay;
	}

	/*
	* @brief TDR 时间: 时(16位) 分 秒
	*/
	public class TdrTime
	{
		public short nHour;
		public byte bMin;
		public byte bSec;
	}

	/*
	* @brief TDR 日期时间, 打包成 64 位: 低 32 位为日期 (年 月 日), 高 32 位为时间 (时 分 秒)
	*/
	public class TdrDateTime
	{
		public TdrDate tdrDate = new TdrDate();
		public TdrTime tdrTime = new TdrTime();

		public TdrError.ErrorType toDateTime(out ulong datetime)
		{
			ulong date = (ulong)(ushort)tdrDate.nYear | ((ulong)tdrDate.bMon << 16) | ((ulong)tdrDate.bDay << 24);
			ulong time = (ulong)(ushort)tdrTime.nHour | ((ulong)tdrTime.bMin << 16) | ((ulong)tdrTime.bSec << 24);
			datetime = date | (time << 32);
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

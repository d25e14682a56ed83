/*
 * Holds one member per EquipSchemeOpType case, and packs or unpacks only the member chosen by a
 * selector the caller supplies, since this object stores no selector. select creates a member on
 * first use and keeps it. construct, pack and unpack therefore share one instance per selector.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Union whose members no file of the project names; every selector packs nothing.
	/// </summary>
	public class CSEquipSchemeDataReq
	{
		public CSEquipSchemeQueryReq stEquipSchemeQueryReq;
		public CSEquipSchemeUpdateReq stEquipSchemeUpdateReq;
		public CSEquipSchemeSetReq stEquipSchemeSetReq;
		public CSEquipSchemeUnlockReq stEquipSchemeUnlockReq;

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

		/// <summary>
		/// Any selector outside the four listed cases returns null.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case (long)EquipSchemeOpType.EquipSchemeOpType_Query:
					if (null == this.stEquipSchemeQueryReq)
					{
						this.stEquipSchemeQueryReq = new CSEquipSchemeQueryReq();
					}
					return this.stEquipSchemeQueryReq;
				case (long)EquipSchemeOpType.EquipSchemeOpType_Update:
					if (null == this.stEquipSchemeUpdateReq)
					{
						this.stEquipSchemeUpdateReq = new CSEquipSchemeUpdateReq();
					}
					return this.stEquipSchemeUpdateReq;
				case (long)EquipSchemeOpType.EquipSchemeOpType_Set:
					if (null == this.stEquipSchemeSetReq)
					{
						this.stEquipSchemeSetReq = new CSEquipSchemeSetReq();
					}
					return this.stEquipSchemeSetReq;
				case (long)EquipSchemeOpType.EquipSchemeOpType_Unlock:
					if (null == this.stEquipSchemeUnlockReq)
					{
						this.stEquipSchemeUnlockReq = new CSEquipSchemeUnlockReq();
					}
					return this.stEquipSchemeUnlockReq;
			}
			return null;
		}

		/// <summary>
		/// An unknown selector is not an error: construct returns TDR_NO_ERROR and does nothing.
		/// </summary>
		public TdrError.ErrorType construct(long selector)
		{
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.construct();
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// Pack also creates the chosen member if it is null, then packs it with the clamped
			// cutVer. With an unknown selector nothing is written and TDR_NO_ERROR is returned.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.pack(ref destBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}

		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			// The caller must pass the selector used when packing, or the bytes are read as
			// another member's layout. For example, the Query member reads nothing while the Set
			// member reads one Int32.
			tsf4g_csharp_interface o = select(selector);
			if (null != o)
			{
				return o.unpack(ref srcBuf, cutVer);
			}
			return TdrError.ErrorType.TDR_NO_ERROR;
		}
	}
}

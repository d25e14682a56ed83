/*
 * Keeps a single static CUserInfoData shared by every instance; setUserInfo copies seven fields
 * from the given object into it.
 */
using com.tencent.tplay.data;


namespace com.tencent.tplay.business
{
	class CUserData
	{
		public CUserData ()
		{
		
		}
		public static CUserInfoData user = new CUserInfoData ();

		public void setUserInfo(CUserInfoData u){
			user.strOpenId 	= u.strOpenId;
			user.sServiceType = u.sServiceType;
			user.acctype 	= u.acctype;
			user.platid 	= u.platid;
			user.iNumPerPage 	= u.iNumPerPage;
			user.iPage 		= u.iPage;
			user.iNewsType 	= u.iNewsType;
		}
	}
}

/*
 * Builds a data manager by passing the config's length and ASCII bytes to Init. It returns null
 * instead of a half-initialised manager when Init fails.
 */
using IIPSMobile;

namespace IIPSMobile
{
public class IIPSMobileData
{
	public IIPSMobileData()
	{	
	}

	public IIPSMobileDataMgrInterface CreateDataMgr(string config)
	{
		IIPSMobileDataManager ret = new IIPSMobileDataManager();
		bool bret = ret.Init((uint)config.Length, System.Text.Encoding.ASCII.GetBytes(config));
		if (!bret)
		{
			return null;
		}
		return ret;
	}
}

}

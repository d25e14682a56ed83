namespace com.tencent.tplay.data
{
	/// <summary>
	/// One news item as GetNewsInfo parses it; every field keeps the reply's text. sTypeId is the
	/// news type id the item was listed under.
	/// </summary>
	public class CNewsData
	{
		public string sTypeId = string.Empty;
		public string iActId = string.Empty;
		public string sName = string.Empty;
		public string sDesc = string.Empty;
		public string sImgUrl = string.Empty;
		public string iconClass = string.Empty;
		public string sTitleClass = string.Empty;
		public string sDetailUrl = string.Empty;
		public string dtShowBegTime = string.Empty;
		public string dtShowEndTime = string.Empty;
		public string sNotice = string.Empty;
	}
}

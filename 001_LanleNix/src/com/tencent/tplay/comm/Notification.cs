namespace com.tencent.tplay.comm
{
	/// <summary>
	/// What NotificationCenter hands to an observer's method: the data given with the post.
	/// </summary>
	public class Notification
	{
		public object data;

		public Notification( object data )
		{
			this.data = data;
		}
	}
}

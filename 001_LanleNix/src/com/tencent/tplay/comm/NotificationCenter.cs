namespace com.tencent.tplay.comm
{
	using System.Collections.Generic;

	using UnityEngine;

	/// <summary>
	/// Name-keyed messages between the news views and their hosts. An observer registers a name
	/// and gets a posted notification through the method of that name (SendMessage), which takes
	/// either nothing or the Notification. Destroyed observers are dropped when met.
	/// </summary>
	public class NotificationCenter
	{
		/// <summary>
		/// Whether the news dialog is open.
		/// </summary>
		public static bool blNewsOpen = false;

		/// <summary>
		/// Whether the comment (pop) news view is open.
		/// </summary>
		public static bool blPLNewsOpen = false;

		private static NotificationCenter defaultCenter;

		private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

		public static NotificationCenter DefaultCenter()
		{
			if( defaultCenter == null )
			{
				defaultCenter = new NotificationCenter();
			}
			return defaultCenter;
		}

		/// <summary>
		/// An observer is registered once per name.
		/// </summary>
		public void AddObserver( Component observer, string name )
		{
			if( observer == null || string.IsNullOrEmpty( name ) )
			{
				return;
			}
			List<Component> list;
			if( !observers.TryGetValue( name, out list ) )
			{
				list = new List<Component>();
				observers[ name ] = list;
			}
			if( !list.Contains( observer ) )
			{
				list.Add( observer );
			}
		}

		public static void RemoveObserver( Component observer, string name )
		{
			List<Component> list;
			if( name != null && DefaultCenter().observers.TryGetValue( name, out list ) )
			{
				list.Remove( observer );
			}
		}

		/// <summary>
		/// Drops every observer of every name.
		/// </summary>
		public static void Clean()
		{
			DefaultCenter().observers.Clear();
		}

		public void PostNotification( Component sender, string name, object data )
		{
			List<Component> list;
			if( name == null || !observers.TryGetValue( name, out list ) )
			{
				return;
			}
			Notification notification = new Notification( data );
			// A copy, as an observer may add or remove observers while it is called.
			foreach( Component observer in list.ToArray() )
			{
				if( observer == null )
				{
					list.Remove( observer );
					continue;
				}
				observer.SendMessage( name, notification, SendMessageOptions.DontRequireReceiver );
			}
		}
	}
}

namespace com.tencent.tplay.tools
{
	using System.Collections.Generic;
	using System.Text.Json;

	/// <summary>
	/// Reads JSON into plain objects: an object becomes Dictionary&lt;string, object&gt;, an array
	/// List&lt;object&gt;, a whole number long, another number double, and strings, booleans and
	/// null stay themselves.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// Null when the text is not JSON.
		/// </summary>
		public static object Deserialize( string json )
		{
			if( json == null )
			{
				return null;
			}
			try
			{
				using( JsonDocument doc = JsonDocument.Parse( json ) )
				{
					return ToObject( doc.RootElement );
				}
			}
			catch( JsonException )
			{
				return null;
			}
		}

		private static object ToObject( JsonElement element )
		{
			switch( element.ValueKind )
			{
				case JsonValueKind.Object:
					Dictionary<string, object> obj = new Dictionary<string, object>();
					foreach( JsonProperty property in element.EnumerateObject() )
					{
						obj[ property.Name ] = ToObject( property.Value );
					}
					return obj;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach( JsonElement item in element.EnumerateArray() )
					{
						list.Add( ToObject( item ) );
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					long whole;
					if( element.TryGetInt64( out whole ) )
					{
						return whole;
					}
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}

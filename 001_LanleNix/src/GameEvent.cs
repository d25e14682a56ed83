/// <summary>
/// An IEvent whose uint key and two untyped object parameters are set once in the constructor and
/// exposed only through getters.
/// </summary>
public class GameEvent : IEvent
{
    private uint key;
    private object param1;
    private object param2;

    public GameEvent(uint k, object p1, object p2)
    {
        key = k;
        param1 = p1;
        param2 = p2;
    }

	public uint GetKey()
	{
		return key;
	}

	public object GetParam1()
	{
		return param1;
	}

	public object GetParam2()
	{
		return param2;
	}
}

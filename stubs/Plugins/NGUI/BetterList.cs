// Stand-in for NGUI's BetterList<T> (the game's UI plug-in): a list whose buffer can be read and written in place.
public class BetterList<T>
{
	public T[] buffer = new T[0];
	public int size;
}

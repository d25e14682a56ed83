// Stand-in for NGUI's UIDrawCall (the game's UI plug-in): the batch a panel draws; nothing is drawn, so none exist.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping { None }

	public int renderQueue;

	// Frees the unused batches: there are none.
	public static void ReleaseInactive()
	{
	}
}

// Stand-in for NGUI's UIGeometry (the game's UI plug-in): a widget's vertices; nothing is drawn, so it stays empty.
using UnityEngine;

public class UIGeometry
{
	public readonly BetterList<Vector3> verts = new BetterList<Vector3>();
}

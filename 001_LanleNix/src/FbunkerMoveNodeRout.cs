/*
 * Holds a list of FBunkerMoveNodeList plus integer GroupId and LevelIdx.
 */
using System.Collections.Generic;
using UnityEngine;

public class FbunkerMoveNodeRout
{
	public List<FBunkerMoveNodeList> RoutList;

	public int GroupId;

	public int LevelIdx;
}

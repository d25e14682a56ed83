/*
 * Pairs a list of FBunker with a list of FBunkerMoveNode.
 */
using System.Collections.Generic;
using UnityEngine;

public class FBunkerMoveNodeList
{
	public List<FBunker> bunkerList;

	public List<FBunkerMoveNode> RoutList;
}

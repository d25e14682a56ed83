/*
 * Holds a transform, a float distance and an FBunker reference.
 */
using UnityEngine;

public class FBunkerMoveNode
{
	public Transform NodeTransform;

	public float Distance;

	public FBunker OwnedBunker;
}

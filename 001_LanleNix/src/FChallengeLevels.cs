/*
 * Holds the sub-level array, the passed index and a TssSdtInt counter exposed as an int. Init
 * resets all three.
 */
using UnityEngine;

public class FChallengeLevels
{
	private TssSdtInt _addLvNum;

	public FChallengeLevels()
	{
		Init ();
	}

	public FSubLevel[] levels;

	public int passedIdx = -1;

	public int addLvNum
	{
		get { return _addLvNum; }
		set { _addLvNum = value; }
	}

	public void Init()
	{
		levels = new FSubLevel[1];
		passedIdx = -1;
		_addLvNum = 0;
	}
	
}

/*
 * Per-stage battle tallies for score, headshots and multikills. Clear returns every field to the
 * zero state the constructor sets.
 */
using UnityEngine;

public class FChallengeStageBattleData {

	public int		score;
	public int		headshotNum;
	public int		headshotScore;
	public int		maxMultikillNum;
	public int		multikillScore;

	public FChallengeStageBattleData()
	{
		headshotNum = 0;
		headshotScore = 0;
		maxMultikillNum = 0;
		multikillScore = 0;
		score = 0;
	}

	public void Clear()
	{
		headshotNum = 0;
		headshotScore = 0;
		maxMultikillNum = 0;
		multikillScore = 0;
		score = 0;
	}
}

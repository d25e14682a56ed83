/*
 * Two cutscene kinds with explicit values: GameEnd 0 and Event 1.
 */
using UnityEngine;

public enum CutscenesType
{
	CutscenesType_GameEnd=0,    		//关卡胜败过渡
	CutscenesType_Event=1,      		//【运镜段落】
}

/*
 * Shows, hides or destroys two scene object groups that are set in the inspector, based on the
 * graphic level from FSystemSetting, when the component wakes. At LOW both groups are destroyed.
 * At MIDDLE only the low group is shown, and at any other level both groups are shown.
 */
using UnityEngine;

/// <summary>
/// 根据场景游戏对象
/// </summary>
public class FSceneLOD : MonoBehaviour
{
    public GameObject[] lowLODObjects;

    public GameObject[] middleLODObjects;

    void Awake()
    {
        ChangeSceneLOD();
    }
    //设置场景游戏对象LOD
    public void ChangeSceneLOD()
    {
        EGraphicLevel tempLevel = FSystemSetting.GetGraphicLevel();

        if(tempLevel == EGraphicLevel.LOW)
        {
            ToggleObjects(lowLODObjects, false, true);
            ToggleObjects(middleLODObjects, false, true);

            // Clearing the arrays makes any later ChangeSceneLOD call skip these groups, because
            // ToggleObjects returns early on null.
            lowLODObjects = null;
            middleLODObjects = null;
        }
        else if (tempLevel == EGraphicLevel.MIDDLE)
        {
            ToggleObjects(lowLODObjects, true);
            ToggleObjects(middleLODObjects, false);
        }
        else
        {
            ToggleObjects(lowLODObjects, true);
            ToggleObjects(middleLODObjects, true);
        }
    }

	public void ToggleObjects(GameObject[] objs, bool bActive, bool needDestroy = false)
	{
		if (objs == null) {
			return;
		}

		for (int i = 0; i < objs.Length; ++i)
		{
			GameObject tempObj = objs[i];

			if (null != tempObj)
			{
				if (!bActive)
				{
                    // Destruction happens only on the deactivate path, so needDestroy has no
                    // effect when bActive is true.
                    if(needDestroy)
                    {
                        GameObject.Destroy(tempObj);
                    }
                    else
                    {
                        tempObj.SetActive(false);
                    }
				}
				else if (!tempObj.activeInHierarchy)
				{
					tempObj.SetActive(true);
				}
			}
		}
	}
}

/*
 * A slot button that turns a click into a front-end state change, chosen by its Index. An Index of
 * zero or below opens the player upgrade state. A positive Index reads entry Index-1 of the active
 * lansquenet list: a GID of zero or below opens storage selection for that slot, and any other GID
 * opens the lansquenet upgrade state for it.
 */
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class LansquenetItemBtn : MonoBehaviour {

    public int Index = 0;

	void Start () {
	}

    void OnClickSwitchCharactor()
    {
        if (Index <= 0)
        {
            FFEStateManager.Instance.ReplaceState(typeof(FFEPlayerUpgradeState));
            return;
        }
           
        List<int> lansList = FLansquenetManager.Instance.GetActiveLansList();

        // An Index past the end of the list does nothing; for example, Index 3 with a two-entry
        // list gives 2 >= 2 and returns.
        if (Index - 1 >= lansList.Count)
            return;

        int lansGID = lansList[Index - 1];

        if (lansGID <= 0)
        {   
            // The empty slot's zero-based position is stored before storage opens, so the chosen
            // lansquenet can be placed into it.
            FLansquenetManager.Instance.nowEnterPlayIndex = Index - 1;

            StorageStatePare param = new StorageStatePare();
            param.SetStorageStatePare(STORAGE_STATE.STATE_LANSQUENET, 0, SelectMode.SelectModeMajor);

            FFEStateManager.Instance.ReplaceState(typeof(FFEStorageState), param);
            return;
        }

        FLansquenetManager.Instance.DisplayLansquenetGID = lansList[Index - 1];

        FFEStateManager.Instance.ReplaceState(typeof(FFELansquenetUpgradeState));
    }

}

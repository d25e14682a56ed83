using System.Reflection;
using UnityEngine;

namespace LanleNix.Tests.Battle
{
    // The game reaches its tables through FGameRoot.Instance.tableMgr. Booting the whole root
    // starts every subsystem (SDKs, resources, network); the battle tests need only the table
    // manager, so they put a root in place that holds one, on an object the player loop leaves
    // alone.
    static class BattleTables
    {
        public static FTableMgr Get()
        {
            FieldInfo instance = typeof(FGameRoot).GetField("mInstance", BindingFlags.NonPublic | BindingFlags.Static);
            FGameRoot root = (FGameRoot)instance.GetValue(null);
            if (root == null)
            {
                GameObject go = new GameObject("_GameRoot");
                go.SetActive(false);
                root = go.AddComponent<FGameRoot>();
                instance.SetValue(null, root);
            }
            if (root.tableMgr == null)
            {
                root.tableMgr = new FTableMgr();
            }
            return root.tableMgr;
        }
    }
}

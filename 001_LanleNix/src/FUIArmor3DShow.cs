/*
 * Puts 3D models of the current armor scheme onto body sockets. UpdateCharacter3DArmor walks the
 * scheme and passes each armor's resource id to OnEquipPartArmor. That method looks up the config,
 * maps the config's type to a socket, loads and instantiates the model, and parents it there in
 * place of earlier children. dicPartShowType keeps the id last requested per type, so the same id
 * is not loaded twice for a part.
 */
using tdrStruct;
using UnityEngine;

public class FUIArmor3DShow : MonoBehaviour
{
    public Transform headSocket;
    public Transform chestSocket;
    public Transform handSocket;
    public Transform limbsSocket;
    public Transform footSocket;

    /// <summary>
    /// Keyed by the config's nType, holding the last resource id requested for that part.
    /// </summary>
    protected System.Collections.Generic.Dictionary <int, int> dicPartShowType = new System.Collections.Generic.Dictionary<int, int>();   //装备部位 - 装备ID
	
	//updata 3D UI.
    public  void UpdateCharacter3DArmor()
    {
        System.Collections.Generic.List<ArmorInfo> currentArmorScheme = ArmorDataSource.Instance.GetCurArmorScheme();
        if (currentArmorScheme == null || currentArmorScheme.Count <= 0)
        {
            // An empty or missing scheme changes nothing, so models already on the sockets stay.
            return;
        }
        for (int i = 0, count = currentArmorScheme.Count; i < count; i++)
        {
            if (currentArmorScheme[i] == null)
            {
                continue;
            }
            //装载
            OnEquipPartArmor(currentArmorScheme[i].ResId);
        }
    }

	/// <summary>
	/// 穿装备
	/// </summary>
	/// <param name="resID">装备ID</param>
	protected void OnEquipPartArmor(int resID)
    {
        // Id 0 and ids missing from resArmorSysCfg leave the socket as it is.
        if (resID == 0)
        {
            return;
        }
        ResArmorSystem armorResCfg = FTableMgr.Instance.resArmorSysCfg.FindRecord(resID);
        if (armorResCfg == null)
        {
            return;
        }
		int type = armorResCfg.nType;
		if (dicPartShowType.ContainsKey(type))
		{
			// The same id for the same part returns early, so a repeated update does not reload
			// the model.
			if (dicPartShowType[type] == resID)
				return;
			dicPartShowType[type] = resID;
		}
		else //save
		{
			dicPartShowType.Add(type, resID);
		}
		
        Transform partTransform = GetPartTransform(type);
        if (partTransform == null)
        {
            return;
        }
        string modelPath = FTableMgr.BytesToString(ref armorResCfg.sz3DModelPath);
        if (string.IsNullOrEmpty(modelPath))
        {
            // An empty model path hides the socket instead of loading anything.
            partTransform.gameObject.SetActive(false);
        }
        else
        {
            FLoadReq req = FResourceMgr.CreateLoadReq(modelPath, ELoadResType.Default, null, null);
            FResourceMgr.Instance.Load(req, false);
            // The asset is read right after Load with false, so a null asset returns without
            // touching the socket.
            if (req == null || req.asset == null)
            {
                return;
            }
            GameObject model = Instantiate(req.asset) as GameObject;
            if (model == null)
            {
                return;
            }
            // Earlier models under the socket are removed before the new child is attached.
            for (int c = partTransform.childCount - 1; c >= 0; c--)
                Destroy(partTransform.GetChild(c).gameObject);
            model.transform.parent = partTransform;
            // A zero local position places the model at the socket's origin.
            model.transform.localPosition = Vector3.zero;
            model.gameObject.SetActive(true);
            partTransform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 获得装备部位的transform
    /// </summary>
    /// <param name="type">装备类型</param>
    /// <returns></returns>
    public Transform GetPartTransform(int type)
    {
        // Type 3 maps to limbs and type 4 to hand, which is not the field order. Other types give
        // null, and the caller then returns.
        Transform partTransform = null;
        switch (type)
        {
            case 1:
                partTransform = headSocket;
                break;
            case 2:
                partTransform = chestSocket;
                break;
            case 3:
                partTransform = limbsSocket;
                break;
            case 4:
                partTransform = handSocket;
                break;
            case 5:
                partTransform = footSocket;
                break;
            default:
                break;
        }
        return partTransform;
    }
}

/*
 * Turns path strings into load requests and loads the named Unity assets, scenes, images and
 * binary tables from Resources or from asset bundles, and groups soldier and vehicle table records
 * by unit type. FLoadReq.Parse reads an optional "$(source)" prefix and the AutoBuildConfig mode,
 * then sets where the asset comes from plus its bundle and asset names. FResourceMgr carries out a
 * request synchronously, as a coroutine or as a level load, keeping small caches of assets and
 * textures. InstanceInit must run before any bundle load, since it sets up the shared
 * FBundleHelper. FUnitTypeHelper builds per-unit-type lists either from a whole table or from a
 * level's random type set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;

/// <summary>
/// 资源管理器
/// </summary>
public class FResourceMgr : MonoBehaviour
{
	public static FResourceMgr Instance
	{
		// Returns the component held by FGameRoot rather than a static field, so it works only
		// once FGameRoot exists.
		get { return FGameRoot.Instance.resourceMgr; }
	}

	public void InstanceInit()
	{
		Init();
	}

	/// <summary>
	/// Returns null for a null or empty path; resType and path are set before Parse because Parse
	/// reads both.
	/// </summary>
	public static FLoadReq CreateLoadReq(string path, ELoadResType resType=ELoadResType.Normal, object param1=null, object param2=null)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}

		FLoadReq req = new FLoadReq();
		req.resType = resType;
		req.path = path;
		req.Parse(param1, param2);
		return req;
	}

	/// <summary>
	/// Shared by every bundle load and level load; Init must be called on it before use.
	/// </summary>
	FBundleHelper bundleHelper = new FBundleHelper();
    /// <summary>
    /// Last level-load operation, exposed through GetProcess for progress polling.
    /// </summary>
    AsyncOperation curOper = null;
	/// <summary>
	/// Both table bundles stay open across LoadXmlBin calls until UnloadXmlBin; tables are split
	/// between them by first letter.
	/// </summary>
	AssetBundle xmlbinBundleA2R;
	AssetBundle xmlbinBundleS2Z;

	/// <summary>
	/// Maps a bundle name to one loaded asset, ignoring case, so a later cached request for a
	/// different asset in the same bundle gets the first asset stored.
	/// </summary>
	Dictionary<string, UnityEngine.Object> bundleCache = new Dictionary<string, UnityEngine.Object>(StringComparer.OrdinalIgnoreCase);

	void Init()
	{
		bundleHelper.Init();
	}

	/// <summary>
	/// 简易加载接口
	/// </summary>
	public UnityEngine.Object Load(string formatPath, ELoadResType resType=ELoadResType.Normal)
	{
		// Returns null when the path is empty or nothing was loaded.
		FLoadReq loadReq = CreateLoadReq(formatPath, resType);
		if (loadReq != null)
		{
			Load(loadReq);
			return loadReq.asset;
		}

		return null;
	}

	public void Load(FLoadReq loadReq, bool addToCache = false)
	{
		if (loadReq == null)
		{
			return;
		}

		// The cache is consulted and filled only when addToCache is true.
		if (loadReq.loadFrom == ELoadFromType.AssetBundle)
		{
			if (addToCache && bundleCache.ContainsKey(loadReq.bundleName))
			{
				loadReq.asset = bundleCache[loadReq.bundleName];
				return;
			}

			AssetBundle bundle = bundleHelper.Load(loadReq.bundleName);
			if (bundle != null)
			{
				loadReq.asset = bundle.Load(loadReq.assetName);
				// Unload(false) frees the bundle but keeps the asset just loaded from it alive.
				bundle.Unload(false);
				if (addToCache && !bundleCache.ContainsKey(loadReq.bundleName))
				{
					bundleCache.Add(loadReq.bundleName, loadReq.asset);
				}
			}
		}
		else if (loadReq.loadFrom == ELoadFromType.Resources)
		{
			// Uses loadPath, the path without any "$(...)" prefix; if loadFrom is neither case,
			// asset is left unchanged.
			loadReq.asset = Resources.Load(loadReq.loadPath);
		}
	}
	public TextAsset LoadXmlBin(string tableName)
	{
        StackTrace st = new StackTrace(true);
        string dstr = st.ToString();

        // In either bundle mode both table bundles are opened once and kept; failing to open
        // either one returns null, even for a table held in the other.
        if (AutoBuildConfig.AUTO_BUILD_MODE_NORMAL_AB || AutoBuildConfig.AUTO_BUILD_MODE_ALL_AB)
        {
			if (xmlbinBundleA2R == null)
			{
				xmlbinBundleA2R = bundleHelper.Load("XmlBinA2R");
				if (xmlbinBundleA2R == null)
				{
					FFileLogger.LogError("LoadXmlBin failed: " + FGlobalConfig.DownloadDir() + "/XmlBinA2R");
					return null;
				}
			}
			if (xmlbinBundleS2Z == null)
			{
				xmlbinBundleS2Z = bundleHelper.Load("XmlBinS2Z");
				if (xmlbinBundleS2Z == null)
				{
					FFileLogger.LogError("LoadXmlBin failed: " + FGlobalConfig.DownloadDir() + "/XmlBinS2Z");
					return null;
				}
			}
			// Same split as FLoadReq.Parse: a first letter of A–R in either case goes to A2R,
			// anything else (S–Z, digits, "_") to S2Z; e.g. "Item" → A2R, "Skill" → S2Z. An empty
			// name throws IndexOutOfRangeException here.
			if ((tableName[0] >= 'A' && tableName[0] <= 'R') || (tableName[0] >= 'a' && tableName[0] <= 'r'))
            {
                return xmlbinBundleA2R.Load(tableName) as TextAsset; 
            }
            else
            {
                return xmlbinBundleS2Z.Load(tableName) as TextAsset;
            }
        }
        else
        {
		    return Resources.Load<TextAsset>("Bin/" + tableName);
        }
	}

	/// <summary>
	/// Unload(true) also destroys the TextAssets already taken from these bundles, so callers must
	/// be done with them; nulling the fields makes the next LoadXmlBin reopen the bundles.
	/// </summary>
	public void UnloadXmlBin()
	{
        StackTrace st = new StackTrace(true);
        string dstr = st.ToString();
        if (xmlbinBundleA2R != null)
        {
            xmlbinBundleA2R.Unload(true);
            xmlbinBundleA2R = null;
        }
        if (xmlbinBundleS2Z != null)
        {
            xmlbinBundleS2Z.Unload(true);
            xmlbinBundleS2Z = null;
        }
    }

	public IEnumerator LoadAsync(FLoadReq loadReq)
	{
		//load from bundle first
		if(loadReq.loadFrom == ELoadFromType.AssetBundle)
		{
			AssetBundle bundle = bundleHelper.Load(loadReq.bundleName);
			if(bundle!=null){

				// Only an asset of type GameObject is requested; if the bundle fails to open,
				// asset stays null.
				AssetBundleRequest request = bundle.LoadAsync(loadReq.assetName, typeof(GameObject));
				yield return request;
				loadReq.asset = request.asset;
				
				// The bundle is released only after the request has finished, keeping the loaded
				// asset.
				bundle.Unload(false);
			}
		}
		else if (loadReq.loadFrom == ELoadFromType.Resources)
		{
			ResourceRequest request = Resources.LoadAsync(loadReq.loadPath);
			yield return request;
			loadReq.asset = request.asset;
		}
	}

	public void LoadLevel(FLoadReq loadReq)
	{
		// Runs on this MonoBehaviour; progress is read through GetProcess while the coroutine
		// runs.
		StartCoroutine(LoadLevelAsync(loadReq));
	}

	public IEnumerator LoadLevelAsync(FLoadReq loadReq)
	{
        FFileLogger.Important("LoadLevelAsync:"+loadReq.assetName);
		if (loadReq.loadFrom == ELoadFromType.AssetBundle)
		{
			WWW www = bundleHelper.LoadAsync(loadReq.bundleName);
			yield return www;
		
            // On a download error the level is still loaded by name, which succeeds only for
            // scenes available without the bundle.
            if(!string.IsNullOrEmpty(www.error))
            {
                FFileLogger.LogError("LoadLevelAsync www error:" + loadReq.bundleName);
				FFileLogger.LogError("LoadLevelAsync www error msg:" + www.error);
                curOper = Application.LoadLevelAsync(loadReq.assetName);
                yield return curOper;
            }
            else
            {
                FFileLogger.Important("LoadLevelAsync: in else: " + loadReq.assetName);
                // Reading assetBundle makes the bundle's scene visible to LoadLevelAsync; the
                // bundle is unloaded only after the level finishes. If it is null, no level load
                // starts and curOper keeps its old value.
                AssetBundle bundle = www.assetBundle;
                if (bundle != null)
                {
                    curOper = Application.LoadLevelAsync(loadReq.assetName);
                    yield return curOper;
                    bundle.Unload(false);
                    bundle = null;
                    www = null;
                }
                else
                {
                    FFileLogger.LogError("LoadLevelAsync www.assetBundle is null :" + loadReq.bundleName);
                }
            }

		}
		else
		{
			curOper = Application.LoadLevelAsync(loadReq.assetName);
			yield return curOper;
		}

	}

	/// <summary>
	/// Null before the first level load, and during a bundle download it still returns the previous
	/// load's operation.
	/// </summary>
	public AsyncOperation GetProcess()
	{
		return curOper;
	}

	/// <summary>
	/// Leaves the two table bundles open; UnloadXmlBin releases those.
	/// </summary>
	public void UnLoadCaches()
	{
		bundleCache.Clear();
		bundleHelper.UnLoadAll();
		texCache.Clear();
	}

	Dictionary<string, Texture> texCache = new Dictionary<string, Texture>();

	public Texture2D LoadImage(string path)
	{
		Texture2D tex = null;

		string ext = System.IO.Path.GetExtension(path);
		// GIF files are decoded through GifHelper with frame index 0; other files are read whole
		// and decoded by Texture2D.LoadImage, which resizes the 1x1 placeholder to the image.
		if (!string.IsNullOrEmpty(ext) && ext.ToLower() == ".gif")
		{
			System.IO.FileStream fileStream = System.IO.File.Open(path, System.IO.FileMode.Open);
			if (fileStream != null)
			{
				tex = GifHelper.GifToTexture(fileStream, 0);
				fileStream.Close();
			}
		}
		else
		{
			System.IO.FileStream fileStream = System.IO.File.Open(path, System.IO.FileMode.Open);
			if (fileStream != null)
			{
				tex = new Texture2D(1, 1, TextureFormat.RGBA32, false);
				byte[] btTmp = new byte[fileStream.Length];
				fileStream.Read(btTmp, 0, (int)fileStream.Length);
				fileStream.Close();

				// A failed decode yields null instead of the placeholder texture.
				if (!tex.LoadImage(btTmp))
				{
					tex = null;
				}
			}
		}

		return tex;
	}

	public void LoadTexture(UITexture uiTex, string src)
	{
		if (uiTex == null)
		{
			return;
		}
		Texture tex = LoadTexture(src);
		// With no current texture the result is assigned directly, even when it is null.
		if (uiTex.mainTexture == null)
		{
			uiTex.mainTexture = tex;
		}
		else if (tex != null)
		{
			// An existing texture is replaced while the widget is disabled, so its OnDisable and
			// OnEnable run around the change.
			uiTex.enabled = false;
			uiTex.mainTexture = tex;
			uiTex.enabled = true;
		}
		else
		{
			// A failed load clears the texture shown before.
			uiTex.mainTexture = null;
		}
	}


	public Texture LoadTexture(string src)
	{
		if (string.IsNullOrEmpty(src))
		{
			return null;
		}

		Texture tex = null;
		// Keyed by the exact src string, case-sensitive, unlike bundleCache.
		if(texCache.TryGetValue(src,out tex))
		{
			return tex;
		}

		FLoadReq loadreq = CreateLoadReq(src);
		FResourceMgr.Instance.Load(loadreq);

		if(loadreq != null && loadreq.asset != null)
		{
			tex = loadreq.asset as Texture;
			// Only textures under 16000 pixels are cached: 120×120 = 14400 is kept, 128×128 =
			// 16384 is reloaded on every call.
			if(tex.height*tex.width < 16000)
			{
				texCache.Add(src, tex);
			}
		}

		return tex;
	}

    /// <summary>
    /// 简单加载资源
    /// </summary>
    /// <returns>The load object.</returns>
    /// <param name="path">Path.</param>
    /// 
    public GameObject GetLoadObject(string path)
    {
        // Logs and returns null for an empty path or a failed load; the cast throws
        // InvalidCastException when the asset is not a GameObject.
        FLoadReq req = CreateLoadReq(path);

        if (req == null)
        {
            FDebug.LogError("FLoadReq is null");
            return null;
        }
        Load(req);

        if (req.asset == null)
        {
            FDebug.LogError("loadreq.asset is null");
            return null;
        }

        return (GameObject)req.asset;
    }
}

/// <summary>
/// One load request: Parse fills the routing fields from path and resType, and a Load method of
/// FResourceMgr writes the result into asset.
/// </summary>
public class FLoadReq
{
	public ELoadResType resType;	//资源类型标识
	public string path;				//实际被加载的路径
	public bool isScene;

	/// <summary>
	/// Defaults to Resources and changes to AssetBundle only by the mode rules in Parse.
	/// </summary>
	public ELoadFromType loadFrom;
	public string loadPath;		//加载的路径，是除去参数后的路径

	/// <summary>
	/// Set only when loadFrom is AssetBundle.
	/// </summary>
	public string bundleName;
	public string assetName;
	
	public UnityEngine.Object asset;

	/// <summary>
	/// Indexed by (int)ELoadResType, so its order must match the enum; {0} is the path with '/'
	/// turned into '_', {1} is param1.
	/// </summary>
	static string[] typeMap;

    public static void InitBundleNameMap()
    {
        typeMap = new string[]{
            "{0}",               // Normal,			//Bundle目录到项目路径一致
            "PreBundle_{0}",    // PreBundle,		//预加载bundle
            "XmlBin",           // XmlBin,			//xmlbin
            "Section{1}_Scenes",// Section_Scene,	
            "Section{1}_Prefabs",// Section_Prefabs	//分块预览路径
            "{0}",				// MP_Scene			//仅场景
            "{0}",				// NpcHeadPaint,
            "{0}",				// SoliderHeadPaint,
            "{0}",				// SetupHeadUI,
            "{0}",              // Setupmainui
            "{0}"               // Setupmainuitexture
        };
    }

	/// <summary>
	/// 路径到bundle名
	/// </summary>
	public static string PathToBundleName(string path,ELoadResType type, object param1=null,object param2=null)
	{
		// Filled lazily on first use.
		if(typeMap==null){
			InitBundleNameMap();
		}
        // Section_Scene uses only the directory: "Scenes/Sec1/map" gives "Scenes_Sec1".
        if (type == ELoadResType.Section_Scene)
        {
            string dirName = System.IO.Path.GetDirectoryName(path);
            dirName = dirName.Replace('/', '_');
            return dirName;
        }
        else
        {
            string _path = path.Replace('/', '_');
            // E.g. "UI/Main" gives "UI_Main" for Normal and "PreBundle_UI_Main" for PreBundle;
            // Section_Prefabs with param1 = 3 gives "Section3_Prefabs". Parse builds its own names
            // and uses "Pre_" instead.
            return string.Format(typeMap[(int)type], _path, param1, param2);
        }
	}

	//解析路径对应 路径信息
	public void Parse(object param1 = null, object param2 = null)
	{
		// Only Section_Scene and MP_Scene count as scenes; Normal_Scene does not.
		isScene = (resType == ELoadResType.Section_Scene || resType == ELoadResType.MP_Scene);

		loadFrom = ELoadFromType.Resources;
		loadPath = path;
		try
		{
			// GetFileName throws on invalid path characters; the early return then leaves
			// Resources routing with no bundle name.
			assetName = System.IO.Path.GetFileName(path);
		}
		catch (System.Exception ex)
		{
			FDebug.LogError("Resource LoadReq Parse path failed: " + path + "   exception: " + ex.Message);
			return;
		}

		string from = "null";
		// "$(AB:ui_common)UI/Btn" gives from = "AB:ui_common" and loadPath = "UI/Btn"; the source
		// starts after '(' at index 2 and is index2 − 2 long. A "$(" without ')' makes Substring
		// throw.
		if (path[0] == '$' && path[1] == '(')
		{
            int index1 = 1;
			int index2 = path.IndexOf(')');
			from = path.Substring(index1 + 1, index2 - index1 - 1);
			loadPath = path.Substring(index2 + 1);
		}

        // Normal mode sends to a bundle only sources tagged AB or AssetBundle plus the XmlBin and
        // PreBundle types.
        if(AutoBuildConfig.AUTO_BUILD_MODE_NORMAL_AB)
        {
		    string[] fromSplit = from.Split(':');
		    if (fromSplit[0] == "AB" || fromSplit[0] == "AssetBundle" || resType == ELoadResType.XmlBin || resType == ELoadResType.PreBundle)
		    {
			    loadFrom = ELoadFromType.AssetBundle;
		    }
        }
        else if(AutoBuildConfig.AUTO_BUILD_MODE_ALL_AB)
        {
			
			string[] fromSplit = from.Split(':');

            // All-bundle mode sends everything to a bundle except the Normal_Scene type and
            // sources tagged RSV.
            if (resType != ELoadResType.Normal_Scene && fromSplit[0] != "RSV")
            {
                loadFrom = ELoadFromType.AssetBundle;
            }
        }

		if (loadFrom == ELoadFromType.AssetBundle)
		{
			string[] fromSplit = from.Split(':');
            // Scenes and tables keep their plain file name; other assets are looked up in the
            // bundle as "_ab_" plus the file name, e.g. "UI/Btn" becomes "_ab_Btn".
            if (isScene || resType == ELoadResType.XmlBin)// 场景 和 xmlbin的名称不能更改
			{
				assetName = System.IO.Path.GetFileName(path);
			}
			else
			{
				assetName = "_ab_" + System.IO.Path.GetFileName(path);
			}

            // A name after the colon wins: "AB:ui_common" uses bundle "ui_common". Otherwise
            // "UI/Btn" gives "UI_Btn", "Pre_UI_Btn" for PreBundle, or one of the two table bundles
            // by first letter for XmlBin.
            if (fromSplit.Length > 1)
            {
                bundleName = fromSplit[1];
            }
            else
            {
                bundleName = loadPath;
                bundleName = bundleName.Replace('/', '_');
                if (resType == ELoadResType.PreBundle)
                {
                    bundleName = "Pre_" + bundleName;
                }
                else if (resType == ELoadResType.XmlBin)
                {
                    if ((assetName[0] >= 'A' && assetName[0] <= 'R') || (assetName[0] >= 'a' && assetName[0] <= 'r'))
                    {
                        bundleName = "XmlBinA2R";
                    }
                    else
                    {
                        bundleName = "XmlBinS2Z";
                    }
                }
            }
		}
	}
	
}


//关联配置表BundleDependInfo.ini
public class BundleDependInfo
{
	public string bundleName;		//bundle名称
	public List<string> dependBundles = new List<string>();		//该bundle所依赖的其他bundle列表
}


/// <summary>
/// Both Init methods of a kind replace that kind's dictionary and list, so the latest call decides
/// their content.
/// </summary>
public class FUnitTypeHelper
{
    public Dictionary<int, List<tdrStruct.ResSoldierBase>> unitType2SoldierBases;
    public List<tdrStruct.ResSoldierBase> soldierBases;
    public Dictionary<int, List<tdrStruct.ResVehicleBase>> unitType2VehicleBases;
    public List<tdrStruct.ResVehicleBase> vehicleBases;

    public void InitSoldierBase(RecordTable<tdrStruct.ResSoldierBase> soldierBaseTable)
    {

        // An empty list is made for every EUnitType value first; a record whose iUnitType is not
        // such a value throws KeyNotFoundException at the Add below.
        unitType2SoldierBases = new Dictionary<int, List<tdrStruct.ResSoldierBase>>();

        foreach (int unitType in System.Enum.GetValues(typeof(EUnitType)))
        {
            unitType2SoldierBases.Add(unitType, new List<tdrStruct.ResSoldierBase>());
        }

        soldierBases = new List<tdrStruct.ResSoldierBase>();
        if (soldierBaseTable != null)
        {
            tdrStruct.ResSoldierBase soldier = null;
            for (int i = 0; i < soldierBaseTable.Count; i++)
            {
                soldier = soldierBaseTable.GetRecord(i);
                // Only records with iIsUseIncLevel equal to 1 are taken; a null table leaves all
                // lists empty.
                if (soldier.iIsUseIncLevel == 1)
                {
                    unitType2SoldierBases[soldier.iUnitType].Add(soldier);
                    soldierBases.Add(soldier);
                }
            }
        }
    }

    /// <summary>
    /// Reads exactly ten ids, so a shorter array throws; ids of zero or less and ids missing from
    /// the table are skipped, and a repeated id is added twice. The dictionary must already hold a
    /// list for unitType.
    /// </summary>
    private void AddSoldierType(int unitType, int[] ids)
    {
        for (int i = 0; i < 10; i++)
        {
            if (ids[i] > 0)
            {
                tdrStruct.ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(ids[i]);
                if (soldierBase != null)
                {
                    unitType2SoldierBases[unitType].Add(soldierBase);
                    soldierBases.Add(soldierBase);
                }
            }
        }
    }

    public void InitSoldier(int curLevelId)
    {
        tdrStruct.ResRandomSoldierTypeSet resRandomSoldierTypeSet = FTableMgr.Instance.rdmSoldierTypeSetTable.FindRecord(curLevelId);

        // A level with no type set returns early and keeps the previous lists.
        if (resRandomSoldierTypeSet == null)
        {
            return;
        }

        unitType2SoldierBases = new Dictionary<int, List<tdrStruct.ResSoldierBase>>();

        foreach (int unitType in System.Enum.GetValues(typeof(EUnitType)))
        {
            unitType2SoldierBases.Add(unitType, new List<tdrStruct.ResSoldierBase>());
        }

        soldierBases = new List<tdrStruct.ResSoldierBase>();

        // The calls run in this fixed order, which sets the order of soldierBases; unit types not
        // listed keep empty lists.
        AddSoldierType((int)EUnitType.EUnitType_Infantry, resRandomSoldierTypeSet.Infantry);
        AddSoldierType((int)EUnitType.EUnitType_Grenade, resRandomSoldierTypeSet.Grenade);
        AddSoldierType((int)EUnitType.EUnitType_Assult, resRandomSoldierTypeSet.Assult);
        AddSoldierType((int)EUnitType.EUnitType_Cure, resRandomSoldierTypeSet.Cure);
        AddSoldierType((int)EUnitType.EUnitType_Sniper, resRandomSoldierTypeSet.Sniper);
        AddSoldierType((int)EUnitType.EUnitType_RPG_Sniper, resRandomSoldierTypeSet.RPGSniper);
        AddSoldierType((int)EUnitType.EUnitType_Shotgun, resRandomSoldierTypeSet.Shotgun);
        AddSoldierType((int)EUnitType.EUnitType_Grenade_Shotgun, resRandomSoldierTypeSet.GrenadeShotgun);
        AddSoldierType((int)EUnitType.EUnitType_Explosion_Dog, resRandomSoldierTypeSet.ExplosionDog);
        AddSoldierType((int)EUnitType.EUnitType_Enginner, resRandomSoldierTypeSet.Enginner);
    }

    public void InitVehicleBase(RecordTable<tdrStruct.ResVehicleBase> vehicleBaseTable)
    {
        unitType2VehicleBases = new Dictionary<int, List<tdrStruct.ResVehicleBase>>();

        foreach (int unitType in System.Enum.GetValues(typeof(EUnitType)))
        {
            unitType2VehicleBases.Add(unitType, new List<tdrStruct.ResVehicleBase>());
        }

        vehicleBases = new List<tdrStruct.ResVehicleBase>();
        if (vehicleBaseTable != null)
        {
            tdrStruct.ResVehicleBase vehicle = null;
            for (int i = 0; i < vehicleBaseTable.Count; i++)
            {
                vehicle = vehicleBaseTable.GetRecord(i);
                // Same filter as for soldiers: only records with iIsUseIncLevel equal to 1.
                if (vehicle.iIsUseIncLevel == 1)
                {
                    unitType2VehicleBases[vehicle.iUnitType].Add(vehicle);
                    vehicleBases.Add(vehicle);
                }
            }
        }
    }

    /// <summary>
    /// Same rules as AddSoldierType: ten ids read, non-positive or missing ids skipped.
    /// </summary>
    private void AddVehicleType(int type, int[] ids)
    {
        for (int i = 0; i < 10; i++)
        {
            if (ids[i] > 0)
            {
                tdrStruct.ResVehicleBase vehicleBase = FTableMgr.Instance.vehicleBaseTable.FindRecord(ids[i]);
                if (vehicleBase != null)
                {
                    unitType2VehicleBases[type].Add(vehicleBase);
                    vehicleBases.Add(vehicleBase);
                }
            }
        }
    }

    public void InitVehicle(int curLevelId)
    {
        tdrStruct.ResRandomVehicleTypeSet resRandomVehicleTypeSet = FTableMgr.Instance.rdmVehicleTypeSetTable.FindRecord(curLevelId);

        if (resRandomVehicleTypeSet == null)
        {
            return;
        }

        unitType2VehicleBases = new Dictionary<int, List<tdrStruct.ResVehicleBase>>();

        foreach (int unitType in System.Enum.GetValues(typeof(EUnitType)))
        {
            unitType2VehicleBases.Add(unitType, new List<tdrStruct.ResVehicleBase>());
        }

        vehicleBases = new List<tdrStruct.ResVehicleBase>();

        // Only these four vehicle types are filled; the other unit types keep empty lists.
        AddVehicleType((int)EUnitType.EUnitType_Heilicopter, resRandomVehicleTypeSet.Heilicopter);
        AddVehicleType((int)EUnitType.EUnitType_Truck, resRandomVehicleTypeSet.Truck);
        AddVehicleType((int)EUnitType.EUnitType_Tank, resRandomVehicleTypeSet.Tank);
        AddVehicleType((int)EUnitType.EUnitType_Armored_Car, resRandomVehicleTypeSet.ArmoredCar);
    }
}

/*
 * Turns an Android build-info JSON string into a key/value dictionary, and sorts the running
 * device into Device, CalsariaEmulator or Emulator. The sorting uses the rule list in
 * GMSDK.Instance.cdnCrypt.checkDevices and the device fields in GMSDK.Instance.buildInfo.
 * checkDevice walks that list three times, one pass per rule type, and the first rule whose items
 * all pass decides the result. IsAndroidEmulator and IsCalsariaEmulator only compare against
 * checkDevice's result, so each call repeats the whole walk. The rule list and buildInfo must be
 * filled before checkDevice runs, and an absent or empty rule list yields Emulator.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class GBuildInfo
{
    /// <summary>
    /// Used to split both checkItems and rules, which are then paired by index: items
    /// "brand;;device" with rules "^a;;b$" test brand against ^a and device against b$.
    /// </summary>
    public static string[] gSeperators = new string[]{ ";;" };
    public static Dictionary<string,string> CreateFromJson(string jsonStr)
    {
        // Reads ten fixed eKey fields. If parsing or an Add throws, the error is logged and the
        // method returns only the keys added before the failure, so callers may get a partial or
        // empty map instead of an exception.
        Dictionary<string, string> dic = new Dictionary<string, string> ();
        try{
            JSONNode jNode = JSON.Parse (jsonStr);
            dic.Add (eKey.product, jNode [eKey.product]);
            dic.Add (eKey.module, jNode [eKey.module]);
            dic.Add (eKey.manufacturer, jNode [eKey.manufacturer]);
            dic.Add (eKey.brand, jNode [eKey.brand]);
            dic.Add (eKey.device, jNode [eKey.device]);
            dic.Add (eKey.hardWare, jNode [eKey.hardWare]);
            dic.Add (eKey.serial, jNode [eKey.serial]);
            dic.Add (eKey.wifiMac, jNode [eKey.wifiMac]);
            dic.Add (eKey.networkOperator, jNode [eKey.networkOperator]);
            dic.Add (eKey.imei, jNode [eKey.imei]);  
        }catch(System.Exception e)
        {
            FFileLogger.Log("Android buildInfo json parse error! \n" + e.Message);
        }

        return dic;
    }
    /// <summary>
    /// True only when checkDevice returns Emulator. A CalsariaEmulator result counts as false here.
    /// </summary>
    public static bool IsAndroidEmulator()
    {
            
        // Each call reruns the full rule walk, including any Java calls made for root-check items.
        if (checkDevice() == JudgeType.Emulator)
        {
            return true;
        }
        return false;
    }

    public static bool IsCalsariaEmulator()
    {

        // True only when no type 3 rule matched first and a type 1 rule then matched fully.
        if (checkDevice() == JudgeType.CalsariaEmulator)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rules are checked in a fixed order: type 3 rules (real-phone whitelist), then type 1 (Calsaria
    /// emulator), then type 2 (emulator blacklist). The first rule whose items all pass decides the
    /// result. If nothing matches, the device counts as a real phone. Moving the passes around
    /// changes which list wins for a device that matches more than one.
    /// </summary>
    public static JudgeType checkDevice()
    {
        //真机判定
        JudgeType res = JudgeType.Device;

        // Having no rules at all counts as an emulator, not as a real phone.
        if (GMSDK.Instance.cdnCrypt.checkDevices == null || (GMSDK.Instance.cdnCrypt.checkDevices.Count <= 0))
        {
            return JudgeType.Emulator;
        }
        foreach (CheckDevice v in GMSDK.Instance.cdnCrypt.checkDevices)
        {
            if (v.type == 3)
            {
                #region 解析和判定
                bool check = true;
                // RemoveEmptyEntries drops blank pieces, so "a;;;;b" yields two entries, not
                // three.
                string[] sItem = v.checkItems.Split(gSeperators, StringSplitOptions.RemoveEmptyEntries);
                string[] sRule = v.rules.Split(gSeperators, StringSplitOptions.RemoveEmptyEntries);
                // A count mismatch or an empty rule hits break, which leaves this whole foreach.
                // Later type 3 rules are then not tried, and control falls through to the type 1
                // pass.
                if (sItem.Length != sRule.Length || sItem.Length == 0)
                {
                    GMSDKUtility.logAqua("GBuildInfo", "checkDevice", "判定项目和判定规则不匹配");
                    break;
                }
                // Items within one rule must all pass: the first failing item clears check and
                // stops the loop. Separate rules act as alternatives.
                for (int i = 0; i < sRule.Length; ++i)
                {
                    // The rule text at this index is ignored. The item passes only when product,
                    // module and device are all equal and manufacturer equals brand.
                    if (sItem[i] == eKey.xyPattern)
                    {
                        if (GMSDK.Instance.buildInfo[eKey.product] == GMSDK.Instance.buildInfo[eKey.module] 
                        && GMSDK.Instance.buildInfo[eKey.product] == GMSDK.Instance.buildInfo[eKey.device]
                        && GMSDK.Instance.buildInfo[eKey.manufacturer] == GMSDK.Instance.buildInfo[eKey.brand])
                        {
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("符合逍遥模拟器条件"));
                        }
                        else
                        {
                            check = false;
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合逍遥模拟器条件"));
                            break;
                        }
                    }
                    else if (sItem[i] == eKey.rootCheck1 || sItem[i] == eKey.rootCheck2 || sItem[i] == eKey.rootCheck3)
                    {
                        string value = null;
                        AndroidJavaClass androidJava= new AndroidJavaClass("com.calsaria.gmsdkwrap.GMSDKWrapper");
                        // The item string itself is the name of the static Java method called. Its
                        // result must equal the rule text exactly, so a null result always fails,
                        // because split entries are never empty.
                        value = androidJava.CallStatic<string>(sItem[i]);
                        if (value != sRule[i])
                        {
                            check = false;
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合{0}条件, {1} = {2}", sItem[i], sRule[i], value));
                            break;
                        }
                    }
                    else if (!sItem[i].StartsWith(eKey.calsaria))
                    {
                        
                        // Regex.IsMatch is unanchored, so rule "x86" matches the value
                        // "sdk_x86_64" unless the rule uses ^ and $.
                        bool result = System.Text.RegularExpressions.Regex.IsMatch(GMSDK.Instance.buildInfo[sItem[i]], sRule[i]);
                        if (!result)
                        {
                            check = false;
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合Build条件, key = {0}, rule = {1}, buildInfo = {2}", sItem[i], sRule[i], GMSDK.Instance.buildInfo[sItem[i]]));
                            break;
                        }
                    }
                    else
                    {
                        // Items carrying the eKey.calsaria prefix are not accepted in this pass,
                        // so they fail the whole rule.
                        check = false;
                        GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("意料之外的判定规则, key = {0}, rule = {1}", sItem[i], sRule[i]));
                        break;
                    }
                }

                if (check)
                {
                    GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("匹配真机判定规则, items = {0}, rules = {1}", v.checkItems, v.rules));
                    return JudgeType.Device;
                }
                #endregion
                
            }

        }

        GMSDKUtility.logLime("GBuildInfo", "checkDevice", "不符合真机白名单");
        
        // The type 1 pass only runs when no type 3 rule matched.
        foreach (CheckDevice v in GMSDK.Instance.cdnCrypt.checkDevices)
        {
            if (v.type == 1)
            {
                #region Garena模拟器判定

                bool check = true;
                string[] sItem = v.checkItems.Split(gSeperators, StringSplitOptions.RemoveEmptyEntries);
                string[] sRule = v.rules.Split(gSeperators, StringSplitOptions.RemoveEmptyEntries);
                // As in the first pass, break here skips every remaining rule in this pass and
                // moves on to the type 2 pass.
                if (sItem.Length != sRule.Length || sItem.Length == 0)
                {
                    GMSDKUtility.logAqua("GBuildInfo", "checkDevice", "判定项目和判定规则不匹配");
                    break;
                }
                for (int i = 0; i < sRule.Length; ++i)
                {

                    // Unlike the other passes, every item here is a plain regex test on buildInfo,
                    // including names that the other passes handle specially.
                    bool result = System.Text.RegularExpressions.Regex.IsMatch(GMSDK.Instance.buildInfo[sItem[i]], sRule[i]);
                    if (!result)
                    {
                        check = false;
                        
                        GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合Garena模拟器条件, key = {0}, rule = {1}, buildInfo = {2}", sItem[i], sRule[i], GMSDK.Instance.buildInfo[sItem[i]]));
                        break;
                    }
                }

                if (check)
                {
                    GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("匹配Garena模拟器判定规则, items = {0}, rules = {1}", v.checkItems, v.rules));
                    return JudgeType.CalsariaEmulator;
                }
                #endregion
            }

        }

        GMSDKUtility.logLime("GBuildInfo", "checkDevice", "不符合Garena模拟器白名单");

        foreach (CheckDevice v in GMSDK.Instance.cdnCrypt.checkDevices)
        {
            // Type 2 items are checked exactly as in the type 3 pass, but a full match marks the
            // device as an emulator.
            if (v.type == 2)
            {
                #region 解析和判定
                bool check = true;
                string[] sItem = v.checkItems.Split(gSeperators, StringSplitOptions.RemoveEmptyEntries);
                string[] sRule = v.rules.Split(gSeperators, StringSplitOptions.RemoveEmptyEntries);
                if (sItem.Length != sRule.Length || sItem.Length == 0)
                {
                    GMSDKUtility.logAqua("GBuildInfo", "checkDevice", "判定项目和判定规则不匹配");
                    // Leaves this pass entirely, so the method falls through to the final Device
                    // result.
                    break;
                }
                for (int i = 0; i < sRule.Length; ++i)
                {
                    if (sItem[i] == eKey.xyPattern)
                    {
                        if (GMSDK.Instance.buildInfo[eKey.product] == GMSDK.Instance.buildInfo[eKey.module] 
                        && GMSDK.Instance.buildInfo[eKey.product] == GMSDK.Instance.buildInfo[eKey.device]
                        && GMSDK.Instance.buildInfo[eKey.manufacturer] == GMSDK.Instance.buildInfo[eKey.brand])
                        {
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("符合逍遥模拟器条件"));
                        }
                        else
                        {
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合逍遥模拟器条件"));
                            check = false;
                            break;
                        }
                        
                    }
                    //检测root
                    else if(sItem[i] == eKey.rootCheck1 || sItem[i] == eKey.rootCheck2 || sItem[i] == eKey.rootCheck3)
                    {
                        string value = null;

                        AndroidJavaClass androidJava= new AndroidJavaClass("com.calsaria.gmsdkwrap.GMSDKWrapper");

                        value = androidJava.CallStatic<string>(sItem[i]);
                        if (value != sRule[i])
                        {
                            check = false;
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合{0}条件, {1} = {2}", sItem[i], sRule[i], value));
                            break;
                        }
                    }
                    else if (!sItem[i].StartsWith(eKey.calsaria))
                    {
                        bool result = System.Text.RegularExpressions.Regex.IsMatch(GMSDK.Instance.buildInfo[sItem[i]], sRule[i]);
                        if (!result)
                        {
                            check = false;
                            GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("不符合Build条件, key = {0}, rule = {1}, buildInfo = {2}", sItem[i], sRule[i], GMSDK.Instance.buildInfo[sItem[i]]));
                            break;
                        }
                    }
                    else
                    {
                        check = false;
                        GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("意料之外的判定规则, key = {0}, rule = {1}", sItem[i], sRule[i]));
                        break;
                    }
                }

                if (check)
                {
                    GMSDKUtility.logLime("GBuildInfo", "checkDevice", string.Format("匹配模拟器判定规则, items = {0}, rules = {1}", v.checkItems, v.rules));
                    return JudgeType.Emulator; 
                }
                #endregion
            }
           
        }

        GMSDKUtility.logLime("GBuildInfo", "checkDevice", "不符合模拟器黑名单");
        
        // Reached only when no rule of any type matched completely.
        return res;
    }
}

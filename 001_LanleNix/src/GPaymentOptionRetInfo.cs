/*
 * Parses a list of purchasable items from a JSON string into a GPaymentOptionRetInfo and logs the
 * input first. The flag is read first. On eFlag_Succ, each element of the "items" array becomes a
 * GPaymentOptionItem built from its item_id and promo. Only the success path returns the filled
 * instance. Any other flag, or any logged exception, ends with a fresh instance whose flag is
 * eFlag_Error and whose items list is null.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;

public class GPaymentOptionItem
{
    public int item_id;
    public bool promo;

    public GPaymentOptionItem()
    {
    }

    public GPaymentOptionItem(int item_id_, bool promo_)
    {
        item_id = item_id_;
        promo = promo_;
    }
}

public class GPaymentOptionRetInfo
{
    public eFlag flag = eFlag.eFlag_Error;

    //サーバーから配信された課金アイテムリスト
    public List<GPaymentOptionItem> items;

    public static GPaymentOptionRetInfo CreateFromJson(string str)
    {
        GMSDKUtility.logLime("GPaymentOptionRetInfo", "CreateFromJson", "json = " + str, false);
        GPaymentOptionRetInfo ret = new GPaymentOptionRetInfo();
        try
        {
            var jsonObj = SimpleJSON.JSON.Parse(str);
            ret.flag = (eFlag)(int.Parse((string)jsonObj[eKey.flag]));
            if (ret.flag == eFlag.eFlag_Succ)
            {
                var jsonList = jsonObj["items"].AsArray;
                ret.items = new List<GPaymentOptionItem>();
                for (var i = 0; i < jsonList.Count; i++)
                {
                    var item = new GPaymentOptionItem();
                    item.item_id = jsonObj["items"][i]["item_id"].AsInt;
                    item.promo = jsonObj["items"][i]["promo"].AsBool;
                    ret.items.Add(item);
                }
                return ret;
            }
        }
        catch (Exception e)
        {
            Debug.LogError("GPaymentOptionRetInfo json parse error! \n" + e.Message);
        }
        return new GPaymentOptionRetInfo();
    }
}

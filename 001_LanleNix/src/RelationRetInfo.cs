/*
 * Holds a relation query result: a CallbackFlag, an extInfo string and a PersonInfo list.
 * CreateFromJson reads the flag, extInfo and personList keys and builds each person with
 * PersonInfo.CreateFromJson. Null input, or any exception while parsing, is logged and yields flag
 * -1000 with an empty list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;

public class RelationRetInfo
{
    private CallbackFlag _flag;
    private string _extInfo;
    private List<PersonInfo> _personList = new List<PersonInfo>();

    public RelationRetInfo(int flag, List<PersonInfo> personlist, string extInfo = null)
    {
        _flag = (CallbackFlag)flag;
        _extInfo = extInfo;
        // A null list keeps the field's own empty list, so personList is never null.
        if (personlist != null)
        {
            _personList = personlist;
        }
    }

    public CallbackFlag flag
    {
        get{ return _flag; }
    }

    public string extInfo
    {
        get{ return _extInfo; }
    }

    public List<PersonInfo> personList
    {
        get
        {
            return _personList;
        }
    }

    public static RelationRetInfo CreateFromJson(string str)
    {
        if (str != null)
        {
            try
            {
                JsonData json = JsonMapper.ToObject(str);
                int flag = (int)json["flag"];
                string ext = (string)json["extInfo"];
                JsonData jsonPerson = null;
                List<PersonInfo> personlist = new List<PersonInfo>();
                var pjd = json["personList"];
                // A missing or JSON-null personList gives zero persons, and null entries inside it
                // are skipped.
                int c = pjd == null ? 0 : pjd.Count;
                for (int i = 0; i < c; i++)
                {
                    jsonPerson = pjd[i];
                    if (jsonPerson != null)
                        personlist.Add(PersonInfo.CreateFromJson(jsonPerson));
                }
                return new RelationRetInfo(flag, personlist, ext);
            }
            catch (Exception e)
            {
                Debug.LogError("RelationRetInfo json parse error!\n" + e.Message + "\n " + str);
            }
        }
        return new RelationRetInfo(-1000, null);
    }

    public override string ToString()
    {
        // List's ToString prints its type name, not the persons it holds.
        return string.Format("[RelationRetInfo: flag={0}, extInfo={1}, personList={2}]", flag, extInfo, personList);
    }

}

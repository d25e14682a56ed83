/*
 * Looks up localized strings by key from an XML text asset that is loaded from Resources on first
 * use. The first GetLocalizeStr call parses the asset once. For each element that has attributes,
 * it keeps the text of the following element named after currentLanguage, so currentLanguage must
 * be set before that first lookup. A missing key returns a message naming the key rather than
 * throwing.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public sealed class LocalizationStrings
{
    static bool bHasLoadLanguage = false;
    public static SystemLanguage currentLanguage = SystemLanguage.Chinese;
    private static Dictionary<string, string> dicTipStr = new Dictionary<string, string>();

    static void LoadLanguage()
    {
        if (!bHasLoadLanguage)
        {
            // The flag is set before loading, so a missing asset or a failed parse is never
            // retried.
            bHasLoadLanguage = true;

            string lang = currentLanguage.ToString();
            UnityEngine.Object obj = Resources.Load("LocalizationStrings");
            if (obj == null)
            {
                return;
            }
            TextAsset xmlText = obj as TextAsset;
            Byte[] buffer = xmlText.bytes;
            MemoryStream ms = new MemoryStream(buffer);
            XmlTextReader reader = new XmlTextReader(ms);
            // A null resolver stops the reader from fetching external entities or DTDs.
            reader.XmlResolver = null;
            string strTipName = string.Empty;
            string strTipVal;
            bool bGet = false;
            while (reader.Read())
            {
                // An element with attributes starts an entry under its own name; the next element
                // named after the language supplies the text.
                if (reader.NodeType == XmlNodeType.Element && reader.Name != "root")
                {
                    if (reader.HasAttributes)
                    {
                        strTipName = reader.Name;
                        bGet = true;
                        continue;
                    }
                    else if (bGet && reader.Name == lang)
                    {
                        strTipVal = reader.ReadString();
                        // Dictionary.Add throws when two entries share the same name.
                        dicTipStr.Add(strTipName, strTipVal);
                        bGet = false;
                    }
                }
            }
        }
    }

    public static string GetLocalizeStr(string strTipName)
    {
        if (!bHasLoadLanguage)
        {
            LoadLanguage();
        }
        if (!dicTipStr.ContainsKey(strTipName))
        {
            return "LocalizationStrings::GetLocalizeStr key doesn't exist:" + strTipName;
        }
        return dicTipStr[strTipName];
    }

    public LocalizationStrings() { }
}

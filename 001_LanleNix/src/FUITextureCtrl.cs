/*
 * Unloads the main textures of all NGUI UITextures under an object, inactive ones included, when
 * ReleaseTextures is called on an object that carries this component. Each distinct texture name
 * is unloaded once, without any use-count check.
 */
using System;
using System.Collections;
using UnityEngine;

public class FUITextureCtrl : MonoBehaviour
{
    public static bool isEnable = true;

    ArrayList unloadedTextureNames = new ArrayList();
    ArrayList toBeUnloadTextures = new ArrayList();

    public static void ReleaseTextures(GameObject go)
    {
        if (!isEnable)
        {
            return;
        }

        FUITextureCtrl uiTexCtrl = go.GetComponent<FUITextureCtrl>();

        if (uiTexCtrl == null)
        {
            return;
        }

        uiTexCtrl.ReleaseSpriteTextures(go);
    }

    void ReleaseSpriteTextures(GameObject go)
    {
        UITexture[] uiTextures = go.GetComponentsInChildren<UITexture>(true);

        for (int Idx = 0; Idx < uiTextures.Length; Idx++)
        {
            bool found = false;

            // Textures with empty names are skipped and stay assigned.
            if (uiTextures[Idx] == null ||
                uiTextures[Idx].mainTexture == null ||
                uiTextures[Idx].mainTexture.name == string.Empty)
            {
                continue;
            }

            found = false;
            for (int pos = 0; pos < unloadedTextureNames.Count; pos++)
            {
                if (String.Compare(uiTextures[Idx].mainTexture.name, (string)unloadedTextureNames[pos]) == 0)
                {
                    found = true;
                    break;
                }
            }

            if (found)
            {
                continue;
            }

            // Each newly listed UITexture is detached from its texture before the unload pass. A
            // later UITexture using a name already listed is skipped and stays attached.
            unloadedTextureNames.Add(uiTextures[Idx].mainTexture.name);
            toBeUnloadTextures.Add(uiTextures[Idx].mainTexture);
            uiTextures[Idx].mainTexture = null;
        }

        for (int Idx = 0; Idx < toBeUnloadTextures.Count; Idx++)
        {
            if (toBeUnloadTextures[Idx] == null)
            {
                continue;
            }

            Resources.UnloadAsset(toBeUnloadTextures[Idx] as Texture);
        }

        // Cleared so later calls start empty.
        unloadedTextureNames.Clear();
        toBeUnloadTextures.Clear();
    }
}

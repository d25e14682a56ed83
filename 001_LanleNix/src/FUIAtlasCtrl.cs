/*
 * Ties the atlas textures used by this object's NGUI sprites to FUIImageManager's use counts. On
 * enable it collects each distinct atlas texture name among all child sprites, inactive ones
 * included, and counts one use of each. On disable it releases one use per recorded texture. When
 * a count reaches zero it unloads that texture, plus any loaded texture whose name is the same
 * with "_a" added. The three lists carry this state from enable to disable.
 */
using System;
using System.Collections;
using UnityEngine;

public class FUIAtlasCtrl : MonoBehaviour
{
    /// <summary>
    /// Gates only the release path; InitTextures still counts uses while this is false.
    /// </summary>
    public static bool isEnable = true;

    ArrayList loadedTextureNames = new ArrayList();
    ArrayList unloadedTextureNames = new ArrayList();
    ArrayList toBeUnloadTextures = new ArrayList();

    void OnEnable()
    {
        InitTextures(this.gameObject);
    }

    void OnDisable()
    {
        ReleaseTextures(this.gameObject);
    }

    void InitTextures(GameObject go)
    {
        loadedTextureNames.Clear();

        UISprite[] uiSprites = go.GetComponentsInChildren<UISprite>(true);

        for (int Idx = 0; Idx < uiSprites.Length; Idx++)
        {
            bool found = false;

            if (uiSprites[Idx] == null ||
                uiSprites[Idx].atlas == null ||
                uiSprites[Idx].atlas.texture == null)
            {
                continue;
            }

            found = false;
            // The linear name search keeps one entry per texture even when many sprites share an
            // atlas. Example: five sprites on two atlases give two names and two UseImage calls.
            for (int pos = 0; pos < loadedTextureNames.Count; pos++)
            {
                if (String.Compare(uiSprites[Idx].atlas.texture.name, (string)loadedTextureNames[pos]) == 0)
                {
                    found = true;
                    break;
                }
            }

            if (found)
            {
                continue;
            }

            loadedTextureNames.Add(uiSprites[Idx].atlas.texture.name);
            // The name is recorded for release here already, so the release scan finds each
            // counted name listed and adds no duplicate.
            unloadedTextureNames.Add(uiSprites[Idx].atlas.texture.name);
            toBeUnloadTextures.Add(uiSprites[Idx].atlas.texture);
        }

        for (int i = 0; i < loadedTextureNames.Count; i++)
        {
            FUIImageManager.Instance.UseImage(loadedTextureNames[i] as string);
        }
    }

    public static void ReleaseTextures(GameObject go)
    {
        if (!isEnable)
        {
            return;
        }

        // Release works on the FUIAtlasCtrl of the passed object itself, not its children; objects
        // without one are left alone.
        FUIAtlasCtrl uiAtlasCtrl = go.GetComponent<FUIAtlasCtrl>();

        if (uiAtlasCtrl == null)
        {
            return;
        }

        uiAtlasCtrl.ReleaseSpriteTextures(go);
    }

    void ReleaseSpriteTextures(GameObject go)
    {
        UISprite[] uiSprites = go.GetComponentsInChildren<UISprite>(true);

        for (int Idx = 0; Idx < uiSprites.Length; Idx++)
        {
            bool found = false;

            if (uiSprites[Idx] == null ||
                uiSprites[Idx].atlas == null ||
                uiSprites[Idx].atlas.texture == null)
            {
                continue;
            }

            found = false;
            for (int pos = 0; pos < unloadedTextureNames.Count; pos++)
            {
                if (String.Compare(uiSprites[Idx].atlas.texture.name, (string)unloadedTextureNames[pos]) == 0)
                {
                    found = true;
                    break;
                }
            }

            // Only textures counted at enable are eligible, so each gets at most one UnuseImage
            // per release.
            if (found || !loadedTextureNames.Contains(uiSprites[Idx].atlas.texture.name))
            {
                continue;
            }

            unloadedTextureNames.Add(uiSprites[Idx].atlas.texture.name);
            toBeUnloadTextures.Add(uiSprites[Idx].atlas.texture);
        }

        for (int Idx = 0; Idx < toBeUnloadTextures.Count; Idx++)
        {
            if (toBeUnloadTextures[Idx] == null)
            {
                continue;
            }

            int imageRefCount = -1;
            // UnuseImage returns 0 only when the last use was just removed. A return of -1
            // (unknown name) or a positive count leaves the texture loaded.
            imageRefCount = FUIImageManager.Instance.UnuseImage((toBeUnloadTextures[Idx] as Texture).name);
            if (imageRefCount == 0)
            {
                // Searches every loaded Texture for the companion with the "_a" suffix and unloads
                // the first match before the main texture.
                string alphaTexName = (toBeUnloadTextures[Idx] as Texture).name + "_a";
                Texture[] textures = Resources.FindObjectsOfTypeAll<Texture>();
                for (int i = 0; i < textures.Length; i++)
                {
                    if (String.Compare(alphaTexName, textures[i].name) == 0)
                    {
                        Resources.UnloadAsset(textures[i]);
                        break;
                    }
                }

                Resources.UnloadAsset(toBeUnloadTextures[Idx] as Texture);
            }
        }

        unloadedTextureNames.Clear();
        toBeUnloadTextures.Clear();
        loadedTextureNames.Clear();
    }
}

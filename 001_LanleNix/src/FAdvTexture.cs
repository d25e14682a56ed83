/*
 * At Start, applies the cached advertisement picture for guangGaoID to the material, keeping the
 * current texture when none is available.
 */
using UnityEngine;

using LitJson;


public class FAdvTexture : MonoBehaviour
{
    public Material material;
    public string guangGaoID;

    void Start()
    {
        if (null != FAdvManager.Instance)
        {
            Texture tex = FAdvManager.Instance.GetAdvImage(guangGaoID);
            if (null != tex)
            {
                material.mainTexture = tex;
            }
        }
    }

}

/*
 * Pairs a minimap sprite with the pawn it stands for.
 */
using UnityEngine;

[System.Serializable]
public class FMiniMapUnit {

    public UISprite sprite;
    public FPawn ownerPawn;
    
}

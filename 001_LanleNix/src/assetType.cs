/// <summary>
/// The kinds of part a fragment slot shows.
/// </summary>
public enum assetType
{
    ASSET_QIANGTYPE = 1,
    ASSET_PITYPE,
    ASSET_GUNTYPE,
    ASSET_SNIPERTYPE,
}

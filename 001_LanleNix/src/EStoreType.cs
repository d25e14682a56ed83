/// <summary>The store an armoury item is shown in (protocol STORE_TYPE_*).</summary>
public enum EStoreType
{
    Pvp = protocol.protocolMacros.STORE_TYPE_PVP,
}

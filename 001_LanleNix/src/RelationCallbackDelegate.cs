/// <summary>Told the result of an MSDK friend-relation query.</summary>
public delegate void RelationCallbackDelegate(RelationRetInfo ret);

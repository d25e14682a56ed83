namespace protocol
{
	/// <summary>
	/// Selector of the armer scheme request and response unions, numbered as the
	/// ArmerSchemeOpType_* constants in protocolMacros.
	/// </summary>
	public enum ArmerSchemeOp
	{
		CS_ARMER_SCHEME_OP_QUERY = protocolMacros.ArmerSchemeOpType_Query,
		CS_ARMER_SCHEME_OP_UPDATE = protocolMacros.ArmerSchemeOpType_Update,
		CS_ARMER_SCHEME_OP_SEL = protocolMacros.ArmerSchemeOpType_Select,
		CS_ARMER_SCHEME_OP_REFRESH = protocolMacros.ArmerSchemeOpType_Refresh,
	}
}

/// <summary>A call with no arguments and no result, as OperationManager runs it.</summary>
public delegate void VFunc();

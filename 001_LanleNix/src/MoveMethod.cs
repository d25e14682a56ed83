/// <summary>
/// A movement handler the touch controls install on the player controller (one per direction).
/// </summary>
public delegate void MoveMethod();

/// <summary>
/// Called when a pop-up closes: true when it was confirmed (OK, or a wait box running out),
/// false when it was refused or closed.
/// </summary>
public delegate void POPMSG_CALLBACK(bool isConfirmed);

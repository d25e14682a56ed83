/// <summary>Called when a drag view settles; the flag tells which way it went.</summary>
public delegate void OnDragFinishCall(bool isForward);

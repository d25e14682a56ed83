/// <summary>Called when the player confirms the recharge panel.</summary>
public delegate void OnRecahrgeCallBack();

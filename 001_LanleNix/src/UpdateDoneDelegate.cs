/// <summary>Told that a version update stage is done.</summary>
public delegate void UpdateDoneDelegate();

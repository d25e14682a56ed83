/// <summary>Called when a pull-to-refresh list is dragged past its end and should reload.</summary>
public delegate void ScrollviewDragEndCallBack();

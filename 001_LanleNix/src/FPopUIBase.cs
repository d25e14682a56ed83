//===================
// POPUI管理器
//===================
public abstract class FPopUIBase
{
	public EPopUIType type = EPopUIType.None;

	/// <summary>
	/// 显示界面.
	/// </summary>
	public abstract bool Show();
	
	/// <summary>
	///隐藏界面.
	/// </summary>
	public abstract void Hide();
	
	protected FPopUIBase()
	{
	}
	
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public virtual void OnDestroy()
    {
	}

	/// <summary>
	/// 判断是否是同一UI.
	/// </summary>
	/// <returns><c>true</c>, if UI was equaled, <c>false</c> otherwise.</returns>
	/// <param name="ui">Ui.</param>
	public virtual bool EqualUI(FPopUIBase ui)
	{
		return false;
	}

}

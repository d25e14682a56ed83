/// <summary>
/// Red-point keys saved per player.
/// </summary>
public enum HotPointSaveType
{
    Shake = 1,
}

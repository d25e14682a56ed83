/// <summary>
/// Function ids of the friend panel locks.
/// </summary>
public enum FuncOpenType
{
    InvitePlayerGift = 617,
    NearPerson = 618,
}

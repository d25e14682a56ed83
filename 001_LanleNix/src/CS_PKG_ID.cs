/// <summary>Message numbers of the seven-day and returning-player task messages.</summary>
public enum CS_PKG_ID
{
    CS_PKG_ID_SEVENTASKREQ = 300,
    CS_PKG_ID_SEVENTASKRES = 301,
    CS_PKG_ID_OLDERTASKREQ = 302,
    CS_PKG_ID_OLDERTASKRES = 303,
}

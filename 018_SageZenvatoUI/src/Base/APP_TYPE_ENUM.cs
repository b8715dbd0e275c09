namespace Sage.Zenvato.UI
{
    /// <summary>
    /// Which program starts the session (the native host passes it as an int to
    /// ApplicationSession.Initialize): the accounting program itself or the smart-posting service.
    /// </summary>
    public enum APP_TYPE_ENUM
    {
        ZENVATO = 0,
        SMARTPOSTING_SERVICE = 1,
    }
}

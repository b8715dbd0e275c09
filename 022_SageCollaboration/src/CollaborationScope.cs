namespace Sage.Collaboration {
  /// <summary>
  /// Legacy enum mapping to the locking scopes (and layers) defined in this interop CPP file:
  /// dtssbd_user/Core/CollaborationLock.cpp
  /// </summary>
  public class CollaborationScope {
    #region Finals
    
    public const int Root = 0;
    public const int Data = 1;
    public const int Files = 2;
    
    #endregion Finals
    #region Static Methods

    public static string GetScopeString(int scope)
    {
        // Every scope maps to "/", whatever the argument is.
        return "/";
    }
    #endregion Static Methods
}
}

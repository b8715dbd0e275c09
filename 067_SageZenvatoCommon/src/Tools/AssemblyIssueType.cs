namespace Sage.Zenvato.Common.Tools
{
    /// <summary>
    /// Why AssemblyTools refused to create a class from an add-in assembly; NoIssue when it passed.
    /// </summary>
    public enum AssemblyIssueType
    {
        NoIssue = 0,
        InvalidConfiguration,
        FileNotFound,
        CantLoad,
        InvalidType,
        DigitalSigning,
        StrongNameSigning,
        Unknown
    }

    /// <summary>
    /// The classes AssemblyTools.CreateInstance can load by the appSettings keys of their prefix.
    /// </summary>
    public enum DynamicClasses
    {
        DataStreams
    }
}

using System;

namespace Sage.Zenvato.Domain.Exceptions;

/// <summary>
/// Signifies that an error occurred while configuring the environment.
/// </summary>
public class ConfigurationException : DomainException
{
    #region ErrorCode enum

    /// <summary>
    /// Specifies on of several error configuration errors.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// The error was not specified, or was specified but could not be parsed.
        /// </summary>
        Unknown,

        /// <summary>
        /// The welvivio.ini file could not be located.
        /// </summary>
        ZenvatoININotFound,

        /// <summary>
        /// The welvivio.ini file could not be located because the program path was not specified.
        /// </summary>
        ZenvatoProgramPathNotSpecified,

        /// <summary>
        /// The welvivio.ini file could not be located because the program path was not specified in the ini file.
        /// </summary>
        ZenvatoProgramPathNotSpecifiedInINI,

        /// <summary>
        /// The path to the welvivio.ini file specified in the ini file does not exist.
        /// </summary>
        ZenvatoProgramPathDoesNotExist,

        /// <summary>
        /// The .net assembly is not the correct version.
        /// </summary>
        IncorrectAssemblyVersion,

        /// <summary>
        /// The .net assembly is not in the application's output directory.
        /// </summary>
        AssemblyNotFound,

        /// <summary>
        /// On start up of a Zenvato process, SmartPosting was detected as misconfigured.
        /// </summary>
        InvalidSmartPostingConfiguration,
    }

    #endregion

    /// <summary>
    /// Set only by the constructors; callers read it through Error to tell the failure kinds apart.
    /// </summary>
    private ConfigurationException.ErrorCode m_errorCode;

    /// <summary>
    /// Both constructors need an error code, so there is always a specific reason, or Unknown when
    /// it could not be parsed.
    /// </summary>
    public ConfigurationException(ConfigurationException.ErrorCode error, string message, Exception innerException) : base(message, innerException)
    {
        m_errorCode = error;
    }

    public ConfigurationException(ConfigurationException.ErrorCode error, string message) : base(message)
    {
        m_errorCode = error;
    }

    /// <summary>
    /// Returns the predefined reason this exception was thrown.
    /// </summary>
    public ConfigurationException.ErrorCode Error
    {
        get { return m_errorCode; }
    }
}

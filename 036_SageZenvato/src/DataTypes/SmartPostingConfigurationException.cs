using System;

namespace Sage.Zenvato.DataTypes
{
	/// <summary>
	/// If the state file cannot be found or if the SQL server version is not compatible
	/// an instance of this exception will be thrown.
	/// 
	/// Each exception instance can specify one of the <see cref="Condition"/>
	///s listed below.
	/// </summary>
	public class SmartPostingConfigurationException : System.ApplicationException
	{
    /// <summary>
    /// Stays Unknown, the first enum member, for every constructor except the one that takes a
    /// condition code.
    /// </summary>
    private ConditionCode m_condition;

		/// <summary>
		/// This enumeration specifies the condition of the exception
		/// </summary>
		public enum ConditionCode
		{
      /// <summary>
      /// The code that was returned was not recognized
      /// </summary>
      Unknown,
      
      /// <summary>
      /// There was something about the the DNS entry was not found OR the SQL server could not be contacted
      /// </summary>
      InvalidServer,

      /// <summary>
      /// Could not locate the Backup State file
      /// </summary>
      StateFileNotFound,
              
      /// <summary>
      /// The SQL server version was not compatible.  In this context a compatible version means that the 
      /// the replication facility of SQL is identical.  (EE = EE AND Pro = Pro.  See FR for more details)
      /// </summary>
      IncompatibleVersion,
              
      /// <summary>
      /// No description is given for this condition; check where it is thrown before relying on its
      /// meaning.
      /// </summary>
      ServerNameUnavailable,
		}

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartPostingConfigurationException"/> class.
    /// </summary>
    public SmartPostingConfigurationException()
    {
      
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartPostingConfigurationException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    public SmartPostingConfigurationException(string message)
        :base(message)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartPostingConfigurationException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="value">The value.</param>
    public SmartPostingConfigurationException(string message, ConditionCode value)
      :base(message)
    {
      // Only this constructor sets the condition; callers reading Condition elsewhere get Unknown.
      m_condition = value;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SmartPostingConfigurationException"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="innerException">The inner exception.</param>
    public SmartPostingConfigurationException(string message, Exception innerException)
      :base(message, innerException)
    {
    }

    /// <summary>
    /// Gets the exact condition of the exception.
    /// </summary>
    public ConditionCode Condition
    {
      get{return m_condition;}
    }

	}
}

/*
 * Parses command-line arguments into read-only properties and returns a DorveNixAppResult that
 * names the chosen mode or the error. Every argument is upper-cased before matching, so the stored
 * values are upper-case too. Six NAME=value arguments count toward the required total. VERBOSE,
 * REMOTEPROCESSEXEC and APPLYPVKEY must match the whole argument and are not counted. Parse must
 * run before the properties are read; until then they hold null or false.
 */
namespace Sage.Zenvato.DorveNix
{
    class CommandLineArguments
    {
        /// <summary>
        /// Equals the number of prefixed arguments that increment retrievedArguments. The counter
        /// counts occurrences, so a repeated argument counts again.
        /// </summary>
        private static int REQUIRED_ARGUMENTS = 6;
        private static string DataPathCommandLineArgument = @"DATAPATH=";
        private static string ProductCommandLineArgument = @"PRODUCT=";
        private static string VersionCommandLineArgument = @"VERSION=";
        private static string SerialNumberCommandLineArgument = @"SERIALNUMBER=";
        private static string IsLocalDataPathCommandLineArgument = @"ISLOCALDATAPATH=";
        private static string DB_Server_CommandLineArgument = @"DB_SERVER=";
        /// <summary>
        /// Flag arguments are compared with the whole upper-cased argument, so "VERBOSE=1" or
        /// "-VERBOSE" falls through to the invalid-argument branch.
        /// </summary>
        private static string VerboseCommandLineArgument = @"VERBOSE";
        private static string RemoteProcessExecutionCommandLineArgument = @"REMOTEPROCESSEXEC";
        private static string ApplyPervasiveKeyCommandLineArgument = @"APPLYPVKEY";

        #region Public Properties
        /// <summary>
        /// Upper-cased, stripped of surrounding single quotes, and ending in a backslash when
        /// non-empty.
        /// </summary>
        public string DataPath { get; private set; }

        public string Product { get; private set; }

        public string Version { get; private set; }

        public string SerialNumber { get; private set; }

        /// <summary>
        /// False when ISLOCALDATAPATH is absent or its value is neither TRUE nor FALSE.
        /// </summary>
        public bool IsLocalDataPath { get; private set; }

        public string DB_Server_String { get; private set; }

        public bool Verbose { get; private set; }

        public bool ApplyPervasiveKey { get; private set; }

        public bool RemoteProcessExecution { get; private set; }

        #endregion

        #region Constructors
        public CommandLineArguments()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Walks the arguments in order and stops at the first unrecognised one. REMOTEPROCESSEXEC
        /// and APPLYPVKEY replace Successful with their own result, which skips the required-count
        /// check, so those modes need none of the six values. If both appear, the result of the
        /// later one wins.
        /// </summary>
        public DorveNixAppResult Parse(string[] commandLineArguments)
        {
            int retrievedArguments = 0;
            DorveNixAppResult result = DorveNixAppResult.Successful;

            foreach (string commandLineArgument in commandLineArguments)
            {
                // ToUpper uses the current culture, and the upper-cased text, not the original, is
                // what gets stored.
                string upperCommandLineArgument = commandLineArgument.ToUpper();

                if (upperCommandLineArgument.StartsWith(DataPathCommandLineArgument))
                {
                    // DATAPATH is required argument that must be non-empty
                    string tempDataPath = upperCommandLineArgument.Substring(DataPathCommandLineArgument.Length);
                    // Example: DATAPATH='C:\Data' gives C:\DATA after the quote trim and C:\DATA\
                    // after the backslash step below.
                    DataPath = tempDataPath.Trim('\'');
                    if (DataPath.Length > 0)
                    {
                        // An empty value, such as a bare DATAPATH= or DATAPATH='', sets the
                        // property to empty but is not counted.
                        retrievedArguments++;

                        if ((DataPath.Length > 0) && (!DataPath.EndsWith(@"\")))
                        {
                            DataPath += @"\";
                        }
                    }
                }
                else if (upperCommandLineArgument.StartsWith(ProductCommandLineArgument))
                {
                    // PRODUCT is a required argument that must be non-empty
                    Product = upperCommandLineArgument.Substring(ProductCommandLineArgument.Length);
                    if (Product.Length > 0)
                    {
                        retrievedArguments++;
                    }
                }
                else if (upperCommandLineArgument.StartsWith(VersionCommandLineArgument))
                {
                    // VERSION is a required argument that must be non-empty
                    Version = upperCommandLineArgument.Substring(VersionCommandLineArgument.Length);
                    if (Version.Length > 0)
                    {
                        retrievedArguments++;
                    }
                }
                else if (upperCommandLineArgument.StartsWith(SerialNumberCommandLineArgument))
                {
                    // SERIALNUMBER is a required argument that must be non-empty
                    SerialNumber = upperCommandLineArgument.Substring(SerialNumberCommandLineArgument.Length);
                    if (SerialNumber.Length > 0)
                    {
                        retrievedArguments++;
                    }
                }
                else if (upperCommandLineArgument.StartsWith(IsLocalDataPathCommandLineArgument))
                {
                    // ISLOCALDATAPATH is a required argument that must be non-empty and true or false
                    string tempIsLocalDataPath = upperCommandLineArgument.Substring(IsLocalDataPathCommandLineArgument.Length);
                    if (tempIsLocalDataPath.Length > 0)
                    {
                        retrievedArguments++;
                        try
                        {
                            // bool.Parse ignores case, so the upper-cased TRUE and FALSE parse.
                            // Any other text, such as YES, lands in the catch and yields false,
                            // yet the argument has already been counted.
                            IsLocalDataPath = bool.Parse(tempIsLocalDataPath);
                        }
                        catch (System.Exception)
                        {
                            IsLocalDataPath = false;
                        }
                    }
                }
                else if (upperCommandLineArgument.StartsWith(DB_Server_CommandLineArgument))
                {
                        // DB_SERVER is a required argument that must be non-empty
                        DB_Server_String = upperCommandLineArgument.Substring(DB_Server_CommandLineArgument.Length);
                        if (DB_Server_String.Length > 0)
                        {
                            retrievedArguments++;
                        }
                }
                else if (upperCommandLineArgument.CompareTo(VerboseCommandLineArgument) == 0)
                {
                    // VERBOSE is an optional argument
                    Verbose = true;
                }
                else if (upperCommandLineArgument.CompareTo(RemoteProcessExecutionCommandLineArgument) == 0)
                {
                    // This activation call, is to activate peach and runs outside the peachreg
                    // RemoteProcessExecution is an optional argument
                    RemoteProcessExecution = true;
                    // A later invalid argument still overwrites this result with
                    // ErrorInvalidCommandLineArguments.
                    result = DorveNixAppResult.RemoteProcessExec;
                }
                else if(upperCommandLineArgument.CompareTo(ApplyPervasiveKeyCommandLineArgument) == 0 )
                {
                    //This call is to attempt direct application of an available Pervasive Key for web products.
                    //This is an optional call
                    ApplyPervasiveKey = true;
                    result = DorveNixAppResult.ApplyPervasiveKey;
                    
                }
                else
                {
                    // User has passed us an invalid argument
                    result = DorveNixAppResult.ErrorInvalidCommandLineArguments;
                    // Leaving the loop here means later arguments are never examined, and the
                    // error result also bypasses the missing-argument check.
                    break;
                }
            }

            // Exactly six counted values are needed. An empty argument array fails here, and so
            // does a duplicate that pushes the count to seven.
            if ((result == DorveNixAppResult.Successful) && (retrievedArguments != REQUIRED_ARGUMENTS))
            {
                // User has not passed all of our required arguments
                result = DorveNixAppResult.ErrorMissingCommandLineArguments;
            }

            return result;
        }
        #endregion
    }
}

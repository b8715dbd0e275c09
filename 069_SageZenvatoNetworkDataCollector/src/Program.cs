/*
 * Console entry point that runs one processing task, chosen by the first argument, through a
 * CompanyProcessor that is disposed when the task ends. All work runs inside
 * ExceptionHelper.ExceptionHandler, including argument errors. Company tasks also read a GUID, an
 * absolute URI and a full-sync flag from arguments 1 to 3. Afterwards, a cancellation found on the
 * processor's token is logged as a warning unless the task itself was a cancellation.
 */
using System;
using Sage.Zenvato.Network.Common.DataTypes;
using Sage.Zenvato.Network.DataCollector.BusinessLogic;
using Sage.Zenvato.Network.DataCollector.Helpers;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace Sage.Zenvato.Network.DataCollector
{
    class Program
    {
        /// <summary>
        /// Removes the current directory from the DLL search order.
        /// </summary>
        /// <param name="lpPathName"></param>
        /// <returns></returns>
        [DllImport("Kernel32.dll", EntryPoint = "SetDllDirectory", CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetDllDirectory(string lpPathName);

        static void Main(string[] args)
        {
            // Passing an empty string removes the current directory from the DLL search order. It
            // is done first, before any later library load.
            SetDllDirectory(String.Empty);

            ExceptionHelper.ExceptionHandler(() =>
            {
                if (args == null) throw new ArgumentException("args");
                SageNetworkLogFile.Instance.Debug($"Called with Args:{string.Join(",", args)}");

                ProcessingTaskType taskType;

                // args[0] must parse as a ProcessingTaskType, for example "ProcessCompany".
                // Enum.TryParse is case-sensitive here.
                if (args.Length < 1 || !Enum.TryParse(args[0], out taskType))
                    throw new ArgumentException("missing required parameters");

                using (var processor = new CompanyProcessor())
                {
                    // A parsed value that none of these cases matches, such as an undefined
                    // number, does no work.
                    switch (taskType)
                    {
                        case ProcessingTaskType.UpdateServerFormsList:
                            processor.UpdateServerFormsList();
                            break;
                        case ProcessingTaskType.QueueAllCompanies:
                            processor.QueueAllCompanies();
                            break;
                        case ProcessingTaskType.DeleteLocalData:
                            processor.DeleteLocalDataForCompany(GetCompanyIdentifier(args));
                            break;
                        case ProcessingTaskType.ProcessCompany:
                            processor.ProcessCompany(GetCompanyIdentifier(args));
                            break;
                        case ProcessingTaskType.CancelProcessing:
                            processor.Cancel();
                            break;
                    }

                    //Only log the cancellation if processor. Do not log for intentional cancellation .e.g. ProcessingTaskType.CancelProcessing.
                    if (processor.TokenSource.IsCancellationRequested && taskType != ProcessingTaskType.CancelProcessing)
                        SageNetworkLogFile.Instance.Warning("Process Canceled");

                }
            });
        }

        /// <summary>
        /// Args are hardcoded in GetCompaniesIdentifiers() and are index sensitive. 
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private static NetworkCompanyIdentifier GetCompanyIdentifier(string[] args)
        {

            // args[2] is the company's universal identifier and must form an absolute URI once its
            // quotes and spaces are trimmed.
            var companyName = RemoveSeparators(args[2]);

            // Every parse failure, like too few arguments, throws the same ArgumentException.
            // bool.TryParse accepts "true" or "False" in any case.
            if (args.Length < 4
                || !Guid.TryParse(RemoveSeparators(args[1]), out Guid id)
                || !Uri.TryCreate(companyName, UriKind.Absolute, out Uri universalId)
                || !bool.TryParse(RemoveSeparators(args[3]), out bool fullSync))
                throw new ArgumentException("missing required parameters");

            return new NetworkCompanyIdentifier
            {
                Id = id,
                UniversalIdentifier = universalId,
                FullSync = fullSync
            };

        }
        
        /// <summary>
        /// Strips white spaces, single quotes, and double quotes out of a string.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private static string RemoveSeparators(string s)
        {
            // Only the ends are trimmed. For example, " 'a b' " becomes "a b", with the inner
            // space kept.
            return s.Trim(' ', '\'', '"');
        }


    }



}

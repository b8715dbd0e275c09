using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Data.Exchange.Utilities;

namespace Sage.Data.Exchange.Client
{
    class Program
    {
        static int Main(string[] args)
        {
            // Pin both cultures to invariant before any parsing or formatting, so switch values,
            // numbers and dates behave the same whatever the machine's regional settings are.
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;

            // We discovered that the console host process holds a lock on MCL data built
            // exchange jobs.  To work around this we can invoke the console application
            // in a shadow copy mode which protects the root "binary" source folder of the
            // console app from being locked.  The overhead of shadowing is considered minimal
            // which outweighed the alternatives considered.
            var runner = new ShadowRunner(args, false);
            // Three exclusive paths: relaunch as a separate shadow-copied executable and exit,
            // re-enter Main inside a shadow-copying AppDomain, or, when already in that domain, do
            // the real work.
            if (runner.ShouldCopyAndRun)
            {
                // The launched copy is not waited on, so this process always returns 0 whatever
                // the copy's outcome.
                runner.CopyAndRun(args);
                return 0;
            }
            else if (runner.ShouldLaunchShadowedDomain)
            {
                // ShadowAndRun executes this same assembly in the new domain, so Main runs again
                // there; that second pass sees ShadowCopyFiles set and falls through to
                // MainWorker.
                return runner.ShadowAndRun(args);
            }
            else
            {
                // Only the shadow-copying domain reaches here, so dependencies are resolved from
                // the current directory rather than from the shadow cache location.
                runner.SetupAssemblyResolver();
            }

            return MainWorker(args);
        }

        /// <summary>
        /// Returns 0 on success and 1 on any failure; on failure the full exception text goes to
        /// standard error and a JSON EngineError goes to standard output for scripts.
        /// </summary>
        public static int MainWorker(string[] args)
        {
            try
            {
                var processedArgs = new Sage.Data.Exchange.Engine.EngineCommandLineArgs(args);
                SetupLogging(processedArgs);

                InvokeEngine(processedArgs);

                return 0;
            }
            catch (Exception ex)
            {
                // Write error output to the standard error redirect output stream
                Console.Error.WriteLine(ex.ToString());

                // Then for machine parse-ability of errors, we also write the serialialzed core exception to STDOUT
                Console.Error.WriteLine();
                // Standard output carries only the serialized error here, so a caller can parse it
                // as a single JSON document.
                Console.Out.WriteLine(JsonSerializerHelper.Serialize(new Sage.Data.Exchange.Engine.EngineError(ex)));

                return 1;
            }
        }

        /// <summary>
        /// Invokes the engine.
        /// </summary>
        /// <param name="processedArgs">The processed arguments.</param>
        /// <exception cref="System.ArgumentException">This exception happens when we can't find the engine name specified.</exception>
        /// <exception cref="System.Reflection.TargetInvocationException">A target invocation exception is capture and thrown that contains an inner exception that was thrown by the engine we were invoking.</exception>
        public static void InvokeEngine(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs)
        {
            // Create our core library instance within a using statement so we gets cleaned up at the end of the invoking scope.
            using (var coreEngine = new DataExchangeCoreEngine())
            {
                // Try to locate the actuall engine instance we're going to invoke for the given engine name
                var engine = coreEngine.GetInitialisedEngine(processedArgs.EngineType);
                // An unknown engine type is reported as an ArgumentException, which MainWorker
                // turns into exit code 1 with JSON output.
                if (engine == null)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.EngineNotFound, processedArgs.EngineType));
                }

                // Wrap up the engine so we can invoke it safely determining type conversions, configuration support etc.
                var invoker = new Sage.Data.Exchange.Engine.InternalEngineInvoker(engine, processedArgs.Operation.ToString());

                // Normalise the actual input parameters that we'll be using for the engine method invocation
                var parameters = ConstructParameters(coreEngine, processedArgs, invoker);

                // Get reference to log writer so we can perform logging actions, or we want to record elapsed time so start a simple timer
                var logWriter = coreEngine.GetService<Sage.Data.Exchange.Model.ILogWriter>();
                // Local wall-clock time is used for the duration, so a clock change during the run
                // skews the logged duration.
                var started = DateTime.Now;

                // Attempt to execute the require method and trap any thrown exceptions
                try
                {
                    // Invoke the operation method required
                    var result = invoker.Invoke(parameters);

                    // Write a log entry of success if it's the correct thing to do
                    if(!invoker.NoLogSuccess)
                        logWriter.Write(GetLogEntry(processedArgs, invoker, DateTime.Now - started));

                    // Accommodate the more machine scripting friendly mode of simply writing
                    // particular simple results to the standard output stream so scripts
                    // can capture the output easily, where we have some job types as such
                    if (invoker.WriteResultToStandardOutput)
                    {
                        // The raw result is written without a trailing newline, so a script
                        // capturing standard output gets exactly the value.
                        Console.Out.Write("{0}", result);
                    }
                    else
                    {
                        // Give some basic success output for general purpose console usage
                        Console.WriteLine(Properties.Resources.OkComplete);
                    }
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    // Write a log entry for the failure and extract out the *inner* actual exception thrown by the engine opertation
                    logWriter.Write(GetLogEntry(processedArgs, invoker, DateTime.Now - started, ex.InnerException));
                    // The engine's own exception is logged and rethrown rather than the reflection
                    // wrapper, so callers see the real failure.
                    ThrowFailedException(ex.InnerException);
                }
                catch (Exception ex)
                {
                    // Write a log entry for the failure
                    logWriter.Write(GetLogEntry(processedArgs, invoker, DateTime.Now - started, ex));
                    // Every failure path writes one log entry before rethrowing; a success writes
                    // one only when NoLogSuccess is false.
                    ThrowFailedException(ex);
                }
                finally
                {
                    // Just to be sure, we wrap up and disposal of any disposable parameters
                    DisposeParameters(parameters);
                }
            }
        }
        /// <summary>
        /// Builds one log record per run; a null exception marks success and yields an Information
        /// entry with the Completed message and no stack trace or code.
        /// </summary>
        private static Sage.Data.Exchange.Model.ILogEntry GetLogEntry(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs, Sage.Data.Exchange.Engine.InternalEngineInvoker invoker, System.TimeSpan elapsedTime, Exception ex = null)
        {
            return new Sage.Data.Exchange.Model.LogEntry
            {
                AppAdapter = processedArgs.AppAdapter,
                ConnectivityAdapter = processedArgs.ConnectivityAdapter,
                Duration = elapsedTime,
                Dataset = processedArgs.Dataset,
                EngineType = processedArgs.EngineType,
                Operation = processedArgs.Operation.ToString(),

                Message = GetMessage(processedArgs, ex),
                Severity = GetSeverity(processedArgs, ex),
                StackTrace = GetStackTrace(processedArgs, ex),
                ApplicationCode = GetApplicationCode(processedArgs, ex)
            };
        }
        /// <summary>
        /// Only ApplicationCodeException carries a code; any other exception, or success, logs
        /// null.
        /// </summary>
        private static string GetApplicationCode(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs, Exception ex)
        {
            var applicationCodeException = ex as Sage.Data.Exchange.Model.ApplicationCodeException;
            if(applicationCodeException == null)
                return null;

            return applicationCodeException.ApplicationCode;
        }
        private static string GetStackTrace(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs, Exception ex)
        {
            if (ex == null)
                return null;

            return ex.StackTrace;
        }
        private static string GetMessage(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs, Exception ex)
        {
            if (ex == null)
                return string.Format(Sage.Data.Exchange.Client.Properties.Resources.Completed);

            return string.Format(Sage.Data.Exchange.Client.Properties.Resources.FailedFormat, ex.Message);
        }
        private static Sage.Data.Exchange.Model.LogSeverity GetSeverity(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs, Exception ex)
        {
            if (ex == null)
                return Model.LogSeverity.Information;
            return Model.LogSeverity.Error;
        }
        /// <summary>
        /// Finds the first invoker parameter whose declared type is exactly TParameter and projects
        /// its supplied value; returns null when there is no such parameter, no value was supplied,
        /// or the value is of another type.
        /// </summary>
        private static string GetLogParameter<TParameter>(Sage.Data.Exchange.Engine.InternalEngineInvoker invoker, Dictionary<string, object> parameterValues, Func<TParameter, string> getResult)
            where TParameter : class
        {
            var logParameter = invoker.Parameters.FirstOrDefault(p => p.Type == typeof(TParameter));
            if(logParameter == null)
                return null;

            object objLogParameter;
            if (!parameterValues.TryGetValue(logParameter.Name, out objLogParameter))
                return null;

            var parameter = objLogParameter as TParameter;
            if (parameter == null)
                return null;

            return getResult(parameter);
        }
        /// <summary>
        /// Parameters for which the factory returns null are left out of the dictionary, so the
        /// invoker sees them as not supplied.
        /// </summary>
        private static Dictionary<string, object> ConstructParameters(DataExchangeCoreEngine coreEngine, Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs, Sage.Data.Exchange.Engine.InternalEngineInvoker invoker)
        {
            var parameters = new Dictionary<string, object>();

            var parameterFactory = new Sage.Data.Exchange.Engine.InternalEngineParameterFactory(coreEngine, processedArgs);

            // We just walk the parameters supported by the engine target method and construct appropriate
            // values based on what the user has passed via the command line switches
            foreach (var param in invoker.Parameters)
            {
                // Try and construct a value of the correct type for the parameter
                var parameter = parameterFactory.CreateParameterValue(param, invoker.Parameters, invoker.JobType);
                if (parameter != null)
                    parameters[param.Name] = parameter;
            }

            return parameters;
        }
        private static void SetupLogging(Sage.Data.Exchange.Engine.EngineCommandLineArgs processedArgs)
        {
            // Command-line log targets are set up first, then the database trace listener, so both
            // receive output.
            LogManager.SetupLogging(processedArgs.Logs);

            LogManager.SetupLogging(new LogTraceListener(new Sage.Data.Exchange.Engine.DbLogWriter(null, SQLiteStorage.GetInstance())));
        }
        /// <summary>
        /// Runs in the finally block, so values such as open streams built from switches are
        /// released whether the operation succeeded or failed.
        /// </summary>
        private static void DisposeParameters(Dictionary<string, object> parameters)
        {
            foreach (var parameter in parameters.Values)
            {
                var disposible = parameter as IDisposable;
                if (disposible == null)
                    continue;

                disposible.Dispose();
            }
        }
        /// <summary>
        /// Always throws. Application-code and aggregate exceptions are rethrown with their
        /// original stack trace; anything else is wrapped so callers always get an
        /// ApplicationCodeException or AggregateException.
        /// </summary>
        private static void ThrowFailedException(Exception ex)
        {
            if (ex is Sage.Data.Exchange.Model.ApplicationCodeException)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            }
            else if(ex is AggregateException)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            }
            else
            {
                throw new Sage.Data.Exchange.Model.ApplicationCodeException(ex.Message, null, ex);
            }
        }
    }
}

/*
 * Holds the run settings, preset to defaults that command-line or config-file values may
 * overwrite: a check interval kept in milliseconds (1 s becomes 1000), a 30 percent CPU threshold
 * and a 60 second timeout. StartTime is taken at construction and is the point the timeout is
 * measured from.
 */
using System;

namespace Sage.Zenvato.ObnoNia
{
    internal class Configuration
    {
        private const int   DEFAULT_CHECK_INTERVAL =   1;
        private const int   DEFAULT_CPU_THRESHOLD = 30;
        private const int   PROGRAM_TIME_OUT = 60;

        internal string     ConfigFile;
        internal bool       IsLoggingOn;
        internal int        CheckInterval;
        internal int        CPUThreshold;
        internal int        ProgramTimeOut;
        internal bool       ToStayAround;
        internal DateTime   StartTime;

        internal Configuration()
        {
            StartTime       = DateTime.Now;
            ConfigFile      = string.Empty;
            IsLoggingOn     = false;
            ToStayAround    = false;
            CheckInterval   = DEFAULT_CHECK_INTERVAL * 1000;
            CPUThreshold    = DEFAULT_CPU_THRESHOLD;
            ProgramTimeOut  = PROGRAM_TIME_OUT;
        }
    }
}

/*
 * Entry point of a start-up helper. It builds a Configuration from switches, which come from the
 * command line or from a config file named by a leading /configfile: switch, turns logging on if
 * asked, and hands over to WarmStart.Launch. With /stayaround it then keeps a hidden form running
 * until Windows ends the session. Any exception escaping these steps is caught in Main, so the
 * process ends quietly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;

namespace Sage.Zenvato.ObnoNia
{
    class Program
    {
        static bool GetParamValue(string param,string paramName,out string paramValue)
        {
            // Matches a case-insensitive prefix, so paramName must be lower-case, and the rest of
            // param becomes the value. Example: "/Threshold:40" checked against "/threshold:"
            // yields "40". Because it is a prefix match, "/log" also matches any switch that
            // begins with it.
            if(param.Length >= paramName.Length && param.Substring(0,paramName.Length).ToLower() == paramName)
            {
                paramValue  = param.Substring(paramName.Length);
                return true;
            }
            paramValue = string.Empty;
            return false;
        }

        static string[ ]  ReadConfigFile(string fileName ,string[] args)
        {
            ArrayList  retVal = new ArrayList();
            try
            {
                FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                StreamReader  reader  = File.OpenText(@fileInfo.DirectoryName +  @"\" + fileName);
                string line = null;
                while((line = reader.ReadLine()) != null)
                {
                    // Skips empty lines and lines starting with #; every other line is kept whole,
                    // spaces included.
                    if(line.Length > 0 && line.Substring(0,1) != "#")
                    {
                        retVal.Add(line);
                    }
                }
                reader.Close();
            }
            catch(Exception e)
            {
                Logger.LogWriteLine(e.Message);
            }
            // Starts at 1 to skip the /configfile: switch itself. These command-line switches are
            // added after the file's lines, so where both set the same value the command line
            // wins.
            for(int ix=1;ix<args.Length;ix++)
            {
                retVal.Add(args[ix]);
            }
            string[] configArgs = new string[retVal.Count];
            retVal.CopyTo(configArgs);
            return configArgs;
        }
        

        static void GetParamValues(string[] args,Configuration config)
        {
            string paramValue;
            string[] args2 = args;

            // The out argument writes straight into config.ConfigFile. It becomes the file name on
            // a match and an empty string otherwise.
            if(args.Length > 0 && GetParamValue(args[0],"/configfile:",out config.ConfigFile))
            {
                args2 = ReadConfigFile(config .ConfigFile,args);
            }

            for(int ix=0;ix<args2.Length;ix++)
            {
                string arg = args2[ix];
                if(GetParamValue(arg,"/log",out paramValue))
                {
                    config.IsLoggingOn   = true;
                }
                else if(GetParamValue(arg,"/checkinterval:",out paramValue))
                {
                    // Converts seconds to milliseconds: "/checkinterval:5" gives 5000. A
                    // non-numeric value makes int.Parse throw, and the exception reaches Main's
                    // catch, so no warm-up runs.
                    config.CheckInterval = int.Parse(paramValue) * 1000;
                }
                else if(GetParamValue(arg,"/threshold:",out paramValue))
                {
                    config.CPUThreshold = int.Parse(paramValue);
                }
                else if(GetParamValue(arg,"/timeout:",out paramValue))
                {
                    config.ProgramTimeOut = int.Parse(paramValue);
                }
                else if(GetParamValue(arg,"/stayaround",out paramValue))
                {
                    config.ToStayAround = true;
                }
            }
        }

        public static void Main(string[] args)
        {
            try
            {
                Configuration config = new Configuration();
                GetParamValues(args,config);
                // Must come before any LogWriteLine, since the logger writes nothing while the
                // flag is off.
                Logger.IsLoggingOn  = config.IsLoggingOn;
                Logger.LogWriteLine("StartTime :" + config.StartTime.ToString());
                Logger.LogWriteLine("Config File :" + config.ConfigFile);
                Logger.LogWriteLine("Logging " + (config.IsLoggingOn ? "on" : "off"));
                Logger.LogWriteLine("Check interval :" + config.CheckInterval.ToString());
                Logger.LogWriteLine("CPU Threshold :" + config.CPUThreshold.ToString());
                Logger.LogWriteLine("Timeout :" + config.ProgramTimeOut.ToString());
                Logger.LogWriteLine(config.ToStayAround ? "Stayaround" : "No stayaround");
                WarmStart.Launch(config);
                Logger.LogWriteLine("Done");
                if(config.ToStayAround)
                {
                    Logger.LogWriteLine("Waitng for shutdown message...");
                    // Blocks here until the hidden form closes, which it does when WM_ENDSESSION
                    // reports that the session is ending.
                    System.Windows.Forms.Application.Run(new HiddenForm());
                }
            }
            catch(Exception e)
            {
                Logger.LogWriteLine(e.Message);
            }
            //This try is the interceptor to  catch programatic errors (as opposed to a zenvatounhandledexception errors) that will
            //cause the form to be displayd if left unchecked.
            //One case in point is when we're running the staywaround option.  After the pervasive load, the threshold is met since there
            //little other activity.  The program ends and when we go to load Farpoint, it throws a "not found" exception that will
            //cause the form to pop up.  This interceptor is the result of that scenario.
            catch{}
        }
    }
}

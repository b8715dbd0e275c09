namespace Sage.Zenvato.Advisor.Hook.HookThreading
{
    /// <summary>
        /// A class that represents a method signature that can then be called  
        /// in the athread that is going to be managed by the HookThreading. 
        /// </summary>
    public class ThreadCommandLine
    {
        public ThreadCommandLine(ExecuteThisFunc fn)
        {
            // The payload stays null unless it is set.
            this.Func = fn;
        }

        public ThreadCommandLine(ExecuteThisFunc fn, object payload)
        {
            this.Func = fn;
            this.Payload = payload;
        }

        /// <summary>
        /// Method signature that needs to be called in the thread managed by the HookThreading.
        /// </summary>
        /// <param name="payLoad"></param>
        public delegate void ExecuteThisFunc(object payLoad);

        //Should do the work
        internal ExecuteThisFunc Func
        {
            get;
            private set;
        }

        /// <summary>
        /// When the method signature being executed is awaiting a parameter.
        /// </summary>
        public object Payload
        {
            get;
            set;
        }

        //Debugging: name of the method being executed
        internal string MethodToExecName 
        {
            get
            {
                // Returns an empty string when no delegate is set, so logging never throws.
                string methodName = string.Empty;
                if (Func != null)
                {
                    // A lambda reports its compiler-assigned name here.
                    methodName = Func.Method.Name;
                }
                return methodName;
            }
        }
    }
}

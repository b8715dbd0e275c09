namespace MelmeNex.Core
{
    /// <summary>
    /// Abstructing the monitoring of windows messages. 
    /// 
    /// </summary>
    public abstract class AppWindowMessageMonitor 
    {
        /// <summary>
        ///Never called, the engine is long lived. 
        /// </summary>
        public virtual void Shutdown()
        { }

        /// <summary>
        /// Clearns the current state of each  
        /// </summary>
        protected virtual void ClearCurrentState()
        {
            //Not certain we need this, or it should be pushed to the app action maanger
            //Savefile currently no on needs this opt'ed not to implement. 
        }

        /// <summary>
        /// The default does nothing; derived monitors decide whether and how to lock while clearing
        /// state.
        /// </summary>
        public virtual void ClearCurrentState_Lock()
        {
        }
    }
}

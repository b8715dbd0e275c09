using System;
using MelmeNex.Shared;
using MelmeNex.Shared.Logging;

namespace MelmeNex.Core
{
    /// <summary>
    /// This class provides a base implementation of the component lifecycle and basic event handling. This class can thus be used
    /// through composition or inheritance or both depending on the different types of behavior sought by the client.
    /// </summary>
    public abstract class AdvisorComponentBase
    {
        /// <summary>
        /// The lifecycle runs Shutdown -&gt; Initialize -&gt; Stopped -&gt; Start -&gt; Running
        /// -&gt; Stop -&gt; Stopped -&gt; Shutdown. Shutdown is the default value, so a new
        /// component begins there.
        /// </summary>
        public enum State { Shutdown, Stopped, Running, Initialized, EngineRunning, Invalid, Started }

        /// <summary>
        /// Indicates the current retrieved state of the component.
        /// </summary>
        public State CurrentState { get; protected set; }

        /// <summary>
        /// Event raised after the component is successfully started.
        /// </summary>
        public event EventHandler Started;

        /// <summary>
        /// Event raised after the component is successfully stopped.
        /// </summary>
        public event EventHandler Stopped;

        /// <summary>
        /// Event raised after the initialize method has been called on the component.
        /// </summary>
        public event EventHandler InitializeComplete;

        /// <summary>
        /// Event raised after the shutdown method has been called on the component.
        /// </summary>
        public event EventHandler ShutdownComplete;

        /// <summary>
        /// Performs initialization actions of the component and brings it to
        /// a Stopped state.
        /// </summary>
        public virtual void Initialize(AdvisorSystem System)
        {
            // Tally up the initialization...
            if (CurrentState == State.Shutdown)
            {
                // Runs only from the Shutdown state, so repeated Initialize calls are ignored.
                PerformIntitialize();
            }
        }

        /// <summary>
        /// Shuts the component down and brings it to a Shutdown state.
        /// </summary>
        public virtual void Shutdown(AdvisorSystem System)
        {
            // Runs from any state, with no guard.
            PerformShutdown();
        }

        /// <summary>
        /// Place holder for component to start  - the component should not
        /// begin running until all components in the system have retrieved 
        /// their resources.
        /// </summary>
        /// <returns>Indicates success or failure</returns>
        public virtual Boolean Start()
        {
            // Always returns true. A derived class must override it to report failure.
            PerformStart();
            return (true);
        }

        /// <summary>
        /// Place holder for component to stop processing and return its
        /// required resources to the system. 
        /// </summary>
        /// <returns>Indicates success or failure</returns>
        public virtual Boolean Stop()
        {
            PerformStop();
            return (true);
        }

        /// <summary>
        /// Performs the actual startup functionality of the component. When this comonent successfully
        /// completes, it should call CompleteStart.
        /// </summary>
        protected virtual void PerformStart()
        {
            CompleteStart();
        }

        /// <summary>
        /// Raises the Started event and changes the state to running.
        /// </summary>
        protected virtual void CompleteStart()
        {

            // Grab current reference to event and note that we don't
            // mind if the reference is set to null during execution of the 
            // method - thus there is a race condition avoidance optimtization
            // applied.
            EventHandler theStartedEvent = Started;
            // The state is set before handlers run, so handlers see Running.
            CurrentState = State.Running;
            if (theStartedEvent != null)
            {
                theStartedEvent(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Performs the actual stop functionality for the component. WHen this component successfully completes, it should call
        /// CompleteStop.
        /// </summary>
        protected virtual void PerformStop()
        {
            // An override that skips CompleteStop leaves the state unchanged and never raises
            // Stopped.
            CompleteStop();
        }

        /// <summary>
        /// Raises the Stopped event and changes the state to stopped.
        /// </summary>
        protected virtual void CompleteStop()
        {
            EventHandler theStoppedEvent = Stopped;
            CurrentState = State.Stopped;
            if (theStoppedEvent != null)
            {
                theStoppedEvent(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Performs the actual initialize functionality of the component. When this comonent successfully
        /// completes, it should call CompleteInitialize.
        /// </summary>
        protected virtual void PerformIntitialize()
        {
            // An override must still call CompleteInitialize, or the state stays Shutdown and
            // Initialize will run again.
            CompleteInitialize();
        }

        /// <summary>
        /// Raises the InitializeComplete event and changes the state to stopped.
        /// </summary>
        protected virtual void CompleteInitialize()
        {
            EventHandler theInitializeCompleteEvent = InitializeComplete;
            // Initialize ends in Stopped, not Running. Start must be called separately.
            CurrentState = State.Stopped;
            if (theInitializeCompleteEvent != null)
            {
                theInitializeCompleteEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Performs the actual shutdown functionality of the component. When this comonent successfully
        /// completes, it should call CompleteShutdown.
        /// </summary>
        protected virtual void PerformShutdown()
        {
            CompleteShutdown();
        }

        /// <summary>
        /// Raises the ShutdownComplete event and changes the state to shutdown.
        /// </summary>
        protected virtual void CompleteShutdown()
        {
            EventHandler theShutdownCompleteEvent = ShutdownComplete;
            CurrentState = State.Shutdown;
            if (theShutdownCompleteEvent != null)
            {
                theShutdownCompleteEvent(this, EventArgs.Empty);
            }
        }
    }
}

using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Runtime.ExceptionServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading;

namespace Sage.Zenvato.VelbeVo
{
    /// <summary>
    /// Hosts the screen automation service in the running desktop program: the program starts it
    /// once its main window exists (on that window's thread, so requests open screens there) and
    /// stops it when it closes. The address is the appSetting VelbeVoServiceUrl, else 127.0.0.1.
    /// Requests run on the synchronization context the host was opened on, as WCF's default
    /// (UseSynchronizationContext) has it; Mono's dispatcher doesn't, so the host's operations do it
    /// themselves (RunOnContext).
    /// </summary>
    public static class VelbeVoHost
    {
        public const string AddressSetting = "VelbeVoServiceUrl";
        public const string DefaultAddress = "http://127.0.0.1:18745/VelbeVo";

        private static ServiceHost s_host;

        public static Uri Address
        {
            get { return new Uri(ConfigurationManager.AppSettings[AddressSetting] ?? DefaultAddress); }
        }

        public static void Start()
        {
            if (s_host != null)
                return;
            ServiceHost host = new ServiceHost(typeof(VelbeVo));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(IVelbeVo), new BasicHttpBinding(), Address);
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
                foreach (OperationDescription operation in endpoint.Contract.Operations)
                    operation.Behaviors.Add(new RunOnContext(context));
            host.Open();
            s_host = host;
        }

        public static void Stop()
        {
            if (s_host == null)
                return;
            try
            {
                s_host.Close();
            }
            catch (CommunicationException)
            {
                s_host.Abort();
            }
            s_host = null;
        }

        /// <summary>Runs an operation's calls on the synchronization context given (Send: the call waits).</summary>
        private sealed class RunOnContext : IOperationBehavior, IOperationInvoker
        {
            private readonly SynchronizationContext m_context;
            private IOperationInvoker m_invoker;

            public RunOnContext(SynchronizationContext context)
            {
                m_context = context;
            }

            public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
            {
                m_invoker = dispatchOperation.Invoker;
                dispatchOperation.Invoker = this;
            }

            public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }
            public void Validate(OperationDescription operationDescription) { }

            public object[] AllocateInputs()
            {
                return m_invoker.AllocateInputs();
            }

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                object result = null;
                object[] outs = null;
                ExceptionDispatchInfo error = null;
                m_context.Send(_ =>
                {
                    try
                    {
                        result = m_invoker.Invoke(instance, inputs, out outs);
                    }
                    catch (Exception e)
                    {
                        error = ExceptionDispatchInfo.Capture(e);
                    }
                }, null);
                error?.Throw();
                outputs = outs;
                return result;
            }

            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
            {
                throw new NotSupportedException();
            }

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
            {
                throw new NotSupportedException();
            }

            public bool IsSynchronous
            {
                get { return true; }
            }
        }
    }
}

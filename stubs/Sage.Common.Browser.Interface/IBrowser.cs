// Stands in for Sage.Common.Browser.Interface (IBrowser, IBrowserControl<T>, LoadErrorEventArgs,
// IJavascriptResponse): the browser contract through which the cloud clients' set-up screens drive the
// program's web view. Only the members the program's browser implements.
using System;
using System.Net;
using System.Threading.Tasks;

namespace Sage.Common.Browser.Interface
{
    public interface IJavascriptResponse
    {
        bool Success { get; }

        object Result { get; }

        string Message { get; }
    }

    public class LoadErrorEventArgs : EventArgs
    {
        public LoadErrorEventArgs(Uri url, string errorText)
        {
            Url = url;
            ErrorText = errorText;
        }

        public Uri Url { get; }

        public string ErrorText { get; }
    }

    public interface IBrowser : IDisposable
    {
        bool LegacyBindingEnabled { get; set; }

        event EventHandler<EventArgs> IsBrowserInitialisedChanged;

        event EventHandler<Uri> FrameLoadStart;

        event EventHandler<Uri> FrameLoadEnd;

        event EventHandler<Uri> LoadingStateChanged;

        event EventHandler<LoadErrorEventArgs> LoadError;

        bool IsBrowserInitialised { get; }

        bool CanExecuteJavascriptInMainFrame { get; }

        void ShowDevTools();

        void LoadHtml(string html, bool base64Encoded);

        Task<IJavascriptResponse> EvaluateScriptAsync(string methodName, params object[] args);

        void RegisterScriptCallBack(string name, object objectToBind, bool isAsync);

        void SetCookies(Uri url, CookieCollection cookies);

        void Focus();
    }

    public interface IBrowserControl<T> : IBrowser
    {
    }
}

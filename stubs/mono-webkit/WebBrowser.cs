// Stand-in web engine, not a browser: Mono's WebBrowser control loads it under MONO_BROWSER_ENGINE=webkit,
// since Debian ships no Gecko for its own engine. It reads each page's text (file: and http: through
// WebClient), keeps the history and raises the load events the control turns into Navigating and Navigated.
// It draws nothing and runs no script.
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private List<string> history = new List<string>();
        private int current = -1;
        private string html = "", loaded;
        private IDocument document;

        public WebBrowser()
        {
            object element = new Dom(typeof(IElement), m => m == "get_OuterHTML" ? html : null).GetTransparentProxy();
            document = (IDocument)new Dom(typeof(IDocument), m => m == "get_Url" ? loaded : m == "get_DocumentElement" ? element : null).GetTransparentProxy();
        }

        public bool Load(IntPtr handle, int width, int height) { return true; }
        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }
        public void ExecuteScript(string script) { throw new NotSupportedException(); }
        public void Render(byte[] data) { throw new NotSupportedException(); }
        public void Render(string html) { throw new NotSupportedException(); }
        public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }
        public bool Initialized { get { return true; } }
        public bool Offline { get; set; }
        public IWindow Window { get { throw new NotSupportedException(); } }
        public IDocument Document { get { return loaded == null ? null : document; } }
        public INavigation Navigation { get { return this; } }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;

        public bool CanGoBack { get { return current > 0; } }
        public bool CanGoForward { get { return current < history.Count - 1; } }
        public int HistoryCount { get { return history.Count; } }
        public bool Back() { return Move(-1); }
        public bool Forward() { return Move(1); }
        public void Reload() { if (current >= 0) Open(); }
        public void Reload(ReloadOption option) { Reload(); }
        /// <summary>
        /// Stop does nothing here, while a real engine cancels the page load in progress.
        /// </summary>
        public void Stop() { }
        public void Home() { throw new NotSupportedException(); }
        /// <summary>
        /// Jumping to a history index is refused here, while a real engine moves to that entry.
        /// </summary>
        public void Go(int index) { throw new NotSupportedException(); }
        public void Go(int index, bool relative) { throw new NotSupportedException(); }
        public void Go(string url, LoadFlags flags) { throw new NotSupportedException(); }

        //An address without a scheme is taken as http://, an empty one as about:blank.
        public void Go(string url)
        {
            Uri address;
            if (url.Length == 0) url = "about:blank";
            if (!Uri.TryCreate(url, UriKind.Absolute, out address)) address = new Uri("http://" + url);
            history.RemoveRange(current + 1, history.Count - current - 1);
            history.Add(address.AbsoluteUri); current++;
            Open();
        }

        private bool Move(int step)
        {
            if (current + step < 0 || current + step >= history.Count) return false;
            current += step; Open();
            return true;
        }

        private void Open()
        {
            string address = history[current];
            if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(address, ""));
            // The page is read synchronously, so all three load events have fired before Go, Back,
            // Forward or Reload return, whereas a real engine loads in the background and raises
            // them later. The tests rely on this when they read DocumentText right after a call.
            try { html = address == "about:blank" ? "" : new WebClient().DownloadString(address); }
            catch (System.Exception e) { html = e.Message; }
            loaded = address;
            if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(address));
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(address));
        }
    }

    //Answers the DOM members the control reads (answer gives null for the others, which then throw).
    class Dom : RealProxy
    {
        private Func<string, object> answer;
        public Dom(Type type, Func<string, object> answer) : base(type) { this.answer = answer; }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            object value = answer(call.MethodName);
            if (value == null) return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}

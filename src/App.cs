/*
 * Reads the music, cover, title, auto and loop values from the host's startup parameters and
 * builds the root Page from them. Missing keys fall back to empty strings, no autoplay and looping
 * on. When no debugger is attached, unhandled exceptions are marked handled and passed to the
 * hosting browser page as a JavaScript Error carrying the message and stack trace.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace WindStylePlayer
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += new StartupEventHandler(this.Application_Startup);
            this.Exit += new EventHandler(this.Application_Exit);
            this.UnhandledException += new EventHandler<ApplicationUnhandledExceptionEventArgs>(this.Application_UnhandledException);
    
            InitializeComponent();
        }
        
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string music = string.Empty;
            string cover = string.Empty;
            string title = string.Empty;
            bool auto = false;
            bool loop = true;

            if (e.InitParams.Keys.Contains("music"))
                music = e.InitParams["music"];

            if (e.InitParams.Keys.Contains("cover"))
                cover = e.InitParams["cover"];

            if (e.InitParams.Keys.Contains("title"))
                title = e.InitParams["title"];

            if (e.InitParams.Keys.Contains("auto"))
                auto = bool.Parse(e.InitParams["auto"]);

            if (e.InitParams.Keys.Contains("loop"))
                loop = bool.Parse(e.InitParams["loop"]);

            // Empty music or cover strings are passed on unchanged; Page checks for them itself.
            this.RootVisual = new Page(music, cover, title, auto, loop);
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!Debugger.IsAttached)
            {
                // Marking the exception handled keeps the application running instead of letting
                // the runtime stop it.
                e.Handled = true;
                try
                {
                    string errMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                    // Double quotes become single quotes and each CRLF becomes the two characters
                    // backslash and n, so the text stays inside a one-line JavaScript string
                    // literal.
                    errMsg = errMsg.Replace('"', '\'').Replace("\r\n", @"\n");
                    // Any failure of this call, for example when the browser bridge is
                    // unavailable, is swallowed by the empty catch.
                    HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight 2 Application " + errMsg + "\");");
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

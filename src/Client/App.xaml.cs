using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Reflection;
using System.Windows.Threading;
using System.Windows.Browser;

namespace Checkers.Client
{
	public partial class App : Application
	{
		public static String Product
		{
			get
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// The cast result is used directly, so a missing attribute throws here.
				AssemblyProductAttribute product = (AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute));
				return product.Product;
			}
		}

		public static String Version
		{
			get
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				AssemblyName assemblyName = new AssemblyName(assembly.FullName);
				// ToString(3) gives major.minor.build, as in "Version 1.2.3".
				return "Version " + assemblyName.Version.ToString(3);		// major, minor, build
			}
		}

		public static String Copyright
		{
			get
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
				return copyright.Copyright;
			}
		}

		public App()
		{
			this.Startup += this.Application_Startup;
			this.Exit += this.Application_Exit;
			this.UnhandledException += this.Application_UnhandledException;

			this.InitializeComponent();
		}

		public static App Instance
		{
			get
			{
				return (App)App.Current;
			}
		}

		public MainPage MainPage
		{
			get
			{
				return (MainPage)RootVisual;
			}
		}

		private void Application_Startup(object sender, StartupEventArgs e)
		{
			this.RootVisual = new MainPage();
		}

		private void Application_Exit(object sender, EventArgs e)
		{

		}

		private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
		{
			// If the app is running outside of the debugger then report the exception using
			// the browser's exception mechanism. On IE this will display it a yellow alert 
			// icon in the status bar and Firefox will display a script error.
			if (!System.Diagnostics.Debugger.IsAttached)
			{

				// NOTE: This will allow the application to continue running after an exception has been thrown
				// but not handled. 
				e.Handled = true;

				Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });

			}
		}

		private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
		{
			try
			{
				// Double quotes become single quotes and line breaks become \n, so the message
				// fits inside the quoted string passed to Eval.
				string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
				errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

				// Any failure while reporting is caught and ignored, so reporting never raises a
				// second unhandled exception.
				System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
			}
			catch (Exception)
			{
			}
		}
	}
}

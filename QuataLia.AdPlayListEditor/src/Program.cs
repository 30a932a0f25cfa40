/*
 * Starts the playlist editor. A named mutex and a check for another process at the same path stop
 * a second copy from running. A window handle read from loader_handle.dat decides whether
 * assembly-load progress goes to an external loader window or to the built-in splash screen.
 * Before the main form runs, Main attaches handlers for assembly loading, for resolving bundled
 * libraries from embedded resources, and for culture and exit. AppLogger wraps one buffered file
 * logger that opens on first use; Close must run at exit so buffered entries reach signway.log.
 */
namespace QuataLia.AdPlayListEditor
{
	using System;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;

	using QuataLia.Utilities;
	using QuataLia.AdPlayListEditor.Properties;
	using QuataLia.Utilities.Logger;
	using QuataLia.Utilities.Logger.Loggers;
	using System.Globalization;
	using QuataLia.SignWayBroadcast.SharedLib;

	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// With initiallyOwned true, a process that finds the mutex already held elsewhere does
			// not own it, so the zero-timeout WaitOne below fails and Main returns at once.
			Mutex appRunningMutex = new Mutex(true, "ADPlaylistMutex");
			if (!appRunningMutex.WaitOne(0, false))
			{
				return;
			}

			try
			{
				// The first line of the file is a hex window handle, optionally prefixed "0x"; for
				// example "0x1A2B" becomes "1A2B" and parses to 6699. A missing file, an empty
				// file or bad text is swallowed, leaving the handle at zero.
				using (StreamReader sr = new StreamReader(Application.StartupPath + "\\loader_handle.dat"))
				{
					string strHandle = sr.ReadLine();
					if (!strHandle.Equals(String.Empty))
					{
						strHandle = strHandle.Replace("0x", "");
						Utilities.m_hSplashWnd = Int32.Parse(strHandle, NumberStyles.HexNumber);
					}
				}
			}
			catch (Exception) { }

			// Zero means no loader window handle was read, so the editor shows its own splash
			// screen instead.
			if (Utilities.m_hSplashWnd == 0)
			{
				SplashScreen.ShowSplashScreen();
			}

			// Attached before the remaining setup so that assemblies loaded from this point on are
			// reported as progress.
			AppDomain.CurrentDomain.AssemblyLoad += new AssemblyLoadEventHandler(ShowAssemblies);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			// CatchException sends exceptions thrown on the UI thread to
			// Application.ThreadException rather than letting them reach the domain-level handler.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

			System.Globalization.CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US");
			Application.CurrentCulture = cultureInfo;

			// This must be attached before MainForm is created, because the form's libraries are
			// found through this handler.
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			Application.ApplicationExit += new EventHandler(Application_ApplicationExit);

			// 중복 실행검사
			if (CheckRunningInstance())
			{
				string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
				AppLogger.Log(AppLogger.LoggerLevel.Info, "Application is running. (ver" + strVersion + ")");
				// Environment.Exit raises no ApplicationExit, so the buffered log is written here.
				AppLogger.Close();
				Environment.Exit(0);
			}

			// This blocks until the main form closes.
			Application.Run(new MainForm());
			// The mutex is held while the editor runs.
			GC.KeepAlive(appRunningMutex);
		}

		#region Loader Handler
		/// <summary>
		/// Reports each newly loaded assembly by name. When no loader handle was read, the name
		/// goes to the built-in splash status; otherwise it is sent as a message to the loader
		/// window.
		/// </summary>
		public static void ShowAssemblies(object sender, AssemblyLoadEventArgs e)
		{
			string message = "Loading " + e.LoadedAssembly.GetName().Name;

			if (Utilities.m_hSplashWnd == 0)
			{
				SplashScreen.SetStatus("Loading module: " + e.LoadedAssembly.GetName().Name);
				return;
			}
			
			MessageSender.SendMessage(Utilities.m_hSplashWnd, message);
		}
		#endregion

		#region Check Running Instance
		/// <summary>
		/// 중복 인스턴스 실행 체크
		/// </summary>
		private static bool CheckRunningInstance()
		{
			// Lists the processes that share this process's name. A match counts only when its
			// main module path equals this assembly's location, so a copy started from another
			// folder is not treated as a duplicate.
			Process currentRunningProcess = Process.GetCurrentProcess();
			Process[] activeProcess = Process.GetProcessesByName(currentRunningProcess.ProcessName);

			foreach (Process process in activeProcess)
			{
				// 현재 동일한 프로세스명의 프로세스 가운데 실행위치가 동일한 경우
				if (process.Id != currentRunningProcess.Id)
				{
					if (Assembly.GetExecutingAssembly().Location.Replace("/ ", @"\ ") == process.MainModule.FileName)
					{
						return true;
					}
				}
			}

			return false;
		}
		#endregion

		#region CurrentDomain Handlers
		/// <summary>
		/// Serves the listed libraries from byte arrays embedded in the resources, matching the
		/// requested name by prefix. For example, a request whose name starts with
		/// "DevExpress.XtraGrid" takes the XtraGrid branch. Any other name returns null, so the
		/// runtime's normal failure applies.
		/// </summary>
		private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			if (args.Name.StartsWith("QuataLia.Utilities"))
			{
				return Assembly.Load(Resources.QuataLia_Utilities);
			}
			else if (args.Name.StartsWith("antlr.runtime"))
			{
				return Assembly.Load(Resources.antlr_runtime);
			}
			else if (args.Name.StartsWith("DevExpress.Data"))
			{
				return Assembly.Load(Resources.DevExpress_Data_v10_1);
			}
			else if (args.Name.StartsWith("DevExpress.Utils"))
			{
				return Assembly.Load(Resources.DevExpress_Utils_v10_1);
			}
			else if (args.Name.StartsWith("DevExpress.XtraEditors"))
			{
				return Assembly.Load(Resources.DevExpress_XtraEditors_v10_1);
			}
			else if (args.Name.StartsWith("DevExpress.XtraGrid"))
			{
				return Assembly.Load(Resources.DevExpress_XtraGrid_v10_1);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 다른 Assembly의 연결참조가 있는 경우 로드될때 발생되는 이벤트
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private static void CurrentDomain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
		{
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
		}

		/// <summary>
		/// Deletes the buffer folder under the startup path together with its contents, ignoring
		/// any error.
		/// </summary>
		private static void Application_ThreadExit(object sender, EventArgs e)
		{
			try
			{
				if (Directory.Exists(Application.StartupPath + "\\buffer\\"))
				{
					Directory.Delete(Application.StartupPath + "\\buffer\\", true);
				}
			}
			catch { }
		}

		/// <summary>
		/// Logs the exit, then removes the buffer folder, and closes the logger last so the exit
		/// line is written out with the buffered entries.
		/// </summary>
		private static void Application_ApplicationExit(object sender, EventArgs e)
		{
			AppLogger.Log(AppLogger.LoggerLevel.Info, "Application exits.");

			try
			{
				if (Directory.Exists(Application.StartupPath + "\\buffer\\"))
				{
					Directory.Delete(Application.StartupPath + "\\buffer\\", true);
				}
			}
			catch { }
		
			AppLogger.Close();
		}
		#endregion
	}

	#region AppLogger
	public class AppLogger
	{
		public enum LoggerLevel
		{
			Debug,
			Verbose,
			Config,
			Info,
			Warning,
			Exception
		}

		#region Fields (1)

		/// <summary>
		/// application log describing
		/// </summary>
		private static FileLogger m_Logger = null;

		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// AppLogger static singleton constructor
		/// </summary>
		static AppLogger()
		{
			// Runs once, on the first use of AppLogger, so the log file opens the first time Log
			// or Close is called. Buffering is on, which is why Close must be called on every exit
			// path.
			m_Logger = QuataLia.Utilities.Logger.Logger.CreateFileLogger(Application.StartupPath + "\\signway.log", "{ts}{z}  [{ln:1w}]  {msg}");
			
			m_Logger.Level = Level.Info;
			m_Logger.IsBufferingEnabled = true;
			m_Logger.BufferSize = 1000;
			m_Logger.Open();
		}

		/// <summary>
		/// AppLogger private constructor
		/// </summary>
		private AppLogger()
		{
		}

		#endregion Constructors

		#region Methods (3)

		/// <summary>
		/// Public static logging mehtod in Debug level.
		/// </summary>
		/// <param name="message">
		/// logging message.
		/// </param>
		public static void Log( string message )
		{
			// The single-argument overload always logs at Debug.
			Log( LoggerLevel.Debug, message );
		}

		/// <summary>
		/// Public static loggign method with LoggingLevel.
		/// </summary>
		/// <param name="loggerLevel">
		/// Loggin level.
		/// </param>
		/// <param name="message">
		/// Logging message.
		/// </param>
		public static void Log( LoggerLevel loggerLevel, string message )
		{
			// Maps each LoggerLevel to the library Level of the same name. An undefined value cast
			// to LoggerLevel falls through to Info.
			switch (loggerLevel)
			{
				case LoggerLevel.Debug:
					m_Logger.Log(Level.Debug, message);
					break;
				case LoggerLevel.Verbose:
					m_Logger.Log( Level.Verbose, message );
					break;
				case LoggerLevel.Config:
					m_Logger.Log( Level.Config, message );
					break;
				case LoggerLevel.Info:
					m_Logger.Log(Level.Info, message);
					break;
				case LoggerLevel.Warning:
					m_Logger.Log( Level.Warning, message );
					break;
				case LoggerLevel.Exception:
					m_Logger.Log( Level.Exception, message );
					break;
				default:
					m_Logger.Log(Level.Info, message);
					break;
			}
		}

		/// <summary>
		/// Close logger.
		/// </summary>
		public static void Close()
		{
			// Called both from the duplicate-instance path in Main and from
			// Application_ApplicationExit.
			m_Logger.Close();
		}

		#endregion Methods
	}
	#endregion
}

/*
 * Wraps one NLog logger in static methods for the Debug, Info, Warn, Error and Fatal levels, with
 * overloads that take an exception, a message, or both. Before calling NLog, most message
 * overloads copy the text to a second channel. Debug, Info and Warn send it to trace output
 * through DebugWriteLineInfo. Error and Fatal send it to OnlineLogHelper.VersioningErrorLog
 * through DebugWriteLineError. If NLog throws, the catch sends the failure, the original payload
 * and ConstStatus.AppName marker lines through DebugWriteLineError, so the NLog failure is
 * reported rather than passed on. A nested adapter maps an account-center ILogger interface onto
 * these methods.
 */
using System;
using System.Configuration.Internal;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Policy;

namespace Windows4FendaToFileRepair.Helper
{
	public static partial class LoggerHelper
	{
		/// <summary>
		/// Set once in the static constructor, where GetCurrentClassLogger names the logger after
		/// LoggerHelper, so every entry carries that name whichever class called the wrapper.
		/// </summary>
		private static readonly NLog.ILogger logger;

		/// <summary>
		/// Writes "ok" and then the memory load and installed-memory figures, space-separated, when
		/// both queries return true, and writes "no" otherwise. The &amp;&amp; short-circuits, so
		/// the installed-memory query is skipped when the first one fails. Any exception is
		/// discarded.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void WriteMemLog()
		{
			try
			{
                var mem = new MemoryStatusEx();
                if (GlobalMemoryStatusEx(mem) && GetPhysicallyInstalledSystemMemory(out long installedMemory))
                {
                    Debug("ok");
                    Debug(mem.DwMemoryLoad + " " + installedMemory);
                }
                else
                {
                    Debug("no");
                }
            }
			catch
			{

			}
		}

		/// <summary>
		/// The exception-only overloads at the Debug, Info, Warn and Error levels go straight to
		/// NLog with no trace copy. On failure they report, in order, the NLog error, AppName, the
		/// exception text and AppName.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Debug(Exception exception)
		{
			try
			{
				logger.Debug(exception);
			}
			catch (Exception ex)
			{
				DebugWriteLineError(ex.ToString());
				DebugWriteLineError(ConstStatus.AppName);
				DebugWriteLineError(exception.ToString());
				DebugWriteLineError(ConstStatus.AppName);
			}
		}

		/// <summary>
		/// The message reaches trace output before NLog is tried, so it shows in a debugger even
		/// when NLog throws.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Debug(string message)
		{
			try
			{
                DebugWriteLineInfo(message);
				logger.Debug(message);
			}
			catch (Exception ex)
			{
				DebugWriteLineError(ex.ToString());
				DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Debug(Exception exception, string message)
		{
			try
			{
                DebugWriteLineInfo(message);
                logger.Debug(exception, message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Info(Exception exception)
		{
			try
			{
				logger.Info(exception);
			}
			catch (Exception ex)
			{
				DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Info(string message)
		{
			try
			{
                DebugWriteLineInfo(message);
                logger.Info(message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Info(Exception exception, string message)
		{
			try
			{
                DebugWriteLineInfo(message);
                logger.Info(exception, message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Warn(Exception exception)
		{
			try
			{
				logger.Warn(exception);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Warn(string message)
		{
			try
			{
                DebugWriteLineInfo(message);
                logger.Warn(message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		/// <summary>
		/// Besides the message, this overload also traces the exception's Message and StackTrace
		/// before the NLog call.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Warn(Exception exception, string message)
		{
			try
			{
                DebugWriteLineInfo(message);
                DebugWriteLineInfo(exception.Message);
                DebugWriteLineInfo(exception.StackTrace);
                logger.Warn(exception, message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Error(Exception exception)
		{
			try
			{
				logger.Error(exception);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		/// <summary>
		/// The Error and Fatal message overloads pass the message to DebugWriteLineError before
		/// NLog, so each such message reaches that channel even when NLog succeeds. This fallback
		/// reports ex.Message rather than the full ToString().
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Error(string message)
		{
			try
			{
                DebugWriteLineError(message);
                logger.Error(message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.Message);
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Error(Exception exception, string message)
		{
			try
			{
                DebugWriteLineError(message);
                logger.Error(exception, message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		/// <summary>
		/// At Fatal level the full exception text goes to DebugWriteLineError before NLog is
		/// called, unlike the exception-only overloads at lower levels.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Fatal(Exception exception)
		{
			try
			{
                DebugWriteLineError(exception.ToString());
                logger.Fatal(exception);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Fatal(string message)
		{
			try
			{
                DebugWriteLineError(message);
                logger.Fatal(message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Fatal(Exception exception, string message)
		{
			try
			{
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(message);
                logger.Fatal(exception, message);
			}
			catch (Exception ex)
			{
                DebugWriteLineError(ex.ToString());
                DebugWriteLineError(ConstStatus.AppName);
                DebugWriteLineError(exception.ToString());
                DebugWriteLineError(message);
                DebugWriteLineError(ConstStatus.AppName);
            }
		}

		/// <summary>
		/// Each message sits between two AppName lines, which marks where one entry ends and the
		/// next begins. Debug.WriteLine is conditional on DEBUG, so builds without that symbol
		/// write nothing here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DebugWriteLineInfo(string message)
		{
			try
			{
                System.Diagnostics.Debug.WriteLine(ConstStatus.AppName);
                System.Diagnostics.Debug.WriteLine(message);
                System.Diagnostics.Debug.WriteLine(ConstStatus.AppName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// This is the fallback target of every catch above. Any exception it raises is swallowed
		/// here, so reporting a failure cannot itself throw from inside this method.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DebugWriteLineError(string message)
		{
			try
			{
				OnlineLogHelper.VersioningErrorLog(message);
            }
			catch
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DebugWriteLineGa(string message)
		{
		}

		/// <summary>
		/// Runs once, before the first use of any LoggerHelper member, so logger is assigned before
		/// any wrapper reads it.
		/// </summary>
		static LoggerHelper()
		{
			logger = NLog.LogManager.GetCurrentClassLogger();
		}

		/// <summary>
		/// Adapter that implements the account center's ILogger by delegating to the static
		/// wrappers. It holds no state of its own.
		/// </summary>
		public class AccountCenterLogger : AccountCenterV3.Services.Interfaces.ILogger
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Debug(string message)
			{
				LoggerHelper.Debug(message);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Error(string message, Exception ex = null)
			{
				// A null ex selects the message-only Error overload; otherwise the overload that
				// logs both the exception and the message is used.
				if (ex == null)
				{
					LoggerHelper.Error(message);
				}
				else
				{
					LoggerHelper.Error(ex, message);
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Info(string message)
			{
				LoggerHelper.Info(message);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void Warn(string message)
			{
				LoggerHelper.Warn(message);
			}
		}
	}
}

/*
 * Keeps one process-wide cache from string keys to bool results, built once before any member of
 * the class runs. The public entry points take either a type, an id, a list of video paths and a
 * FileRepair object, or a single video path.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Windows4FendaToFileRepair.Models;
namespace Windows4FendaToFileRepair.Helper
{
	public static class DetectBlackHelper
	{
		private static readonly string _primaryText;

		private static readonly string _secondaryText;

		/// <summary>
		/// Static and readonly, so every caller shares this one dictionary, and the reference can't
		/// be swapped after the static constructor sets it.
		/// </summary>
		private static readonly SafeDictionary<string, bool> _blackCheckCache;

		/// <summary>
		/// The runtime runs this once, before the first use of any static member, so the cache
		/// always exists when a method reads it.
		/// </summary>
		static DetectBlackHelper()
		{
			_blackCheckCache = new SafeDictionary<string, bool>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CheckVideoBlack(string type, string id, List<string> vidPaths, FileRepair fileRepair)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildArguments(string first, string second, string third, int index = 0)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildArgumentsWithNumber(string first, string second, int number, string last)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static string BuildArgumentsWithFilter(string first, string second, string third, string fourth, string fifth)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetVideoIsColor(string videoPath)
		{
			return true;
		}
	}
}

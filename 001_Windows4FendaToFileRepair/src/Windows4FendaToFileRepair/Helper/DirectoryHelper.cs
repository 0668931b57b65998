/*
 * Static helpers for directories and export paths. CopyFile creates the destination's parent
 * folder, then copies over any existing file there, and reports I/O and permission failures as
 * false instead of throwing.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
namespace Windows4FendaToFileRepair.Helper
{
	public static class DirectoryHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Create4DixTempChildDir(string path)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CreateDir(string path)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Director(string dir, List<string> list)
		{
			
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetFileNamePath(string dirPath, string id, string extension, int no = 1)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool CopyFile(string sourceFile, string destFile)
		{
			try
			{
				// Creates every missing ancestor folder and does nothing if the folder already
				// exists. A destFile with no parent, such as a drive root, yields null here, which
				// throws an ArgumentNullException that the filter below does not catch.
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destFile));
				// The true argument replaces an existing destination; without it, a second copy to
				// the same path would throw IOException and return false.
				System.IO.File.Copy(sourceFile, destFile, true);
				return true;
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException)
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetExportFolderPath(string childPath)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool HasWritePermissionOnDir(string path)
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string CreateUniqueExportFolder(string rootPath, string functionPrefix)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void RunMaintenance()
		{
		}
	}
}

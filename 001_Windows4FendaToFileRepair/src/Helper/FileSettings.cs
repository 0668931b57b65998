using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
	/// <summary>
	/// Holds per-type file limits. Format starts null, and MinSize, MaxSize and MaxCount start at
	/// zero until assigned.
	/// </summary>
	public class FileSettings
	{
		private Dictionary<string, byte> format;
		private double minSize;
		private double maxSize;
		private int maxCount;
		public Dictionary<string, byte> Format
		{
			get
			{
				return format;
			}
			set
			{
				format = value;
			}
		}

		public double MinSize
		{
			get
			{
				return minSize;
			}
			set
			{
				minSize = value;
			}
		}

		public double MaxSize
		{
			get
			{
				return maxSize;
			}
			set
			{
				maxSize = value;
			}
		}

		public int MaxCount
		{
			get
			{
				return maxCount;
			}
			set
			{
				maxCount = value;
			}
		}
	}
}

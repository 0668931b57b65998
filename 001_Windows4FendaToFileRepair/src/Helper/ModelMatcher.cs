namespace Windows4FendaToFileRepair.Helper
{
	public class ModelMatcher
	{
		private string enhances;

		private int height;

		private int width;

		private int scale;

		/// <summary>
		/// Enhancer is backed by a field named enhances.
		/// </summary>
		public string Enhancer
		{
			get
			{
				return enhances;
			}
			set
			{
				enhances = value;
			}
		}

		public int ImageHeight
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		public int ImageWidth
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		public int Scale
		{
			get
			{
				return scale;
			}
			set
			{
				scale = value;
			}
		}

		/// <summary>
		/// Default values are compiled into each call site, so changing 48 or 0.05 needs callers
		/// rebuilt.
		/// </summary>
		public System.Tuple<int, int> MatchModelSize(int contA = 48, double contB = 0.05)
		{
			return null;
		}
	}
}

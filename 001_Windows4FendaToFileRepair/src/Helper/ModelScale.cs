using System;
namespace Windows4FendaToFileRepair.Helper
{
	public class ModelScale
	{
		private string enhancer;
		private Tuple<int, int> matcher;
		private int scale;

		private string Enhancer
		{
			get
			{
				return enhancer;
			}
			set
			{
				enhancer = value;
			}
		}

		private Tuple<int, int> Matcher
		{
			get
			{
				return matcher;
			}
			set
			{
				matcher = value;
			}
		}

		private int Scale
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
		/// All properties are private, so values passed here are readable only inside this class.
		/// The tuple itself is immutable.
		/// </summary>
		public ModelScale(Tuple<int, int> matcher, int scale, string enhancer)
		{
			Matcher = matcher;
			Scale = scale;
			Enhancer = enhancer;
		}
		public Tuple<int, int, int> GetMatcher()
		{
			return null;
		}
	}
}

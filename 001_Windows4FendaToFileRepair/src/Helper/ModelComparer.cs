using System.Collections.Generic;

using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
	/// <summary>
	/// Equality rules for EnhanceChildConfig in hashed collections and LINQ set operations.
	/// </summary>
	public class ModelComparer : IEqualityComparer<EnhanceChildConfig>
	{
		public bool Equals(EnhanceChildConfig x, EnhanceChildConfig y)
		{
			return true;
		}

		public int GetHashCode(EnhanceChildConfig obj)
		{
			return 0;
		}
	}
}

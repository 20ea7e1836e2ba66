// Stands in for NCMB.Internal.Utility of the NIFCLOUD mobile backend SDK (the namespace src/NCMB uses).
using System;
using System.Collections;
using System.Collections.Generic;

namespace NCMB.Internal.Utility
{
	/// <summary>Small helpers of the SDK: dates in its ISO form and a plain list/dictionary check.</summary>
	internal static class NCMBUtility
	{
		public static string encodeDate(DateTime dateObject)
		{
			return dateObject.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture);
		}

		public static bool isContainerObject(object value)
		{
			return value is IDictionary || value is IList;
		}
	}
}

using MiniJSON;

namespace NCMB.Internal {
	/// <summary>
	/// A pending change to one field of an NCMBObject, which can be encoded, merged and applied.
	/// </summary>
	internal interface INCMBFieldOperation {
		/// <summary>
		/// Converts a field operation into its server-understandable format,
		/// </summary>
		/// <returns>The converted object.</returns>
		object Encode();

		/// <summary>
		/// Given the previous field operation for a query,
		/// this returns a field operation that can be applied as if
		/// it were executed after the previous field operation.
		/// </summary>
		/// <param name="previous">Previous the previous field oepration</param>
		/// <returns>a field operation that can be applied as if
		/// it were executed after the previous field operation.</returns> 
		INCMBFieldOperation MergeWithPrevious(INCMBFieldOperation previous);

		/// <summary>
		/// Applies the specified operation in a given object
		/// </summary>
		/// <param name="oldValue">The original value.</param>
		/// <param name="obj">The original object.</param>
		/// <param name="key">The key.</param>
		/// <returns>The modified value that has the operation applied to it</returns>
		object Apply(object oldValue, NCMBObject obj, string key);
	}
}

using System.Collections.Generic;
using NCMB.Internal;
using NCMB.Internal.Utility;

namespace NCMB {
	/// <summary>
	/// NCMBのCallback定義（結果が無い処理で使用）
	/// </summary>
	public delegate void NCMBCallback(NCMBException error);
	/// <summary>
	/// NCMBのCallback定義（件数取得に使用）
	/// </summary>
	public delegate void NCMBCountCallback(int count, NCMBException error);
	/// <summary>
	/// NCMBのCallback定義（単一データの検索に使用）
	/// </summary>
	public delegate void NCMBGetCallback<T>(T obj, NCMBException error);
	/// <summary>
	/// NCMBのCallback定義（複数データの検索に使用）
	/// </summary>
	public delegate void NCMBQueryCallback<T>(List<T> objects, NCMBException error);

}

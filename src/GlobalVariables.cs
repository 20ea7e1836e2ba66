using UnityEngine;

//
//	サーバーと共有する番号の定義.
//
public class GlobalVariables
{
	// サーバーに保存するオプション情報の番号 (option_id).
	public class eOption
	{
		public const int CHARACTER = 1;		// レスラーエディット情報.

		// ユーザーレスラーのエディット情報.
		public enum UserWrestlerEditEnum
		{
			Character = CHARACTER,			// レスラーエディット情報.
		}

		// ユーザータッグチームのレスラー編成情報.
		public enum UserTagWrestlerEditEnum
		{
			UserTag		= 1,				// タッグチーム編成.
			TwoPlatoon	= 2,				// 2人編成 (ツープラトン).
		}
	}
}

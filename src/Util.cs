using System;

//
//	汎用関数.
//
public static class Util
{
	// 列挙値を整数に変換する.
	public static int ToInt( Enum value )
	{
		return Convert.ToInt32( value );
	}
}

using System;
using UnityEngine;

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

	// owner の(子も含めた) T を一度だけ探して field に持つ. 無ければ owner に付ける.
	public static T GetComponentOnce<T>( Component owner, ref T field ) where T : Component
	{
		if( field == null )
		{
			field = owner.GetComponentInChildren<T>();
			if( field == null )	field = owner.gameObject.AddComponent<T>();
		}
		return field;
	}
}

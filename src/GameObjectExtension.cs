/*
 * Sets a layer on a GameObject and, by default, recursively on each of its descendants; a null
 * object is ignored.
 */
using UnityEngine;

public static class GameObjectExtension
{
    //指定のオブジェクトと、その子のオブジェクトのLayerを設定する
	//setChild = trueで子オブジェクトにも再帰的にLayerを設定する
    public static void SetLayer(this GameObject gameObject , int layer , bool setChild = true)
    {
        if( gameObject == null ) return;

        gameObject.layer = layer;

        if( setChild == false ) return;

        foreach( Transform n in gameObject.transform )
        {
            SetLayer( n.gameObject , layer , setChild );
        }
    }
}

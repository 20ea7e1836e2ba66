/*
 * Builds clickable button objects from a prefab, through several overloads that differ in how the
 * hit rectangle and the state sprites are supplied. Each overload instantiates m_GameButton_Prefab
 * at the origin and can reparent and rename it. It takes the GameButton component from the clone
 * and creates a centered sprite for each supplied state through GameSpriteMan, under the new
 * object. It then hands the rectangle and sprites to GameButton.SetButton. The array overload only
 * chooses which sprite overload to call. The prefab must carry a GameButton component, because the
 * result of GetComponent is used without a check.
 */
using UnityEngine;

public class GameButtonMan : MonoSingleton<GameButtonMan>
{
	/// <summary>
	/// Assigned in the Inspector; every Create overload clones it, so it must hold a GameButton
	/// component.
	/// </summary>
	[SerializeField] private GameObject		m_GameButton_Prefab;

	public override void			Init()
	{
	}

	//-------------------------------------------------------
	public GameButton Create( ref GameSpriteMan.SpriteInit[] spriteInit, int spriteNum, int topIndex, Transform parent = null, string name = null )
	{
		GameButton ret = null;
		// Chooses an overload by count. With topIndex 4 and spriteNum 3, entries 4, 5 and 6 become
		// the inactive, active and disabled sprites; with 2, entries 4 and 5; with 1, entry 4
		// serves both states. A count above 3 still reads only three entries, and a count of 0 or
		// less returns null. The array must hold the entries read from topIndex on.
		if( spriteNum >= 3 ) ret = GameButtonMan.instance.Create( spriteInit[topIndex], spriteInit[topIndex+1], spriteInit[topIndex+2], parent, name );
		else if( spriteNum == 2 ) ret = GameButtonMan.instance.Create( spriteInit[topIndex], spriteInit[topIndex+1], parent, name );
		else if( spriteNum == 1 ) ret = GameButtonMan.instance.Create( spriteInit[topIndex], spriteInit[topIndex], parent, name );
		return ret;
	}
	
	//--------------------------------------------------------------
	public GameButton Create( GameSpriteMan.SpriteInit inActive, GameSpriteMan.SpriteInit active, Transform parent = null, string name = null )
	{
		GameObject			obj = null;
		GameButton			b	= null;
		// Wrapping the struct argument in a nullable gives HasValue true for any value passed
		// here, so both sprites are created, and the name falls back to inActive.m_Name whenever
		// name is null.
		GameSpriteMan.SpriteInit?	edinActive	= inActive;
		GameSpriteMan.SpriteInit?	edActive	= active;
		// オブジェクトを生成！
		obj = (GameObject)GameObject.Instantiate( m_GameButton_Prefab, Vector3.zero, Quaternion.identity );
		// Setting transform.parent keeps the world position, so the button stays at the world
		// origin and its local position becomes whatever offsets the parent from it.
		if( parent != null )	obj.transform.parent = parent;
		if( name != null )		obj.name = name;
		else if( edinActive.HasValue == true ) obj.name = inActive.m_Name;

		// 基本コンポーネンツチェック
		b	= obj.GetComponent<GameButton>();
		
		GameSprite2D	inActiveSprite	= null;
		GameSprite2D	activeSprite	= null;
		
		// Sprites are parented to the button object and centered on it, so moving the button moves
		// them.
		if( edinActive.HasValue == true )
			inActiveSprite	= MonoSingleton<GameSpriteMan>.instance.Create( inActive, GameSpriteMan.eOriginMode.CENTER, obj.transform );
		if( edActive.HasValue == true )
			activeSprite	= MonoSingleton<GameSpriteMan>.instance.Create( active, GameSpriteMan.eOriginMode.CENTER, obj.transform );

		// The hit rectangle is the inactive sprite's m_Rect, and null is passed for the
		// disabled-state sprite.
		b.SetButton( inActive.m_Rect, inActiveSprite, activeSprite, null );

		return b;
	}
	
	//--------------------------------------------------------------
	public GameButton Create( GameSpriteMan.SpriteInit inActive, GameSpriteMan.SpriteInit active, GameSpriteMan.SpriteInit disable, Transform parent = null, string name = null )
	{
		GameObject obj = null;
		GameButton b = null;
		// Comparing these nullables with null tests HasValue, the same as the two-sprite overload.
		GameSpriteMan.SpriteInit? edinActive = inActive;
		GameSpriteMan.SpriteInit? edActive = active;
		GameSpriteMan.SpriteInit? edDisable = disable;
		// オブジェクトを生成！
		obj = (GameObject)GameObject.Instantiate( m_GameButton_Prefab, Vector3.zero,Quaternion.identity );
		if( parent != null )	obj.transform.parent = parent;
		// Same naming rule as the two-sprite overload: an explicit name wins, otherwise the
		// inactive sprite's m_Name.
		if( name != null )		obj.name = name;
		else if( edinActive != null ) obj.name = inActive.m_Name;

		// 基本コンポーネンツチェック
		b = obj.GetComponent<GameButton>();
		
		GameSprite2D	inActiveSprite	= null;
		GameSprite2D	activeSprite	= null;
		GameSprite2D	disableSprite	= null;
		
		if( edinActive != null )
			inActiveSprite	= MonoSingleton<GameSpriteMan>.instance.Create( inActive, GameSpriteMan.eOriginMode.CENTER, obj.transform );
		if( edActive != null )
			activeSprite	= MonoSingleton<GameSpriteMan>.instance.Create( active, GameSpriteMan.eOriginMode.CENTER, obj.transform );
		if( edDisable != null )
			disableSprite	= MonoSingleton<GameSpriteMan>.instance.Create( disable, GameSpriteMan.eOriginMode.CENTER, obj.transform );

		// The rectangle is still taken from the inactive sprite, now with a disabled-state sprite
		// as well.
		b.SetButton( inActive.m_Rect, inActiveSprite, activeSprite, disableSprite );

		return b;
	}
	
	//--------------------------------------------------------------
	public GameButton Create( Rect rect, GameSpriteMan.SpriteInit inActive, GameSpriteMan.SpriteInit active, Transform parent = null, string name = null )
	{
		// Here the caller supplies the hit rectangle instead of taking it from a sprite.
		GameObject obj = null;
		GameButton b = null;
		GameSpriteMan.SpriteInit? edinActive = inActive;
		GameSpriteMan.SpriteInit? edActive = active;
		// オブジェクトを生成！
		obj = (GameObject)GameObject.Instantiate( m_GameButton_Prefab, Vector3.zero,Quaternion.identity );
		if( parent != null )	obj.transform.parent = parent;
		// When name is null the clone keeps the name Instantiate gave it; no sprite name is
		// applied in the rect overloads.
		if( name != null )		obj.name = name;

		// 基本コンポーネンツチェック
		b = obj.GetComponent<GameButton>();
		
		GameSprite2D	inActiveSprite	= null;
		GameSprite2D	activeSprite	= null;
		
		if( edinActive != null )
			inActiveSprite	= MonoSingleton<GameSpriteMan>.instance.Create( inActive, GameSpriteMan.eOriginMode.CENTER, obj.transform );
		if( edActive != null )
			activeSprite	= MonoSingleton<GameSpriteMan>.instance.Create( active, GameSpriteMan.eOriginMode.CENTER, obj.transform );

		// The explicit rect goes to SetButton whatever the sprites' own rects are.
		b.SetButton( rect, inActiveSprite, activeSprite, null );

		return b;
	}
	
	//--------------------------------------------------------------
	public GameButton Create( Rect rect, GameSpriteMan.SpriteInit inActive, GameSpriteMan.SpriteInit active, GameSpriteMan.SpriteInit disable, Transform parent = null, string name = null )
	{
		GameObject obj = null;
		GameButton b = null;
		GameSpriteMan.SpriteInit? edinActive = inActive;
		GameSpriteMan.SpriteInit? edActive = active;
		GameSpriteMan.SpriteInit? edDisable = disable;
		// オブジェクトを生成！
		obj = (GameObject)GameObject.Instantiate( m_GameButton_Prefab, Vector3.zero,Quaternion.identity );
		if( parent != null )	obj.transform.parent = parent;
		if( name != null )		obj.name = name;

		// 基本コンポーネンツチェック
		b = obj.GetComponent<GameButton>();
		
		GameSprite2D	inActiveSprite	= null;
		GameSprite2D	activeSprite	= null;
		GameSprite2D	disableSprite	= null;
		
		if( edinActive != null )
			inActiveSprite	= MonoSingleton<GameSpriteMan>.instance.Create( inActive, GameSpriteMan.eOriginMode.CENTER, obj.transform );
		if( edActive != null )
			activeSprite	= MonoSingleton<GameSpriteMan>.instance.Create( active, GameSpriteMan.eOriginMode.CENTER, obj.transform );
		if( edDisable != null )
			disableSprite	= MonoSingleton<GameSpriteMan>.instance.Create( disable, GameSpriteMan.eOriginMode.CENTER, obj.transform );

		// Explicit rect plus inactive, active and disabled sprites, all passed straight to
		// SetButton.
		b.SetButton( rect, inActiveSprite, activeSprite, disableSprite );

		return b;
	}
	
	//--------------------------------------------------------------
	public GameButton Create( Rect rect, Transform parent = null, string name = null )
	{
		// Makes a button with a hit area only; SetButton receives null for all three sprites.
		GameObject obj = null;
		GameButton b = null;
		// オブジェクトを生成！
		obj = (GameObject)GameObject.Instantiate( m_GameButton_Prefab, Vector3.zero,Quaternion.identity );
		if( parent != null )	obj.transform.parent = parent;
		if( name != null )		obj.name = name;

		// 基本コンポーネンツチェック
		b = obj.GetComponent<GameButton>();
		b.SetButton( rect, null, null, null );

		return b;
	}

	//--------------------------------------------------------------
	public GameButton CreateFullScreen( Transform parent = null ) {
		// Width and height are 960 by 640, with x and y at exactly half of them, 480 and 320; the
		// result is named BTN_FULLSCREEN.
		Rect	rect	= new Rect( 480.0f, 320.0f, 960.0f, 640.0f );
		return this.Create( rect, parent, "BTN_FULLSCREEN" );
	}
}

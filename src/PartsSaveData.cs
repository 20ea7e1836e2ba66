/*
 * Serializable save model for a dressed-up character, with one field per body slot plus two
 * accessory lists. Each slot is a PartsInfo subclass that carries model names, texture names and
 * flags. Colors are kept in MaterialColorSetting as a flat float array of RGB triples, grouped by
 * variation and then by layer, and GetColor reads them back with too-high indices clamped. Each
 * slot overrides GetColors to return its material settings in a fixed order.
 * PartsInfo.GetColorVariationCount reads the variation count from the first of them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Ionic.Zip;

/// <summary>
/// 着せ替えパーツセーブデータ
/// </summary>
public class PartsSaveData
{
	/// <summary>
	/// Each slot field stays null until assigned, and GetColors on a slot can return null entries
	/// for material settings that were never filled.
	/// </summary>
	public HairPartsInfo hair;
	public HeadPartsInfo head;
	public MaskPartsInfo mask;
	public HigePartsInfo hige;
	public PaintPartsInfo paint;
	public BustPartsInfo bust;
	public GlovePartsInfo arm;
	public Bust2PartsInfo bust2;
	public ElbowPartsInfo elbow;
	public LegPartsInfo leg;
	public BootsPartsInfo foot;
	public KneePartsInfo knee;
	public Leg2PartsInfo leg2;
	public SkinColorInfo skin;
	public AcceInfo[] acce;
	public AcceInfo[] acce2;

	/// <summary>
	/// セーブデータ用マテリアルカラー情報
	/// </summary>
	[System.Serializable]
	public class MaterialColorSetting
	{
		/// <summary>
		/// カラーデータ
		/// </summary>
		public float[] colors;
		/// <summary>
		/// カラーバリエーション
		/// </summary>
		public int color_variation;
		/// <summary>
		/// カラーレイヤー
		/// </summary>
		public int color_layer;

		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		public MaterialColorSetting(){}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="c0">カラーリスト</param>
		public MaterialColorSetting(Color[] c0)
		{
			// The index advances three floats per color, so color k occupies colors[3k] to
			// colors[3k+2].
			int index = 0;
			
			// Each Color here is its own variation with a single layer, so two colors give
			// color_variation 2, color_layer 1 and a six-float array.
			color_variation = c0.Length;
			color_layer = 1;
			colors = new float[3*c0.Length];
			
			foreach(Color c in c0)
			{
				// Only r, g and b are stored; alpha is dropped, and GetColor rebuilds colors with
				// Unity's default alpha of 1.
				colors[index] = c.r; colors[index+1] = c.g; colors[index+2] = c.b; index += 3;
			}
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="c0">カラーリスト</param>
		public MaterialColorSetting(Color[][] c0)
		{
			int index = 0;
			
			color_variation = c0.Length;
			// The layer count comes from the first row alone, so c0 needs at least one row. Every
			// row must also have at least that many colors, and any extra colors in later rows are
			// ignored.
			color_layer = c0[0].Length;
			// Size is layers times variations times three; for example 3 variations of 2 layers
			// give 18 floats.
			colors = new float[color_layer*3*c0.Length];
			
			foreach(Color[] cm in c0)
			{
				// Triples are written variation by variation and, within each, layer by layer,
				// which is the order GetColor's index formula expects.
				for(int layer = 0; layer < color_layer; layer++)
				{
					colors[index] = cm[layer].r; colors[index+1] = cm[layer].g; colors[index+2] = cm[layer].b; index += 3;
				}
			}
		}
		
		/// <summary>
		/// カラー取得
		/// </summary>
		/// <returns>カラー取得</returns>
		public Color GetColor(int variation, int layer)
		{
			int v_index = variation;
			int l_index = layer;
			// An index past the end is clamped to the last one with a warning rather than failing;
			// for example variation 5 with color_variation 3 reads variation 2.
			if(v_index > color_variation-1)
			{
				v_index = color_variation-1;
				Debug.LogWarning("over color variation : "+this+" : now = "+variation+" max = "+color_variation+" -> "+v_index);
			}
			if(l_index > color_layer-1)
			{
				l_index = color_layer-1;
				Debug.LogWarning("over color layer : "+this+" : now = "+layer+" max = "+color_layer+" -> "+l_index);
			}
			// The triple starts at (variation times layer count plus layer) times three; with
			// color_layer 2, variation 1 and layer 0 that is (1*2+0)*3 = 6, reading colors[6], [7]
			// and [8].
			return new Color(colors[((v_index*color_layer)+l_index)*3],
							 colors[((v_index*color_layer)+l_index)*3+1],
							 colors[((v_index*color_layer)+l_index)*3+2]);
		}
		/// <summary>
		/// カラーバリエーションを取得する
		/// </summary>
		/// <returns>カラーバリエーション</returns>
		public int GetColorVariationCount()
		{
			return color_variation;
		}
		/// <summary>
		/// カラーレイヤーを取得する
		/// </summary>
		/// <returns>カラーレイヤー</returns>
		public int GetColorLayerCount()
		{
			return color_layer;
		}
	}
	
	#region マテリアル設定セーブ用データ群
	/// <summary>
	/// セーブデータ用マテリアル情報
	/// </summary>
	[System.Serializable]
	public class SimpleMaterialSetting : MaterialColorSetting
	{
		/// <summary>
		/// テクスチャー
		/// </summary>
		public string texture_name;

		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		public SimpleMaterialSetting(){}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="s0">テクスチャー名</param>
		/// <param name="c0">カラーリスト</param>
		public SimpleMaterialSetting(string s0, Color[] c0)
		:base(c0)
		{
			// The base constructor has already set color_layer to 1, so any layer above 0 passed
			// to GetColor is clamped to layer 0.
			texture_name = s0;
		}
	}
	
	/// <summary>
	/// セーブデータ用Hair2セーブデータ
	/// </summary>
	[System.Serializable]
	public class Hair2MaterialSetting : MaterialColorSetting
	{
		public string main_texture_name;
		public string layer_texture_name;

		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		public Hair2MaterialSetting(){}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="s0">メインテクスチャー名</param>
		/// <param name="s1">レイヤーテクスチャー名</param>
		/// <param name="c0">カラーリスト</param>
		public Hair2MaterialSetting(string s0, string s1, Color[][] c0)
		:base(c0)
		{
			// The base constructor takes its variation and layer counts from the Color[][]
			// argument.
			main_texture_name = s0;
			layer_texture_name = s1;
		}
	}

	/// <summary>
	/// セーブデータ用Wearセーブデータ
	/// </summary>
	[System.Serializable]
	public class WearMaterialSetting : MaterialColorSetting
	{
		public string main_texture_name;
		public string layer_texture_name;

		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		public WearMaterialSetting(){}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="s0">メインテクスチャー名</param>
		/// <param name="s1">レイヤーテクスチャー名</param>
		/// <param name="c0">カラーリスト</param>
		public WearMaterialSetting(string s0, string s1, Color[][] c0)
		:base(c0)
		{
			main_texture_name = s0;
			layer_texture_name = s1;
		}
	}

	/// <summary>
	/// セーブデータ用スキン専用セーブデータ
	/// </summary>
	[System.Serializable]
	public class SkinMaterialSetting : MaterialColorSetting
	{
		public string main_texture_name;
		public string suit_texture_name;
		public string layer_texture_name;
		public string alpha_texture_name;

		/// <summary>
		/// 初期化コンストラクタ
		/// </summary>
		public SkinMaterialSetting(){}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="s0">メインテクスチャー名</param>
		/// <param name="s1">コスチュームテクスチャー名</param>
		/// <param name="s2">レイヤーテクスチャー名</param>
		/// <param name="s3">アルファテクスチャー名</param>
		/// <param name="c0">カラーリスト</param>
		public SkinMaterialSetting(string s0, string s1, string s2, string s3, Color[][] c0)
		:base(c0)
		{
			main_texture_name = s0;
			suit_texture_name = s1;
			layer_texture_name = s2;
			alpha_texture_name = s3;
		}
	}

	#endregion
	#region セーブデータ用パーツ単位セーブデータ
	/// <summary>
	/// パーツ単位セーブデータ
	/// </summary>
	[System.Serializable]
	public class PartsInfo
	{
		public int priority;
		/// <summary>
		/// カラーバリエーションを取得する
		/// </summary>
		/// <returns>カラーバリエーション</returns>
		public int GetColorVariationCount()
		{
			// Uses the first entry in the subclass's GetColors order and returns 0 when that entry
			// is null. This is only meaningful on a subclass, since the base GetColors returns
			// null.
			MaterialColorSetting m = GetColors()[0];
			if(m==null)
				return 0;
			return m.GetColorVariationCount();
		}
		/// <summary>
		/// Overrides return their material settings in a fixed order, and the first entry decides
		/// GetColorVariationCount.
		/// </summary>
		public virtual MaterialColorSetting[] GetColors()
		{
			return null;
		}
	}
	
	/// <summary>
	/// 頭
	/// </summary>
	[System.Serializable]
	public class HairPartsInfo : PartsInfo
	{
		/// <summary>
		/// 頭
		/// </summary>
		public string model_name;
		/// <summary>
		/// 揺れモノ
		/// </summary>
		public string flex_name;
		/// <summary>
		/// 常に表示
		/// </summary>
		public bool always_visible = false;
		/// <summary>
		/// hairtypeがceil4であればtrue
		/// </summary>
		public bool is_bone4 = false;

		public SimpleMaterialSetting hair;
		public SimpleMaterialSetting hair2;

		public override MaterialColorSetting[] GetColors()
		{
			// hair comes first, so the part's variation count is taken from hair, not hair2.
			return new MaterialColorSetting[]{hair, hair2};
		}
	}

	/// <summary>
	/// 顔
	/// </summary>
	[System.Serializable]
	public class HeadPartsInfo : PartsInfo
	{
		/// <summary>
		/// 頭
		/// </summary>
		public string model_name;
		/// <summary>
		/// メインテクスチャ
		/// </summary>
		public string main_texture_name;

		public SimpleMaterialSetting mayuge;
		public SimpleMaterialSetting hige;

		/// <summary>
		/// スキン帯
		/// </summary>
		public int skin_color_type;

		/// <summary>
		/// ひげ変更を許可する
		/// </summary>
		public bool allow_change_hige;

		/// <summary>
		/// スキンの色
		/// </summary>
		public float[] skin_color;
		/// <summary>
		/// 表情
		/// </summary>
		public string mimic_name;

		/// <summary>
		/// hairtypeがceil4であればtrue
		/// </summary>
		public bool is_bone4 = false;

		/// <summary>
		/// スキンの色が有効であるかどうか
		/// </summary>
		public bool IsEnableSkinColor()
		{
			// GetSkinColor reads skin_color[0] to skin_color[2] as RGB, so callers check this
			// first; an empty or null array counts as not set.
			return !(skin_color == null || skin_color.Length <= 0);
		}
		/// <summary>
		/// スキンの色を取得する
		/// </summary>
		public Color GetSkinColor()
		{
			// Alpha is left at Unity's default of 1.
			return new Color(skin_color[0], skin_color[1], skin_color[2]);
		}

		public override MaterialColorSetting[] GetColors()
		{
			// mayuge comes first, so it supplies the variation count for this part.
			return new MaterialColorSetting[]{mayuge, hige};
		}
	}

	/// <summary>
	/// 仮面
	/// </summary>
	[System.Serializable]
	public class MaskPartsInfo : PartsInfo
	{
		public string model_name;
		public bool is_setparts;
		public WearMaterialSetting mask;

		public override MaterialColorSetting[] GetColors()
		{
			return new MaterialColorSetting[]{mask};
		}
	}

	/// <summary>
	/// マーキング情報
	/// </summary>
	[System.Serializable]
	public class PaintPartsInfo : PartsInfo
	{
		public SimpleMaterialSetting paint;

		public override MaterialColorSetting[] GetColors()
		{
			return new MaterialColorSetting[]{paint};
		}
	}

	/// <summary>
	/// ムダ毛情報
	/// </summary>
	[System.Serializable]
	public class HigePartsInfo : PartsInfo
	{
		/// <summary>
		/// ムダ毛
		/// </summary>
		public SimpleMaterialSetting hige;
		/// <summary>
		/// 顔
		/// </summary>
		public string model_name;
		/// <summary>
		/// カットオフしきい値
		/// </summary>
		public float cutoff;
		/// <summary>
		/// ムダ毛2
		/// </summary>
		public Hair2MaterialSetting hige2;
		/// <summary>
		/// 表情
		/// </summary>
		public string mimic_name;
		/// <summary>
		/// 揺れ物
		/// </summary>
		public string flex_name;
		/// <summary>
		/// hairtypeがceil4であればtrue
		/// </summary>
		public bool is_bone4 = false;

		public override MaterialColorSetting[] GetColors()
		{
			// Only hige is returned; hige2 is not part of the color queries for this part.
			return new MaterialColorSetting[]{hige};
		}
	}

	/// <summary>
	/// スキンカラー情報
	/// </summary>
	[System.Serializable]
	public class SkinColorInfo : PartsInfo
	{
		public string[] bust_skin_texture_name;
		public string[] leg_skin_texture_name;
		public string[] hand_skin_texture_name;

		public SimpleMaterialSetting skin_colors;

		public override MaterialColorSetting[] GetColors()
		{
			// The single SimpleMaterialSetting means every skin color here is single-layer.
			return new MaterialColorSetting[]{skin_colors};
		}
	}

	/// <summary>
	/// Bust2パーツ情報
	/// </summary>
	[System.Serializable]
	public class Bust2PartsInfo : PartsInfo
	{
		public SkinMaterialSetting wear;
		public override MaterialColorSetting[] GetColors()
		{
			return new MaterialColorSetting[]{wear};
		}
	}
	/// <summary>
	/// エルボーパーツ情報
	/// </summary>
	[System.Serializable]
	public class ElbowPartsInfo : PartsInfo
	{
		public bool right_visible;
		public bool left_visible;
		public WearMaterialSetting right;
		public WearMaterialSetting left;
		public SkinMaterialSetting inner;
		
		public override MaterialColorSetting[] GetColors()
		{
			// Order is right, left, inner, so right supplies the variation count even when
			// right_visible is false.
			return new MaterialColorSetting[]{right, left, inner};
		}
	}

	/// <summary>
	/// てぶくろパーツ情報
	/// </summary>
	[System.Serializable]
	public class GlovePartsInfo : PartsInfo
	{
		public string model_name;
		public WearMaterialSetting glove;
		public SkinMaterialSetting hand;

		public override MaterialColorSetting[] GetColors()
		{
			// glove comes before hand and supplies the variation count.
			return new MaterialColorSetting[]{glove, hand};
		}
	}

	/// <summary>
	/// パーツセーブデータ
	/// </summary>
	[System.Serializable]
	public class BustPartsInfo : PartsInfo
	{
		public string model_name;
		public string flex_name;
		public string suit_alpha_texture_name;
		public string suit_texture_name;
		/// <summary>
		/// suit_colors is a separate flat float list and is not returned by GetColors.
		/// </summary>
		public float[] suit_colors;
		public WearMaterialSetting wear;
		public bool is_setparts;
		public bool allow_equip_pad = false;
		/// <summary>
		/// hairtypeがceil4であればtrue
		/// </summary>
		public bool is_bone4;

		public override MaterialColorSetting[] GetColors()
		{
			return new MaterialColorSetting[]{wear};
		}
	}

	/// <summary>
	/// アクセパーツ情報
	/// </summary>
	[System.Serializable]
	public class AcceInfo : PartsInfo
	{
		public string model_name;
		public string parent_name;
		public WearMaterialSetting material;
		/// <summary>
		/// Holds nine floats per transform variation: position x, y, z, then rotation x, y, z, then
		/// scale x, y, z.
		/// </summary>
		public float[] transforms;
		public int transform_variation;
		public bool hide_l_hands;
		public bool hide_r_hands;
		
		/// <summary>
		/// 位置をを取得する
		/// </summary>
		public Vector3 GetPosition(int i)
		{
			// For example, variation i = 2 reads the position from transforms[18] to [20];
			// rotation follows at [21] to [23] and scale at [24] to [26].
			return new Vector3(transforms[(i*9)+0], transforms[(i*9)+1], transforms[(i*9)+2]);
		}
		/// <summary>
		/// 角度を取得する
		/// </summary>
		public Vector3 GetRotation(int i)
		{
			return new Vector3(transforms[(i*9)+3], transforms[(i*9)+4], transforms[(i*9)+5]);
		}
		/// <summary>
		/// サイズを取得する
		/// </summary>
		public Vector3 GetScale(int i)
		{
			return new Vector3(transforms[(i*9)+6], transforms[(i*9)+7], transforms[(i*9)+8]);
		}

		public override MaterialColorSetting[] GetColors()
		{
			return new MaterialColorSetting[]{material};
		}

		/// <summary>
		/// Returns the stored count rather than deriving it from transforms, so transforms must
		/// hold nine times this many floats for the getters to stay in range.
		/// </summary>
		public int GetTransformVariationCount()
		{
			return transform_variation;
		}
	}
	
	/// <summary>
	/// ニーパッド情報
	/// </summary>
	[System.Serializable]
	public class KneePartsInfo : PartsInfo
	{
		public bool right_visible;
		public bool left_visible;
		public WearMaterialSetting right;
		public WearMaterialSetting left;
		
		public override MaterialColorSetting[] GetColors()
		{
			// Right is listed before left and supplies the variation count.
			return new MaterialColorSetting[]{right, left};
		}
	}

	/// <summary>
	/// タイツパーツ情報
	/// </summary>
	[System.Serializable]
	public class Leg2PartsInfo : PartsInfo
	{
		public SkinMaterialSetting wear;
		public override MaterialColorSetting[] GetColors()
		{
			return new MaterialColorSetting[]{wear};
		}
	}
	/// <summary>
	/// タイツコスチュームパーツセーブデータ
	/// </summary>
	[System.Serializable]
	public class LegPartsInfo : PartsInfo
	{
		public string model_name;
		public string flex_name;
		public string suit_alpha_texture_name;
		public string suit_texture_name;
		public float[] suit_colors;
		public WearMaterialSetting wear;
		public bool is_setparts;
		public bool allow_equip_pad = false;
		/// <summary>
		/// hairtypeがceil4であればtrue
		/// </summary>
		public bool is_bone4;

		public override MaterialColorSetting[] GetColors()
		{
			// Returns only wear; suit_colors is kept outside the color queries, as in
			// BustPartsInfo.
			return new MaterialColorSetting[]{wear};
		}
	}

	/// <summary>
	/// くつパーツ情報
	/// </summary>
	[System.Serializable]
	public class BootsPartsInfo : PartsInfo
	{
		public string model_name;
		public WearMaterialSetting right;
		public WearMaterialSetting left;

		public override MaterialColorSetting[] GetColors()
		{
			// Right is listed before left, so the right boot supplies the variation count.
			return new MaterialColorSetting[]{right, left};
		}
	}

	#endregion
}

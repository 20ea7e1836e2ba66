/*
 * Loads a material from Resources in Awake, then passes each rendered camera image through that
 * material's shader via Graphics.Blit.
 */
using UnityEngine;

public class ScreenEffect_Negative : MonoBehaviour
{
    // マテリアル
    Material material = null;

    // 起動
    void Awake()
    {
        // マテリアルをここで取得
        material = (Material)Resources.Load("effects/Materials/ScreenEffect");
    }

    // レンダ完了コールバック
    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // マテリアルのシェーダーでレンダリング
        Graphics.Blit(src, dst, material);
    }
}

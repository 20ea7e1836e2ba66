/*
 * Flips the renderer's _OffsetV shader value between 0 and 0.5 every sixth of a second through a
 * property block, which leaves the shared material unchanged.
 */
using UnityEngine;

public class BattleStage : MonoBehaviour {
	void Awake () {
		this.m_OffsetV_ShaderPropertyId = Shader.PropertyToID("_OffsetV");
		this.m_MaterialPropertyBlock = new MaterialPropertyBlock();
		this.m_OffsetV = 0.0f;
		this.m_Time = 0.0f;
	}


	void Update () {
		this.m_Time += Time.deltaTime;
		// The timer resets to zero instead of subtracting the interval, so any time past 1/6 s is
		// dropped.
		if (this.m_Time >= (1.0f / 6.0f)) {
			if (this.m_OffsetV >= 0.5f) {
				this.m_OffsetV = 0.0f;
			} else {
				this.m_OffsetV = 0.5f;
			}

			this.m_Time = 0.0f;
		}

		this.m_MaterialPropertyBlock.Clear();
		this.m_MaterialPropertyBlock.SetFloat(this.m_OffsetV_ShaderPropertyId, this.m_OffsetV);
		base.gameObject.GetComponent<Renderer>().SetPropertyBlock(this.m_MaterialPropertyBlock);
	}



	private int m_OffsetV_ShaderPropertyId;
	private MaterialPropertyBlock m_MaterialPropertyBlock;
	private float m_OffsetV;
	private float m_Time;
}

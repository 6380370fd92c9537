/*
 * Lightning effect that names its shader and gives the private material a second texture. Each
 * frame, while m_authority is set, it sends alpha, speed and intensity to the render material, but
 * only the values that changed.
 */
using UnityEngine;

[AddComponentMenu ("2DxFX/Standard/Lightning")]
public class _2dxFX_Lightning : _2dxFX_BehaviourBase {
	#region fields

	[HideInInspector]
	[Range (0, 1)]
	public float m_Alpha = 1;

	[HideInInspector]
	[Range (16, 256)]
	public float m_Speed = 64;

	[HideInInspector]
	[Range (0, 2)]
	public float m_Intensity = 1;

	[HideInInspector]
	public Texture2D m_Texture;

	float m_prevAlpha;
	float m_prevSpeed;
	float m_prevIntensity;

	#endregion fields

	public override string shader {
		get {
			return "2DxFX/Standard/Lightning";
		}
	}

	protected override void SetupTempMaterial (Material mat) {
		base.SetupTempMaterial (mat);
		// The texture is set only when the private material is built, so later changes to
		// m_Texture do not reach it.
		mat.SetTexture ("_MainTex2", m_Texture);
	}

	void Update () {
		if (!m_authority) {
			return;
		}

		var mat = renderMaterial;

		if (PropertyChanged (ref m_prevAlpha, ref m_Alpha)) {
			// Alpha is sent inverted; for example, m_Alpha 0.25 sends 0.75.
			mat.SetFloat ("_Alpha", 1 - m_Alpha);
		}

		if (PropertyChanged (ref m_prevSpeed, ref m_Speed)) {
			mat.SetFloat ("_Speed", m_Speed);
		}

		if (PropertyChanged (ref m_prevIntensity, ref m_Intensity)) {
			mat.SetFloat ("_Intensity", m_Intensity);
		}
	}
}

/*
 * Base for shader effects on a UI Image or SpriteRenderer. On enable it swaps in either an
 * assigned shared material or a private material built from m_shader. On disable it restores the
 * previous material. Subclasses fill the private material in SetupTempMaterial and use the
 * PropertyChanged helpers to push only changed values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public abstract class _2dxFX_BehaviourBase : UIBehaviour {
	#region fields

	[HideInInspector]
	public _2dxFX_RenderType m_renderType = _2dxFX_RenderType.UGUI_Image;

	[HideInInspector]
	public Image m_image;

	[HideInInspector]
	public SpriteRenderer m_spriteRenderer;

	[HideInInspector]
	public bool m_authority = true;

	[HideInInspector]
	public Material m_sharedMaterial;

	[HideInInspector]
	public Shader m_shader;

	Material m_defaultMaterial;
	/// <summary>
	/// The private material is created on the first enable without a shared material and then
	/// reused. It is destroyed when a shared material is present at enable time, or on destroy.
	/// </summary>
	Material m_tempMaterial;

	#endregion fields

	#region properties

	public abstract string shader { get; }

	public Material sharedMaterial {
		get {
			return m_sharedMaterial;
		}
	}

	/// <summary>
	/// Sprite renderers go through sharedMaterial and images through material; any other render
	/// type throws.
	/// </summary>
	protected Material renderMaterial {
		get {
			switch (m_renderType) {
				case _2dxFX_RenderType.SpriteRenderer:
					return m_spriteRenderer.sharedMaterial;
				case _2dxFX_RenderType.UGUI_Image:
					return m_image.material;
				default:
					throw new UnityException ("m_renderType");
			}
		}
		set {
			switch (m_renderType) {
				case _2dxFX_RenderType.SpriteRenderer:
					m_spriteRenderer.sharedMaterial = value;
					break;
				case _2dxFX_RenderType.UGUI_Image:
					m_image.material = value;
					break;
				default:
					throw new UnityException ("m_renderType");
			}
		}
	}

	#endregion properties

	protected virtual void SetupTempMaterial (Material mat) {
	}

	protected override void OnEnable () {
		base.OnEnable ();

		// This is captured before the swap so OnDisable can restore it.
		m_defaultMaterial = renderMaterial;

		// A shared material takes priority, and any private material left from an earlier enable
		// is destroyed.
		if (m_sharedMaterial) {
			if (m_tempMaterial) {
				DestroyImmediate (m_tempMaterial);
			}
		} else if (m_tempMaterial == null) {
			m_tempMaterial = new Material (m_shader);
			SetupTempMaterial (m_tempMaterial);
		}

		renderMaterial = m_sharedMaterial != null ? m_sharedMaterial : m_tempMaterial;
	}

	protected override void OnDisable () {
		base.OnDisable ();

		renderMaterial = m_defaultMaterial;
		m_defaultMaterial = null;
	}

	protected override void OnDestroy () {
		base.OnDestroy ();

		if (m_tempMaterial) {
			DestroyImmediate (m_tempMaterial);
		}
	}

	/// <summary>
	/// Returns true and copies next into value when they differ, so value holds the last applied
	/// copy. For example, with value 0 and next 1 it returns true and sets value to 1; the next
	/// call returns false.
	/// </summary>
	protected static bool PropertyChanged<T> (ref T value, ref T next) where T : struct {
		if (value.Equals (next)) {
			return false;
		}

		value = next;
		return true;
	}

	/// <summary>
	/// Float arguments use this non-generic overload, so differences within Mathf.Approximately's
	/// tolerance do not count as changes.
	/// </summary>
	protected static bool PropertyChanged (ref float value, ref float next) {
		if (Mathf.Approximately (value, next)) {
			return false;
		}

		value = next;
		return true;
	}
}

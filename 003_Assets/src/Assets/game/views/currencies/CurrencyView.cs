/*
 * Shows one currency amount and plays a scale pop whenever the amount changes. It owns a
 * CurrencyAnimator whose particle events are relayed to the model's onParticleDestroyed and
 * onParticlesStop actions. Simulate moves the emitter to a world or screen position and emits a
 * burst. Render hides the view through the CanvasGroup instead of deactivating it.
 */
using DraneTro;
using DraneTro.Arch;
using DraneTro.Arch.View;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.game.views.currencies
{
  public sealed class CurrencyView : UIView<ICurrencyModel>
  {
    private const string m_amountFormat = "{0}";
    public CanvasGroup m_group;
    public TMP_Text m_amount;
    public Button m_addButton;
    public CurrencyAnimator m_particles;

    public float m_animScale = 1.1f;
    public float m_animDuration = 0.2f;

    private TweenBase m_amountTween;
    private int? m_prevAmount;

    protected override void Awake()
    {
      base.Awake();
      m_particles.onParticleDestroyed.AddListener(OnParticleDestroyed);
      m_particles.onStop.AddListener(OnParticlesStop);

      if (m_addButton)
      {
        m_addButton.onClick.AddListener(OnAddClick);
      }
    }

    protected override void Render()
    {
      base.Render();

      var visible = model.visible;

      // The view is hidden through alpha and raycast blocking rather than SetActive, so the
      // GameObject stays active and its listeners stay attached.
      m_group.alpha = visible ? 1 : 0;
      m_group.blocksRaycasts = visible;

      var amount = model.amount;
      
      // m_prevAmount starts as null, so the first Render always writes the text and plays the pop.
      // Later renders do this only when the value has changed.
      if (m_prevAmount == null || m_prevAmount.Value != amount)
      {
        m_prevAmount = amount;
        
        m_amount.text = string.Format(m_amountFormat, amount);
        
        // The previous tween is completed before a new one is made, so only one pop runs on the
        // text at a time.
        if (m_amountTween != null)
          m_amountTween.Complete();
        
        m_amountTween = Tween.scaleFromTo(
          m_amount.transform,
          Vector3.one*m_animScale,
          Vector3.one,
          m_animDuration
        );
        
        gameObject.StartTween(m_amountTween);
      }
    }
    
    public void Simulate(int count, Vector3 position, CurrencyPositionType type = CurrencyPositionType.Legacy)
    {
      var pos = position;

      // A ScreenPoint position is turned into a world point on this view's rect plane using the
      // main camera. Any other type is used as world coordinates unchanged.
      if (type == CurrencyPositionType.ScreenPoint)
      {
        RectTransformUtility.ScreenPointToWorldPointInRectangle(transform as RectTransform, position, Camera.main, out pos);
      }

      // The emitter keeps its own z, so only x and y follow the requested position.
      pos.z = m_particles.transform.position.z;
      m_particles.transform.position = pos;
      m_particles.system.Emit(count);
    }

    private void OnAddClick()
    {
      model.OnAddClick();
    }

    /// <summary>
    /// The relays are skipped while no model is bound.
    /// </summary>
    public void OnParticleDestroyed()
    {
      if (model != null)
        model.onParticleDestroyed.TryInvoke();
    }

    public void OnParticlesStop()
    {
      if (model != null)
        model.onParticlesStop.TryInvoke();
    }
  }
}

/*
 * Asks for a star rating and reports it through the passed completer: the rate action completes
 * with the current star value, and cancel completes with null.
 */
using Assets.game.views.rateUs;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes.rateUs
{
    class RateUsScene : SingleViewScene<RateUsView, RateUsViewModel>
    {
        /// <summary>
        /// Back is ignored until one of the two actions has completed the completer.
        /// </summary>
        bool m_completed;
        /// <summary>
        /// Null until the view sets a star count, so rating without choosing any stars also
        /// completes with null.
        /// </summary>
        IMutableAtom<int?>    m_stars = Atom.Value<int?>(null);

        public RateUsScene(Completer<int?> completer)
        {
            SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = true });

            CreateView(Defines.UI.RateUs, new RateUsViewModel
            {
                stars = m_stars,
                onRateUsClick = () =>
                {
                    m_completed = true;
                    completer.Complete(m_stars.value);
                },
                onCancel = () =>
                {
                    m_completed = true;
                    completer.Complete(null);
                }
            });
        }

        protected override void OnBack()
        {
            if (!m_completed) return;
            base.OnBack();
        }
    }
}

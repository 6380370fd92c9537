/*
 * Command that grants one AwardDef to the account through AddAward, with the call wrapped in a
 * Future by Future.Sync.
 */
using Assets.game.logic.account;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.commands
{
    /// <summary>
    /// Gives the award to the player's account.
    /// </summary>
    public class GrantAwardCommand
    {
        /// <summary>
        /// Resolved when the command is constructed, so an IAccount must already be registered with
        /// Locator.
        /// </summary>
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly AwardDef m_award;

        public GrantAwardCommand(AwardDef award)
        {
            m_award = award;
        }

        public Future Execute()
        {
            return Future.Sync(() => m_account.AddAward(m_award));
        }
    }
}

/*
 * Model for the pvp mode choice screen: user name and rating text atoms, plus callbacks for
 * editing the profile and for the two race modes. PvpChooseMode only stores what its constructor
 * receives, and its properties are read-only from outside.
 */
using System;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.pvpChooseMode {
	public interface IPvpChooseMode : IViewModel {
		IAtom<string> userName { get; }

		IAtom<string> rating { get; }

		Action onEditProfile { get; }

		Action onRace { get; }
		
		Action onDeadRace { get; }
	}

	public class PvpChooseMode : IPvpChooseMode {
		public IAtom<string> userName      { get; private set; }

		public IAtom<string> rating        { get; private set; }

		public Action        onEditProfile { get; private set; }

		public Action        onRace        { get; private set; }

		public Action        onDeadRace    { get; private set; }

		public PvpChooseMode(IAtom<string> userName, IAtom<string> rating, Action onEditProfile, Action onRace, Action onDeadRace) {
			this.userName      = userName;
			this.rating        = rating;
			this.onEditProfile = onEditProfile;
			this.onRace        = onRace;
			this.onDeadRace    = onDeadRace;
		}
	}
}

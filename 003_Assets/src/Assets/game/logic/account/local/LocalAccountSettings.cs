/*
 * A Unity ScriptableObject asset, created through the Game/Account Settings menu entry, that holds
 * the starting state of a local account. It covers gold and tickets, spin fee indices, initial and
 * active knives, characters and boxes, unlocked levels and chapters, sets, and the roulette fee
 * tables. It holds data only, with no logic.
 */
using UnityEngine;

namespace Assets.game.logic.account.local {
[CreateAssetMenu(fileName = "Account", menuName = "Game/Account Settings")]
public sealed class LocalAccountSettings : ScriptableObject {
	[Header("Currency")]
	public int m_initialGold = 0;
	public int m_iitialTickets = 0;

	[Header("Spin Fee")]
	public int m_initialSpinGoldFeeIndex = 0;
	public int m_initialSpinTicketFeeIndex = 0;

	[Header("Knives")]
	public string m_initialActiveKnife;
	public string[] m_initialKnives;

	[Header("Characters")]
	public string m_initialActiveCharacter;
	public string[] m_initialCharacters;

	[Header("Boxes")]
	public string m_initialActiveBox;
	public string[] m_initialBoxes;

	[Header("Levels")]
	public string[] m_initialLevels;
	public string[] m_initialChapters;
	public string[] m_initialRevealedChapters;

	[Header("Roulette")]
	public int[] m_rouletteGoldFee;
	public int[] m_rouletteTicketFee;

	[Header("Sets")]
	public string[] m_initialSets;
	public string[] m_initialRevealedSets;
}
}

/*
 * Static helpers for a card game: given a player's hand and the hand on the table, they find which
 * of the player's cards can beat the table and how tapping a card grows or shrinks the current
 * selection. getAllPlayAbleCards switches on the table's handType and fills a PlayAbleData through
 * the get*Cards finders. Those finders build on the get*List scanners, which compare neighbouring
 * cards and so rely on the hand being sorted by value; getAllPlayAbleCards sorts it first.
 * chooseCardHandle uses that data and the current selection to add related cards through the
 * choose* helpers, loseCardHandle trims a selection when a card is dropped, and checkPlayAble
 * judges a finished selection. Most routines call setHand on a ChosenHand before reading its
 * handType or value, and the isSam flag switches on wrap-around straights and drops some buster
 * options.
 */
using System.Collections.Generic;
using UnityEngine;

public class SamTLMN {
	/// <summary>
	/// Result of getAllPlayAbleCards: one ChosenHand per category, but only the categories that the
	/// table's handType uses are assigned, so the rest stay null. playAbleCards is the deduplicated
	/// union of those that were filled.
	/// </summary>
	public class PlayAbleData {
		public ChosenHand singleCards;
		public ChosenHand pairCards;
		public ChosenHand threeKindCards;
		public ChosenHand fourOfAKindCards;
		public ChosenHand straightCards;
		public ChosenHand straightPairCards;
		public ChosenHand playAbleCards;
	}

    /// <summary>
    /// Prints sample runs. tableHand3 and tableHand5 are passed as the player's cards and the empty
    /// playerHand/playerHand2 as the table, so the first calls list every playable card against an
    /// empty table.
    /// </summary>
    public static void Test()
	{
		int gameId = 1;
		string[] playerCardIds = new string[0];
		string[] tableCardIds2 = new string[2] {"6C", "6T"};
		string[] tableCardIds3 = new string[8] {"8R", "8C", "9B", "9C", "10T", "10R", "13C", "14B"};

		ChosenHand playerHand = new ChosenHand(gameId, playerCardIds);
		ChosenHand tableHand2 = new ChosenHand(gameId, tableCardIds2);
		ChosenHand tableHand3 = new ChosenHand(gameId, tableCardIds3);

		//Test pair3

		tableHand3.printCardArray();
		PlayAbleData playAbleData = SamTLMN.getAllPlayAbleCards(tableHand3, playerHand);
		playAbleData.playAbleCards.printCardArray();

		PlayAbleData playAbleData2 = SamTLMN.getAllPlayAbleCards(tableHand3, tableHand2);
		playAbleData2.playAbleCards.printCardArray();

		ChosenHand chosenHand = new ChosenHand(gameId);
		// The selection is replaced by the returned ChosenHand each time, because chooseCardHandle
		// ends by returning a new deduplicated hand.
		chosenHand = SamTLMN.chooseCardHandle(tableHand3[0].cardId, tableHand3, chosenHand, playerHand, playAbleData);
		chosenHand.printCardArray();

		chosenHand = SamTLMN.chooseCardHandle(tableHand3[1].cardId, tableHand3, chosenHand, playerHand, playAbleData);
		chosenHand.printCardArray();

		//Test straight4
		int gameId2 = 6;
		string[] playerCardIds2 = new string[0];
		string[] tableCardIds4 = new string[3] {"14C", "15T", "3C"};
		string[] tableCardIds5 = new string[5] {"3C", "4C", "6R", "14T", "15T"};

		ChosenHand playerHand2 = new ChosenHand(gameId2, playerCardIds2);
		ChosenHand tableHand4 = new ChosenHand(gameId2, tableCardIds4);
		ChosenHand tableHand5 = new ChosenHand(gameId2, tableCardIds5);

		PlayAbleData playAbleData3 = SamTLMN.getAllPlayAbleCards(tableHand5, playerHand2);
		tableHand5.printCardArray();
		playAbleData3.playAbleCards.printCardArray();

		PlayAbleData playAbleData4 = SamTLMN.getAllPlayAbleCards(tableHand5, tableHand4);
		playAbleData4.playAbleCards.printCardArray();

		tableHand4.setHand();
		tableHand4.printCardArray();

		ChosenHand chosenHand2 = new ChosenHand(gameId2);
		// A null playAbleData forces chooseCardHandle into its default branch, which grows the
		// selection from the selection's own handType.
		chosenHand2 = SamTLMN.chooseCardHandle(tableHand5[3].cardId, tableHand5, chosenHand2, playerHand2, null);
		chosenHand2.printCardArray();

		chosenHand2 = SamTLMN.chooseCardHandle(tableHand5[4].cardId, tableHand5, chosenHand2, playerHand2, null);
		chosenHand2.printCardArray();
    }

	/// <summary>
	/// Returns whether chosenHand may be played on tableHand. An invalid selection always fails,
	/// and an empty table accepts any valid one. With equal handTypes the selection needs a higher
	/// value and the same card count, or it must be a buster with more cards, such as an 8-card
	/// "sp" over a 6-card "sp". With different handTypes only the buster cases listed below pass,
	/// and every other combination returns false.
	/// </summary>
	public static bool checkPlayAble(ChosenHand chosenHand, ChosenHand tableHand)
	{
		chosenHand.setHand();

		if (!chosenHand.isValid)
		{
			return false;
		}

		tableHand.setHand();

		if (tableHand.Count == 0)
		{
			return true;
		}

		// isSam is read from the selection, not the table, and decides which buster table applies.
		bool isSam = chosenHand.isSam;

		if (chosenHand.handType == tableHand.handType)
		{
			if ((chosenHand.value > tableHand.value && chosenHand.Count == tableHand.Count) || (chosenHand.isBuster && tableHand.Count < chosenHand.Count))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (chosenHand.isBuster)
		{
			if (isSam)
			{
				// With isSam, a buster can only beat a different hand type when it is an "fk"
				// played on a single of value 15.
				if (tableHand.handType == "s" && tableHand[0].getValue() == 15 && chosenHand.handType == "fk")
				{
					return true;
				}
			}
			else
			{
				// Without isSam: any buster beats a single of value 15; a "tk" of 15 needs at
				// least 8 cards or an "fk"; a "trk" of 15 needs at least 10 cards; a 6-card "sp"
				// falls to an "fk"; an "fk" falls to an "sp" of at least 8 cards.
				if ((tableHand.handType == "s" && tableHand[0].getValue() == 15) ||
					(tableHand.handType == "tk" && tableHand[0].getValue() == 15 && (chosenHand.Count >= 8 || chosenHand.handType == "fk")) ||
					(tableHand.handType == "trk" && tableHand[0].getValue() == 15 && chosenHand.Count >= 10) ||
					(tableHand.handType == "sp" && tableHand.Count == 6 && chosenHand.handType == "fk") ||
					(tableHand.handType == "fk" && chosenHand.Count >= 8 && chosenHand.handType == "sp"))
				{
					return true;
				}
			}
		}
		else
		{
			return false;
		}

		return false;
	}

	/// <summary>
	/// Drops the card with cardId from chosenHand, along with the cards that can no longer form the
	/// same kind of hand without it, and returns a new deduplicated hand. firstCard is looked up
	/// before setHand, so handType describes the selection as it was before the removal.
	/// </summary>
	public static ChosenHand loseCardHandle(int cardId, ChosenHand chosenHand)
	{
		bool isSam = chosenHand.isSam;
		int indexCard = -1;
		Card firstCard = chosenHand.getCard(cardId);
		chosenHand.setHand();

		switch (chosenHand.handType)
		{
			case "sp":
				// For an "sp" other than 6 cards, dropping a card at either end removes every card
				// of that value. For example, an 8-card run of four values shrinks to 6 cards and
				// stays a valid "sp".
				if (chosenHand.Count != 6 && (firstCard.getValue() == chosenHand[0].getValue() || firstCard.getValue() == chosenHand[chosenHand.Count-1].getValue()))
				{
					for (int i=chosenHand.Count-1; i>=0; i--)
					{
						Card otherCard = chosenHand[i];
						if (firstCard.getValue() == otherCard.getValue())
						{
							chosenHand.removeCard(otherCard);
						}
					}
				}
				else
				{
					indexCard = chosenHand.IndexOf(firstCard);

					// Otherwise a card at index 2 cuts the selection back to the cards whose
					// sumValue is below its own, and any other position clears the whole
					// selection.
					if (indexCard == 2)
					{
						for (int i=chosenHand.Count-1; i>=0; i--)
						{
							Card otherCard = chosenHand[i];
							if (firstCard.getSumValue() <= otherCard.getSumValue())
							{
								chosenHand.removeCard(otherCard);
							}
						}
					}
					else
					{
						chosenHand.removeAll();
					}
				}

				break;

			case "str":

				indexCard = chosenHand.IndexOf(firstCard);
				Card card2 = chosenHand.have2InHand();

				// Plain straights, or ones without the card returned by have2InHand: any position
				// other than index 2 keeps only the cards with a lower sumValue than the dropped
				// card, and index 2 clears everything.
				if (!isSam || card2 == null)
				{
					if (indexCard != 2)
					{
						for (int i=chosenHand.Count-1; i>=0; i--)
						{
							Card otherCard = chosenHand[i];
							if (firstCard.getSumValue() <= otherCard.getSumValue())
							{
								chosenHand.removeCard(otherCard);
							}
						}
					}
					else
					{
						chosenHand.removeAll();
					}
				}
				else
				{
					// For a wrap-around straight, dropping at index 3 or later truncates the
					// selection from that index on, because the cards before it still form a run.
					if (indexCard>=3)
					{
						for (int i=chosenHand.Count-1; i>=indexCard; i--)
						{
							Card otherCard = chosenHand[i];
							chosenHand.removeCard(otherCard);
						}
					}
					else
					{
						// Near the wrap point the selection is cleared. If a value-14 card was
						// present and the dropped card has value 15, that 14 stays selected. If
						// there was no 14 and the dropped card has value 3, the have2InHand card
						// stays selected.
						Card card14 = chosenHand.haveValueInHand(14);

						if (card14 != null)
						{
							chosenHand.removeAll();
							if (firstCard.getValue() == 15)
							{
								chosenHand.addCard(card14);
							}
						}
						else
						{
							chosenHand.removeAll();
							if (firstCard.getValue() == 3)
							{
								chosenHand.addCard(card2);
							}
						}
					}
				}
				break;

			default:
				// The default case covers singles and same-value groups: every card whose
				// getSumTotalValue is at least the dropped card's is removed, the dropped card
				// included, so only lower cards remain. The loop runs from the end so removals
				// don't shift the indices still to be visited.
				for (int i=chosenHand.Count-1; i>=0; i--)
				{
					Card otherCard = chosenHand[i];
					if (firstCard.getSumTotalValue() <= otherCard.getSumTotalValue())
					{
						chosenHand.removeCard(otherCard);
					}
				}
				break;
		}

		// A new ChosenHand comes back from getUniqueCards, so callers must keep the return value
		// rather than the hand they passed in.
		chosenHand = getUniqueCards(chosenHand);

		return chosenHand;
	}

	/// <summary>
	/// Collects one card for each consecutive value starting at startValue from a hand sorted in
	/// ascending order, and stops at the first gap or once the next value would be 15. For example,
	/// startValue 7 on a hand 5,7,7,8,10 yields the first 7 and the 8, and then breaks at 10.
	/// Returns an empty hand when startValue is 15.
	/// </summary>
	public static ChosenHand liftStraightCards(int startValue, Hand playerHand)
	{
		int value = startValue;

		ChosenHand chosenHand = new ChosenHand(playerHand.gameID);

		if (value==15)
		{
			return chosenHand;
		}

		Debug.Log("lift straight card: "+startValue);
		for (int i=0; i<playerHand.Count; i++)
		{
			Card card = playerHand[i];

			// This early exit only works because playerHand is sorted: a larger value means the
			// run is broken.
			if (card.getValue() > value)
			{
				break;
			}

			if (card.getValue() == value)
			{
				chosenHand.addCard(card);
				value ++;

				if (value==15)
				{
					break;
				}
			}
		}

		return chosenHand;
	}

    /// <summary>
    /// Works out the new selection after the player taps cardId. When the tapped card can beat the
    /// table, the table's handType decides which group is built around it. Otherwise the default
    /// branch grows or replaces the selection based on its own handType. The selection is always
    /// returned deduplicated.
    /// </summary>
    public static ChosenHand chooseCardHandle(int cardId, Hand playerHand, ChosenHand chosenHand, ChosenHand tableHand, PlayAbleData playAbleData)
	{
		bool isSam = playerHand.isSam;
		Card card = playerHand.getCard(cardId);

		tableHand.setHand();
		chosenHand.setHand();

		string handType1 = tableHand.handType;
		string handType2 = chosenHand.handType;

		//if Card cannot be played, then make this chosenHand can't be played
		if (playAbleData==null || playAbleData.playAbleCards.IndexOf(card) == -1)
		{
			// A missing playAbleData, or a card that cannot beat the table, sends control to the
			// default branch. That branch ignores the table, so chooseBusterCard is never reached
			// with a null playAbleData.
			handType1 = string.Empty;
		}

		switch (handType1)
		{
			case "s":
				//single can be buster when buster single 2 (id, spades)
				if (tableHand[0].getValue()!=15 || card.getValue()==15)
				{
					chosenHand.removeAll();
					chosenHand.addCard(card);
				}
				else
				{
					chooseBusterCard(card, playAbleData, chosenHand);
				}

				break;

			case "tk":
				// A table "tk" is answered only with cards from pairCards. Tapping a card whose
				// value matches the pair already selected swaps in this card, and any other tap
				// selects a fresh pair of its value. A value-15 "tk" answered with a lower card
				// takes the buster path, which isSam disables and leaves the selection unchanged.
				if (tableHand[0].getValue()!=15 || card.getValue()==15)
				{
					if (playAbleData.pairCards.IndexOf(card) != -1)
					{
						if (handType2 == "tk" && chosenHand[0].getValue() == card.getValue())
						{
							chooseAlternateSameFaceCard(card, chosenHand);
						}
						else
						{
							chosenHand.removeAll();
							choosePairCards(card, playAbleData.pairCards, chosenHand);
						}
					}
				}
				else
				{
					if (!isSam)
					{
						chooseBusterCard(card, playAbleData, chosenHand);
					}
				}

				break;

			case "trk":
				// Same pattern as the pair case, applied to three of a kind taken from
				// threeKindCards.
				if (handType2 == "trk" && chosenHand[0].getValue()==card.getValue())
				{
					chooseAlternateSameFaceCard(card, chosenHand);
				}
				else
				{
					chosenHand.removeAll();
					chooseThreeKindCards(card, playAbleData.threeKindCards, chosenHand);
				}
				break;

			case "fk":
			case "sp":
				chooseBusterCard(card, playAbleData, chosenHand);
				break;

			case "str":
				bool isChoosed = false;
				// When a full-length straight is already selected and the tapped value lies inside
				// its range, only the card of that value is swapped. With isSam, a run starting at
				// 14 or above is reduced mod 13 and a value-15 card counts as 2, so a tap inside a
				// wrapped straight is still seen as in range.
				if (handType2=="str" && chosenHand.Count == tableHand.Count)
				{
					float firstSum = chosenHand[0].getSumValue();
					float lastSum = chosenHand[chosenHand.Count - 1].getSumValue();
					int cardValue = card.getValue();
					if (isSam)
					{
						if (firstSum >= 14) {
							firstSum = firstSum % 13;
							cardValue = cardValue % 13;
						}

						if (cardValue == 15)
						{
							cardValue = 2;
						}
					}

					if (cardValue >= firstSum && cardValue <= lastSum)
					{
						chooseAlternateSameFaceCard(card, chosenHand);
						isChoosed = true;
					}
				}

				// Otherwise a new straight of the table's length is built around the tapped card.
				if (!isChoosed)
				{
					chosenHand.removeAll();
					chooseStraightCards(card, playAbleData.straightCards, chosenHand, tableHand);
				}
				break;

			default:
				switch (handType2)
				{
					case "s":
						Card firstCard = chosenHand[0];

						// Tapping a second card of the selected single's value turns it into a
						// group. Without isSam, a straight-pair run containing that card is tried
						// first, trimmed to values at or above it, and kept only if at least 6
						// cards remain.
						if (card.getValue() == firstCard.getValue())
						{
							chosenHand.removeAll();
							if (!isSam)
							{
								ChosenHand straightPairCards = getStraightPairCards(playerHand, 0, false);
								if (straightPairCards.IndexOf(card) != -1)
								{
									chooseStraightPairCards(card, straightPairCards, chosenHand);
									for (int i=chosenHand.Count-1; i>=0; i--)
									{
										Card otherCard = chosenHand[i];
										if (otherCard.getValue() < card.getValue())
										{
											chosenHand.removeCard(otherCard);
										}
									}

									if (chosenHand.Count < 6)
									{
										chosenHand.removeAll();
									}
								}
							}

							// Failing that, every other card of the same value is added whose
							// getTypeInt exceeds that of either the tapped or the selected card,
							// and then both cards are added.
							if (chosenHand.Count == 0)
							{
								for (int i=playerHand.Count-1; i>=0; i--)
								{
									Card otherCard = playerHand[i];
									if (otherCard==card || otherCard==firstCard)
									{
										continue;
									}
									if (otherCard.getValue() == card.getValue())
									{
										if (otherCard.getTypeInt() > card.getTypeInt() || otherCard.getTypeInt() > firstCard.getTypeInt())
										{
											chosenHand.addCard(otherCard);
										}
									}
								}
							}

							chosenHand.addCard(firstCard);
							chosenHand.addCard(card);
						}
						else
						{
							// Adjacent values, or a difference of 12 such as 3 and 15, start a
							// straight. For example, a selected 7 and a tapped 8 make startValue
							// 9, and liftStraightCards extends the run from there. With isSam, the
							// pairs 14/15 and 3/15 continue from 3 and 4 instead.
							if (Mathf.Abs(card.getValue() - firstCard.getValue()) == 1
								|| Mathf.Abs(card.getValue() - firstCard.getValue()) == 12)
							{
								int startValue = Mathf.Max(card.getValue(), firstCard.getValue()) + 1;

								if (isSam)
								{
									int maxValue = Mathf.Max(card.getValue(), firstCard.getValue());
									int minValue = Mathf.Min(card.getValue(), firstCard.getValue());
									if (maxValue==15)
									{
										if (minValue==14)
											startValue = 3;
										if (minValue==3)
											startValue = 4;
									}
								}

								ChosenHand straightCards = liftStraightCards(startValue,playerHand);

								// A straight needs at least one more card: if nothing can be
								// lifted the selection is cleared, and only the tapped card ends
								// up selected.
								if (straightCards.Count==0)
								{
									chosenHand.removeAll();
								}
								else
								{
									chosenHand.addCards(straightCards);
								}
							}
							else
							{
								chosenHand.removeAll();
							}

							chosenHand.addCard(card);
						}
						break;

					case "tk":
					case "trk":
					case "fk":

						// For groups of equal value, tapping the same value adds to the group and
						// tapping another value starts over from that card.
						if (card.getValue() != chosenHand[0].getValue())
						{
							chosenHand.removeAll();
						}

						chosenHand.addCard(card);

						break;

					case "str":

						float firstSum = chosenHand[0].getSumValue();
						float lastSum = chosenHand[chosenHand.Count-1].getSumValue();
						int cardValue = card.getValue();

						if (isSam)
						{
							if (firstSum >= 14) {
								firstSum = firstSum % 13;
								cardValue = cardValue % 13;
							}

							if (cardValue == 15)
							{
								cardValue = 2;
							}
						}

						// Extending a selected straight: a value one below the first card is
						// prepended, and the break skips the second addCard at the end. A value
						// inside the run swaps cards. A value one above the last card also lifts
						// any further consecutive cards from the hand. Any other value restarts
						// the selection with just the tapped card.
						if (cardValue < firstSum-1)
						{
							chosenHand.removeAll();
						}
						else
						{
							if (cardValue == firstSum-1)
							{
								chosenHand.addCard(card);
								break;
							}
							else if (cardValue >= firstSum && cardValue <= lastSum)
							{
								chooseAlternateSameFaceCard(card, chosenHand);
							}
							else if (cardValue == lastSum+1)
							{
								int val = cardValue+1;
								ChosenHand straightCards = liftStraightCards(val,playerHand);
								chosenHand.addCards(straightCards);
							}
							else
							{
								chosenHand.removeAll();
							}
						}

						chosenHand.addCard(card);

						break;
					default:
						chosenHand.removeAll();
						chosenHand.addCard(card);
						break;
				}

				break;
		}

		// Deduplicates the result, because the lifting and grouping steps can add cards that were
		// already selected.
		chosenHand = getUniqueCards(chosenHand);
		
		chosenHand.printCardArray();
		return chosenHand;
	}

	/// <summary>
	/// Selects a buster that contains the card. With isSam the selection is cleared and only a four
	/// of a kind of the card's value can be chosen. Otherwise a card from straightPairCards tapped
	/// while an "sp" is selected swaps within that run. Any other tap clears the selection and
	/// picks the card's four of a kind if it has one, or else its straight-pair run. This relies on
	/// chosenHand.handType having been set by a prior setHand.
	/// </summary>
	public static void chooseBusterCard(Card card, PlayAbleData playAbleData, ChosenHand chosenHand)
	{
		if (chosenHand.isSam) chosenHand.removeAll();
		if (chosenHand.isSam && playAbleData.fourOfAKindCards!=null && playAbleData.fourOfAKindCards.IndexOf(card) != -1)
		{
			chooseFourOfAKindCards(card, playAbleData.fourOfAKindCards, chosenHand);
		}
		if (!chosenHand.isSam)
		{
			if (chosenHand.handType == "sp" && playAbleData.straightPairCards.IndexOf(card) != -1)
			{
				chooseAlternateStraightPair(card, playAbleData.straightPairCards, chosenHand);
			}
			else
			{
				chosenHand.removeAll();
				if (playAbleData.fourOfAKindCards!=null && playAbleData.fourOfAKindCards.IndexOf(card) != -1)
				{
					chooseFourOfAKindCards(card, playAbleData.fourOfAKindCards, chosenHand);
				}
				else
				if (playAbleData.straightPairCards.IndexOf(card) != -1)
				{
					chooseStraightPairCards(card, playAbleData.straightPairCards, chosenHand);
				}
			}
		}
	}

	/// <summary>
	/// Replaces the first selected card of the same value with the tapped card, which moves to the
	/// end. For example, [7a,8b,9c] with a tap on 8d becomes [7a,9c,8d]. Returns false and leaves
	/// the selection unchanged when no card shares the value.
	/// </summary>
	public static bool chooseAlternateSameFaceCard(Card card, ChosenHand chosenHand)
	{
		bool isSuccess = false;

		for (int i=0; i<chosenHand.Count; i++)
		{
			Card currentCard = chosenHand[i];
			if (currentCard.getValue() == card.getValue())
			{
				chosenHand.removeCard(currentCard);
				isSuccess = true;
				break;
			}
		}

		if (isSuccess)
		{
			chosenHand.addCard(card);
		}

		return isSuccess;
	}

	/// <summary>
	/// When no selected card shares the tapped card's value, the card and one partner of its value
	/// are appended to the current run.
	/// </summary>
	public static void chooseAlternateStraightPair(Card card, ChosenHand straightPairCards, ChosenHand chosenHand)
	{
 		bool isSuccess = chooseAlternateSameFaceCard(card, chosenHand);

		if (!isSuccess)
		{
			choosePairCards(card, straightPairCards, chosenHand);
		}
	}

	/// <summary>
	/// Adds the tapped card and at most two more cards of its value from threeKindCards. The
	/// counter starts at 1 for the tapped card.
	/// </summary>
	public static void chooseThreeKindCards(Card card, ChosenHand threeKindCards, ChosenHand chosenHand)
	{
		chosenHand.addCard(card);

		int threeKindQuantity = 1;
		for (int i=0; i<threeKindCards.Count; i++)
		{
			Card currentCard = threeKindCards[i];
			if (currentCard==card)
			{
				continue;
			}
			if (currentCard.getValue() == card.getValue())
			{
				chosenHand.addCard(currentCard);
				threeKindQuantity++;
				if (threeKindQuantity==3)
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Adds the tapped card and the first other card of the same value in pairCards.
	/// </summary>
	public static void choosePairCards(Card card, ChosenHand pairCards, ChosenHand chosenHand)
	{
		chosenHand.addCard(card);

		for (int j=0; j<pairCards.Count; j++)
		{
			Card pairCard = pairCards[j];
			if (pairCard==card)
			{
				continue;
			}
			if (pairCard.getValue() == card.getValue())
			{
				chosenHand.addCard(pairCard);
				break;
			}
		}
	}

	/// <summary>
	/// Builds a straight as long as the table's, starting from the tapped card and taking the next
	/// consecutive values from straightCards. That list must be sorted by value, since the forward
	/// walk stops at the first value above the one it needs.
	/// </summary>
	public static void chooseStraightCards(Card card, ChosenHand straightCards, ChosenHand chosenHand, ChosenHand tableHand)
	{
		bool isSam = chosenHand.isSam;
		int tableCount = tableHand.Count;

		// choose card in straights list
		chosenHand.addCard(card);

		// With isSam against a table starting at 14, the shared straightCards list is sorted in
		// place by value mod 15, so value-15 cards come first and sit in front of 3.
		if (isSam && tableHand[0].getValue()==14)
		{
			straightCards.Sort(delegate(Card card1, Card card2) {
				return (card1.getValue()%15).CompareTo(card2.getValue()%15);
			});
		}

		int cardIndex = straightCards.IndexOf(card);
		int value = card.getValue()+1;

		if (isSam && card.getValue()==15)
		{
			value = 3;
		}

		for (int i=cardIndex+1; i<straightCards.Count; i++)
		{
			Card iCard = straightCards[i];
			int iVal = iCard.getValue();

			if (isSam && iVal==15)
			{
				iVal = 2;
			}

			if (iVal > value)
			{
				break;
			}

			if (iVal == value)
			{
				chosenHand.addCard(iCard);

				value ++;

				if (chosenHand.Count == tableCount)
					break;
			}
		}

		// If the last card taken has a lower sumValue than the table, it is swapped for the first
		// later card in straightCards whose sumValue beats the table.
		Card lastChoose = chosenHand[chosenHand.Count-1];
		if (lastChoose.getSumValue()<tableHand.value)
		{
			int lastIndex = straightCards.IndexOf(lastChoose);
			chosenHand.removeCard(lastChoose);
			for (int i=lastIndex+1; i<straightCards.Count; i++)
			{
				Card iCard = straightCards[i];
				if (iCard.getSumValue()>tableHand.value)
				{
					chosenHand.addCard(iCard);
					break;
				}
			}
		}

		if (chosenHand.Count<tableCount)
		{
			value = card.getValue() - 1;

			// If the run is still short, the walk goes backwards adding lower values, where value
			// 2 is also matched by a value-15 card. For example, tapping 4 with value 3 and a 15
			// held fills 3 and then the 15.
			if (isSam)
			{
				for (int i=cardIndex-1; i>=0; i--)
				{
					Card iCard = straightCards[i];
					if (iCard.getValue()==value || (iCard.getValue()==15 && value==2 ))
					{
						chosenHand.addCard(iCard);
						value --;
						if (chosenHand.Count == tableCount)
							break;
					}
				}
			}
			else
			{
				Card preCard = straightCards[cardIndex-1];
				for (int i=cardIndex-1; i>=0; i--)
				{
					Card iCard = straightCards[i];
					if (iCard.getValue()<value)
					{
						chosenHand.addCard(preCard);
						value --;
						if (chosenHand.Count == tableCount)
							break;
					}

					if (i==0)
					{
						chosenHand.addCard(iCard);
					}

					preCard = iCard;
				}
			}
		}
	}

	/// <summary>
	/// Adds the tapped card, then walks straightPairCards keeping at most two cards of each value;
	/// the tapped card counts as one of its value. For example, tapping 6a in 5a,5b,6a,6b,7a,7b
	/// gives 6a,5a,5b,6b,7a,7b.
	/// </summary>
	public static void chooseStraightPairCards(Card card, ChosenHand straightPairCards, ChosenHand chosenHand)
	{
		chosenHand.addCard(card);

		Dictionary<int, int> valueCount = new Dictionary<int, int>();
		valueCount[card.getValue()] = 1;
		for (int i=0; i<straightPairCards.Count; i++)
		{
			Card iCard = straightPairCards[i];

			if (iCard == card)
				continue;

			int iVal = iCard.getValue();
			if (!valueCount.ContainsKey(iVal))
			{
				valueCount[iVal] = 0;
			}
			int val = valueCount[iVal];

			if (val >= 2)
			{
				continue;
			}

			chosenHand.addCard(iCard);
			valueCount[iVal] = val+1;
		}
	}

	/// <summary>
	/// Adds every card in fourOfAKindCards that shares the card's value. Since that list holds
	/// whole groups of four, this selects the group, tapped card included.
	/// </summary>
	public static void chooseFourOfAKindCards(Card card, ChosenHand fourOfAKindCards, ChosenHand chosenHand)
	{
		for (int i=0; i<fourOfAKindCards.Count; i++)
		{
			Card iCard = fourOfAKindCards[i];

			if (iCard.getValue() == card.getValue())
			{
				chosenHand.addCard(iCard);
			}
		}
	}

	/// <summary>
	/// Collects every card of playerHand that can answer tableHand, grouped by category. playerHand
	/// is sorted by value in place, a side effect the caller's hand keeps. An empty or unmatched
	/// handType fills no category, which leaves playAbleCards empty.
	/// </summary>
	public static PlayAbleData getAllPlayAbleCards(Hand playerHand, ChosenHand tableHand)
	{
		bool isSam = playerHand.isSam;
		PlayAbleData playAbleData = new PlayAbleData();
		ChosenHand allPlayAbleCards = new ChosenHand(playerHand.gameID);

		playerHand.sortByValue();
		tableHand.setHand();

		float tableHandValue = tableHand.value;
		switch (tableHand.handType)
		{
			case "s":

				Card card = tableHand[0];
				
				playAbleData.singleCards = new ChosenHand(playerHand.gameID);

				for (int i=0; i<playerHand.Count; i++)
				{
					Card currentCard = playerHand[i];
					// Singles need a strictly higher sumValue. A value-15 single also opens every
					// four of a kind and, without isSam, any straight-pair run of 6 or more,
					// because a tableValue of 0 means no value check.
					if (currentCard.getSumValue() > card.getSumValue())
					{
						playAbleData.singleCards.addCard(currentCard);
					}
				}
				allPlayAbleCards.addCards(playAbleData.singleCards);

				if (card.getValue()==15)
				{
					playAbleData.fourOfAKindCards = getFourOfAKindCards(playerHand);
					allPlayAbleCards.addCards(playAbleData.fourOfAKindCards);
					if (!isSam)
					{
						playAbleData.straightPairCards = getStraightPairCards(playerHand, 0, false);
						allPlayAbleCards.addCards(playAbleData.straightPairCards);
					}
				}
				break;

			case "tk":
				// Without isSam, a pair of value 15 can also be beaten by an 8-card straight pair
				// or a four of a kind.
				playAbleData.pairCards = getPairCards(playerHand, tableHandValue);
				allPlayAbleCards.addCards(playAbleData.pairCards);
				if (!isSam && tableHand[0].getValue()==15)
				{
					playAbleData.straightPairCards = getStraightPairCards(playerHand, 0, true);
					playAbleData.fourOfAKindCards = getFourOfAKindCards(playerHand);
					allPlayAbleCards.addCards(playAbleData.straightPairCards);
					allPlayAbleCards.addCards(playAbleData.fourOfAKindCards);
				}

				break;

			case "trk":
				playAbleData.threeKindCards = getThreeKindCards(playerHand, tableHandValue);
				allPlayAbleCards.addCards(playAbleData.threeKindCards);
				break;

			case "fk":
				playAbleData.fourOfAKindCards = getFourOfAKindCards(playerHand, tableHandValue);
				allPlayAbleCards.addCards(playAbleData.fourOfAKindCards);
				if (!isSam)
				{
					playAbleData.straightPairCards = getStraightPairCards(playerHand, 0, true);
					allPlayAbleCards.addCards(playAbleData.straightPairCards);
				}
				break;

			case "str":
				playAbleData.straightCards = getStraighCards(playerHand, tableHand.Count, tableHandValue);
				allPlayAbleCards.addCards(playAbleData.straightCards);
				break;

			case "sp":
				// With isSam nothing answers an "sp", so playAbleCards stays empty.
				if (isSam)
				{
					break;
				}
				// A 6-card "sp" is beaten by a higher 6-card run or any four of a kind, and a
				// longer one only by a higher 8-card run.
				if (tableHand.Count==6)
				{
					playAbleData.straightPairCards = getStraightPairCards(playerHand, tableHandValue, false);
					playAbleData.fourOfAKindCards = getFourOfAKindCards(playerHand);
					allPlayAbleCards.addCards(playAbleData.straightPairCards);
					allPlayAbleCards.addCards(playAbleData.fourOfAKindCards);
				}
				else
				{
					playAbleData.straightPairCards = getStraightPairCards(playerHand, tableHandValue, true);
					allPlayAbleCards.addCards(playAbleData.straightPairCards);
				}
				break;
		}
	    
		playAbleData.playAbleCards = getUniqueCards(allPlayAbleCards);
	    
		return playAbleData;
	}

	/// <summary>
	/// Returns a new ChosenHand with the input's cards in order, keeping only the first occurrence
	/// of each card.
	/// </summary>
	public static ChosenHand getUniqueCards(ChosenHand inputCards)
	{
		ChosenHand uniqueCards = new ChosenHand(inputCards.gameID);
		for (int i=0; i<inputCards.Count; i++)
		{
			Card currentCard = inputCards[i];
			if (uniqueCards.IndexOf(currentCard)==-1)
			{
				uniqueCards.addCard(currentCard);
			}
		}
		return uniqueCards;
	}

	//Only 4 or 6 cards
	//tableValue: 0 is play first, not 0 is plass
	//is4Straight: play 4 straight
	public static ChosenHand getStraightPairCards(Hand playerHand, float tableValue, bool is4Straight)
	{
		// The pair list holds 0, 6 or 8 cards, so runs shorter than 6, or shorter than 8 when
		// is4Straight, are rejected outright.
		ChosenHand straighPairList = getStraighPairList(playerHand);

		ChosenHand allCards = new ChosenHand(playerHand.gameID);

		if (straighPairList.Count<6)
		{
			return allCards;
		}

		if (is4Straight && straighPairList.Count<8) {
			return allCards;
		}

		if (tableValue!=0)
		{
			// The value check only runs when the run's length matches the requested one; a run at
			// or below tableValue gives an empty result. At the end getSameCards adds any extra
			// same-value cards from the hand, such as the third card of a value.
			if ( (!is4Straight && straighPairList.Count==6) || (is4Straight && straighPairList.Count == 8) )
			{
				allCards.addCards(straighPairList);
				allCards.setHand();
				float straight6Value = allCards.value;
				if (straight6Value<=tableValue)
				{
					allCards.removeAll();
					return allCards;
				}
			}
		}

		return getSameCards(straighPairList, playerHand);
	}

	//Only straights
	// tableValue: 0 is play first, not 0 is plass
	// straightLength: length = 0 means play first,
	// tableValue have to be sum score value of the last card of straight
	public static ChosenHand getStraighCards(Hand playerHand, int straightLength, float tableValue)
	{
		bool isSam = playerHand.isSam;
		// For each run of consecutive values that is long enough and whose top card beats
		// tableValue, drops the low cards that cannot take part in a winning straight, then adds
		// every card of the remaining values.
		List<ChosenHand> straightList = getStraightList(playerHand);

		ChosenHand allCards = new ChosenHand(playerHand.gameID);
		int tableValueInt = (int)tableValue;

		//all straights
		for (int i=0; i<straightList.Count; i++)
		{
			ChosenHand straight = straightList[i];

			if (straight.Count < straightLength)
				continue;

			//if greatest smaller than table => skip
			if (straight[straight.Count-1].getSumValue() <= tableValue)
				continue;

			/**
			 * Remove cards lower than tableValue only if it doesn't smaller than the straightLength
			 * */
			int startValue = straight[0].getValue();
			if (isSam && startValue>=14) {
				startValue -= 13;
			}
			// Values up to tableValueInt - straightLength are cut, or one more with isSam. For
			// example, table 5-6-7 with tableValueInt 7 and length 3 gives 4, so a run 3..9 loses
			// indices 1 and 0 and keeps 5..9. Removing from the highest index down keeps the lower
			// indices valid.
			int lessThanValue = tableValueInt - straightLength;
			if (isSam) {
				lessThanValue = tableValueInt - straightLength + 1;
			}
			for (int j=lessThanValue; j>=startValue; j--)
			{
				straight.removeCardAt(j-startValue);
			}

			if (isSam) {
				ChosenHand sameCards = getSameCards(straight, playerHand, "face_value");
				allCards.addCards(sameCards);
			}
			else {
				// Without isSam, a run starting exactly at the table's first value and of equal
				// length can only win through its top card. Cards of value tableValueInt whose
				// sumValue does not beat the table are therefore removed; the descending loop
				// skips higher values and stops at lower ones.
				if (straight[straightLength-1].getSumValue()<tableValue)
				{
					straight.removeCardAt(0);
				}
				ChosenHand sameCards = getSameCards(straight, playerHand, "face_value");
				ChosenHand newStraight = new ChosenHand(playerHand.gameID, sameCards);
				newStraight.sortByValue();
				if (straight[0].getValue() == tableValueInt-straightLength+1 && straight.Count==straightLength)
				{
					for (int k=newStraight.Count-1; k>=0; k--)
					{
						Card card = newStraight[k];
						if (card.getValue()>tableValueInt)
							continue;
						if (card.getValue()<tableValueInt)
							break;
						if (card.getSumValue()<=tableValue)
						{
							newStraight.removeCard(card);
						}
					}
				}
				allCards.addCards(newStraight);
			}
		}

		return allCards;
	}

	//Only pair cars (two of a kind)
	// tableValue: 0 is play first, not 0 is plass
	public static ChosenHand getPairCards(Hand playerHand, float tableValue = 0, string checkValue = "face_value")
	{
		// Pairs are always found by "face_value". checkValue only changes how getSameCards adds
		// further matching cards. A value qualifies if either of its pair cards beats tableValue,
		// and then every card of that value returns.
		ChosenHand pairList = getPairList(playerHand, "face_value");

		ChosenHand choosePairList = new ChosenHand(playerHand.gameID);

		for (int i=0; i<pairList.Count; i++)
		{
			Card pairCard = pairList[i];
			if (tableValue==0 || pairCard.getSumValue()>tableValue)
			{
				choosePairList.addCard(pairCard);
			}
		}

		return getSameCards(choosePairList, playerHand, checkValue);
	}

	//Only 3 of a kind cards
	public static ChosenHand getThreeKindCards(Hand playerHand, float tableValue = 0)
	{
		// A value qualifies if any of its three listed cards beats tableValue, and then every card
		// of that value from the hand is added back.
		ChosenHand threeList = getThreeList(playerHand);

		ChosenHand chooseThreeKindList = new ChosenHand(playerHand.gameID);

		for (int i=0; i<threeList.Count; i++)
		{
			Card threeCard = threeList[i];
			if (tableValue==0 || threeCard.getSumValue()>tableValue)
			{
				chooseThreeKindList.addCard(threeCard);
			}
		}

		return getSameCards(chooseThreeKindList, playerHand);
	}

	//Only 4 of a kind cards
	public static ChosenHand getFourOfAKindCards(Hand playerHand, float tableValue = 0)
	{
		// Each card of a four of a kind is filtered on its own sumValue, and no same-value cards
		// are added back afterwards.
		ChosenHand fourList = getFourOfAKindList(playerHand);

		ChosenHand chooseFourKindList = new ChosenHand(playerHand.gameID);

		for (int i=0; i<fourList.Count; i++)
		{
			Card fourCard = fourList[i];
			if (tableValue==0 || fourCard.getSumValue()>tableValue)
			{
				chooseFourKindList.addCard(fourCard);
			}
		}

		return chooseFourKindList;
	}

	/// <summary>
	/// Adds to cardChoose every card of allCards whose getValueStr(checkValue) matches a chosen
	/// card's, then sorts by value. An empty cardChoose is returned as the same object rather than
	/// a new hand.
	/// </summary>
	public static ChosenHand getSameCards(ChosenHand cardChoose, Hand allCards, string checkValue = "face_value")
	{
		if (cardChoose.Count==0)
		{
			return cardChoose;
		}

		ChosenHand sameCards = new ChosenHand(cardChoose);

		for (int i=0; i<allCards.Count; i++)
		{
			Card card = allCards[i];

			if (cardChoose.IndexOf(card)!=-1)
			{
				continue;
			}

			for (int j=0; j<cardChoose.Count; j++)
			{
				Card pairCard = cardChoose[j];
				if (card.getValueStr(checkValue)==pairCard.getValueStr(checkValue))
				{
					sameCards.addCard(card);
					break;
				}
			}
		}

		sameCards.sortByValue();

		return sameCards;
	}

	//Convert from badhand to unique face list
	public static Hand getUniqueFaceList(Hand playerHand)
	{
		// Walks the sorted hand from the end and keeps the last card of each value, inserting at
		// the front so the result stays ascending.
		Hand playerFaceList = playerHand;

		Hand uniqueFaceList = new Hand(playerHand.gameID);

		int lastValue = 0;

		/* convert to only faceList
			5C |5R |5T |7C |8T |9T |10C |13C |14B |15T |15C |15R |
			5  |7  |8  |9  |10 |13 |14  |15 */

		for (int i=playerFaceList.Count-1; i>=0; i--)
		{
			Card card = playerFaceList[i];
			if (card.getValue()==lastValue)
				continue;

			lastValue = card.getValue();
			uniqueFaceList.addCardAt(card, 0);

		}

		return uniqueFaceList;
	}

	public static List<ChosenHand> getStraightList(Hand playerHand)
	{
		bool isSam = playerHand.isSam;

		// Splits the unique values into runs of at least 3 consecutive values. A value-15 card
		// never continues a run, and fewer than 3 distinct values yields no runs. With isSam,
		// straights may also wrap through 14, 15 and 3.
		Hand playerFaceList = getUniqueFaceList(playerHand);

		List<ChosenHand> straightList = new List<ChosenHand>();

		if (playerFaceList.Count<3)
		{
			return straightList;
		}

		ChosenHand straight = new ChosenHand(playerHand.gameID);

		bool jackStraight = false;

		/*
		   5R 0	{5}		5
		   7R 2	{5}		7
		   8R 3	{5}		8
		   9B 4	{9}		9
		   10R5	{10}	10
		   13B6	{13}	13

		   5R -1	{5}
		   7R 0	{7}
		   8R 1	{8,7}
		   9B 2	{9,8,7}
		   10R3	{10,9,8,7,5}
		   13B4	{13,10,9,8,7,5}
		   */

		int faceCount = playerFaceList.Count;
		for (int i=0; i<faceCount; i++)
		{
			//get card in the list
			Card card1 = playerFaceList[i];

			//1 card before, whether it's null or not
			Card card2=null;
			if (i<faceCount-1)
			{
				card2 = playerFaceList[i+1];
			}

			if (card2!=null && card1.getValue()+1==card2.getValue() && card2.getValue()!=15)
			{
				//if not break, then add more to the list
				straight.addCard(card1);
			}
			else
			{
				//if break the chain, add that straight to the list
				straight.addCard(card1);

				if (straight.Count>=3)
				{
					// With isSam, a run starting at 3 gets the held 15 and 14 placed in front. For
					// example, values 3,4,5,9,14,15 produce 14,15,3,4,5. faceCount of at least 3
					// keeps index faceCount-2 valid.
					if (isSam && straight[0].getValue()==3)
					{
						jackStraight = true;
						Card cardEnd = playerFaceList[faceCount-1];
						if (cardEnd.getValue()==15)
						{
							straight.addCardAt(cardEnd, 0);

							Card cardEnd14 = playerFaceList[faceCount-2];
							if (cardEnd14.getValue()==14)
							{
								straight.addCardAt(cardEnd14, 0);
							}
						}
					}
					straightList.Add(straight);
				}

				//reset the list
				straight = new ChosenHand(playerHand.gameID);
			}
		}

		// With no run starting at 3, a short wrap is still tried from the ends: 15 and 3, with 14
		// before them and 4 after them when held, kept if at least 3 cards result.
		if (isSam && !jackStraight)
		{
			straight = new ChosenHand(playerHand.gameID);

			Card card15 = playerFaceList[faceCount-1];
			Card cardEnd = playerFaceList[0];

			if (card15.getValue()==15 && cardEnd.getValue()==3)
			{
				straight.addCard(card15);
				straight.addCard(cardEnd);

				Card cardEnd14 = playerFaceList[faceCount-2];

				if (cardEnd14.getValue()==14)
				{
					straight.addCardAt(cardEnd14, 0);
				}

				Card cardEnd4 = playerFaceList[1];
				if (cardEnd4.getValue()==4)
				{
					straight.addCard(cardEnd4);
				}
			}

			if (straight.Count>=3)
			{
				straightList.Add(straight);
			}
		}

		return straightList;
	}

	public static ChosenHand getStraighPairList(Hand playerHand)
	{
		// getPairList gives exactly two cards per value, so pairs sit at even indices. The loop
		// counts consecutive value steps between them and, at the second step, takes the 6 cards
		// of three consecutive pairs from the top down. A fourth consecutive pair adds 2 more, so
		// the result has 0, 6 or 8 cards, and pairs of value 15 are never joined.
		ChosenHand pairList = getPairList(playerHand, "face_value");

		ChosenHand straighPairList = new ChosenHand(playerHand.gameID);

		//pairs: 5 5 7 7 8 8 9 9 10 10 11 11 12 13 13 14 14 15 15

		/* straight pair: total pair atleast equals 3 straight pair 3:4:5 or 2:3:4
			5 5 7 7 8 8
			7 7 8 8 9 9
			8 8 9 9 10 10
			9 9 10 10 11 11
			10 10 11 11 12 13
			11 11 12 13 13 14

			11? 11T 12R 13? 13R 14?	ok!
			10? 10T 11R 11T 12R 13?	ok!

			9? 9T 10R 10T 11R 11T 	ok

			8? 8T	9R 9T 10R 10T	12R 13? 13R	14?
		 */
		int quantity = 0;
		int pairCount = pairList.Count;

		for (int i=0; i<pairCount-2; i+=2)
		{
			Card card1 = pairList[i];
			Card card2 = pairList[i+2];
			if (card2.getValue()==15)
				continue;

			if (card1.getValue()+1 == card2.getValue())
			{
				quantity ++;
				if (quantity == 2)
				{
					for (int j=0; j<6; j++)
					{
						straighPairList.addCard(pairList[i+3-j]);
					}

					if (i+4 < pairCount && pairList[i+4].getValue() != 15 && card2.getValue()+1 == pairList[i+4].getValue())
					{
						straighPairList.addCard(pairList[i+4]);
						straighPairList.addCard(pairList[i+5]);
					}
					break;
				}
			}
			else
			{
				quantity = 0;
			}
		}

		return straighPairList;
	}

	public static ChosenHand getFourOfAKindList(Hand playerHand)
	{
		Hand playerFaceList = playerHand;

		ChosenHand fourOfAKindList = new ChosenHand(playerHand.gameID);

		// Expects a hand sorted by value. For each run of at least four equal values it emits the
		// last four cards, once, when the run ends.
		for (int i=3; i<playerFaceList.Count; i++)
		{
			if (playerFaceList[i].getValue() == playerFaceList[i-1].getValue()
				&& playerFaceList[i].getValue() == playerFaceList[i-2].getValue()
				&& playerFaceList[i].getValue() == playerFaceList[i-3].getValue())
			{
				if (i==playerFaceList.Count-1 || playerFaceList[i].getValue() != playerFaceList[i+1].getValue())
				{
					fourOfAKindList.addCard(playerFaceList[i-3]);
					fourOfAKindList.addCard(playerFaceList[i-2]);
					fourOfAKindList.addCard(playerFaceList[i-1]);
					fourOfAKindList.addCard(playerFaceList[i]);
				}
			}
		}

		return fourOfAKindList;
	}

	public static ChosenHand getThreeList(Hand playerHand)
	{
		Hand playerFaceList = playerHand;

		ChosenHand threeOfAKindList = new ChosenHand(playerHand.gameID);

		// Same scan for runs of three or more, so a four of a kind also yields its last three
		// cards.
		for (int i=2; i<playerFaceList.Count; i++)
		{
			if (playerFaceList[i].getValue() == playerFaceList[i-1].getValue()
				&& playerFaceList[i].getValue() == playerFaceList[i-2].getValue())
			{
				if (i==playerFaceList.Count-1 || playerFaceList[i].getValue() != playerFaceList[i+1].getValue())
				{
					threeOfAKindList.addCard(playerFaceList[i-2]);
					threeOfAKindList.addCard(playerFaceList[i-1]);
					threeOfAKindList.addCard(playerFaceList[i]);
				}
			}
		}

		return threeOfAKindList;
	}

	public static ChosenHand getPairList(Hand playerHand, string checkValue = "face_value")
	{
		Hand playerFaceList = playerHand;

		ChosenHand pairList = new ChosenHand(playerHand.gameID);

		// Emits the last two cards of each run of equal getValueStr(checkValue), so a three or
		// four of a kind also yields one pair.
		for (int i=1; i<playerFaceList.Count; i++)
		{
			if (playerFaceList[i].getValueStr(checkValue) == playerFaceList[i-1].getValueStr(checkValue))
			{
				if (i==playerFaceList.Count-1 || playerFaceList[i].getValueStr(checkValue) != playerFaceList[i+1].getValueStr(checkValue))
				{
					pairList.addCard(playerFaceList[i-1]);
					pairList.addCard(playerFaceList[i]);
				}
			}
		}

		return pairList;
	}
}

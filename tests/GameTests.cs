/*
 * Each test builds a fresh table with Table.Build, runs Start on both scripts, then overwrites the
 * two hands with named cards so every press of Play has a known outcome. Results are read from the
 * hands, from Engine.shown for what is on the table, and from Engine.Advance for removals that
 * wait on the clock. Engine.shown and Engine's clock are static and outlive each test, so tests
 * compare against a snapshot taken before pressing rather than against the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static (cardsB deck, Button play) Begin()
    {
        var starter = Table.Build();
        // Start runs on cardsB before startGame, the same order Program.cs uses.
        Engine.Start(starter.cardsB, starter);
        return (starter.cardsB, starter.playButton);
    }

    static List<GameObject> Hand(cardsB deck, params string[] names)
    {
        // Single throws unless exactly one card has the name, and names follow Table.Build's "rank
        // of suit" form; the first name is the first card played, as the tests below assert.
        return names.Select(name => deck.cards.Single(card => card.name == name)).ToList();
    }

    [Fact]
    public void StartDealsTwoHandsOf26FromTheWholeDeck()
    {
        var (deck, _) = Begin();

        Assert.Equal(26, deck.PlayerOneCards.Count);
        Assert.Equal(26, deck.PlayerTwoCards.Count);
        // 52 distinct cards across the two hands means no card was dealt twice.
        Assert.Equal(52, deck.PlayerOneCards.Concat(deck.PlayerTwoCards).Distinct().Count());
    }

    [Fact]
    public void PlayShowsBothTopCardsForOneSecond()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "King of Hearts", "2 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "Queen of Clubs", "3 of Clubs");

        // The snapshot keeps out clones left on the shared list by earlier tests.
        var before = Engine.shown.ToList();

        play.onClick.Invoke();

        var shownNow = Engine.shown.Except(before).ToList();
        Assert.Equal(new[] { "King of Hearts(Clone)", "Queen of Clubs(Clone)" }, shownNow.Select(g => g.name));
        // Places("Play", 0, 2) puts the two places at (0, 0) and (1, 0), so the first clone should
        // sit at x 0 and the second at x 1.
        Assert.Equal(deck.SpawnLocation.Select(place => place.transform.position), shownNow.Select(g => g.transform.position));
        Engine.Advance(0.5f);
        before = Engine.shown.ToList();
        play.onClick.Invoke();
        var shownNext = Engine.shown.Except(before).ToList();
        // The clock is now 1.0: the first pair, shown at 0.0, is due off, and the second pair,
        // shown at 0.5, stays until 1.5.
        Engine.Advance(0.5f);
        Assert.Empty(shownNow.Intersect(Engine.shown));
        Assert.Equal(shownNext, shownNext.Intersect(Engine.shown));
        Engine.Advance(0.5f);
        Assert.Empty(shownNext.Intersect(Engine.shown));
    }

    [Fact]
    public void HigherCardTakesBothShownCardsAndThePairBehindWaits()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "10 of Hearts", "2 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "5 of Clubs", "Ace of Clubs");

        play.onClick.Invoke();

        // 10 beats 5, so Player One keeps 2 of Hearts on top and takes the loser's card, then its
        // own, at the bottom; 2 of Hearts against Ace of Clubs is not played.
        Assert.Equal(Hand(deck, "2 of Hearts", "5 of Clubs", "10 of Hearts"), deck.PlayerOneCards);
        Assert.Equal(Hand(deck, "Ace of Clubs"), deck.PlayerTwoCards);
    }

    [Fact]
    public void TieSetsThreeCardsAsideFaceDownForTheNextWinner()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "7 of Hearts", "2 of Hearts", "3 of Hearts", "4 of Hearts", "5 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "7 of Clubs", "2 of Clubs", "3 of Clubs", "9 of Clubs", "6 of Clubs");
        var before = Engine.shown.ToList();

        play.onClick.Invoke();

        // The tied sevens plus the next two cards from each hand, three each, leave the hands and
        // show as six card backs.
        Assert.Equal(Hand(deck, "4 of Hearts", "5 of Hearts"), deck.PlayerOneCards);
        Assert.Equal(Hand(deck, "9 of Clubs", "6 of Clubs"), deck.PlayerTwoCards);
        var backs = Engine.shown.Except(before).Where(g => g.name == "Card back(Clone)").ToList();
        Assert.Equal(6, backs.Count);

        before = Engine.shown.ToList();
        play.onClick.Invoke();

        Assert.Equal(Hand(deck, "5 of Hearts"), deck.PlayerOneCards);
        Assert.Equal(Hand(deck, "6 of Clubs", "4 of Hearts", "9 of Clubs", "7 of Clubs", "7 of Hearts", "2 of Clubs", "2 of Hearts", "3 of Clubs", "3 of Hearts"), deck.PlayerTwoCards);
        Assert.Empty(backs.Intersect(Engine.shown));
        var shownNow = Engine.shown.Except(before).ToList();
        var setAside = new[] { "7 of Hearts", "2 of Hearts", "3 of Hearts", "7 of Clubs", "2 of Clubs", "3 of Clubs" };
        // Names are sorted on both sides, so only which cards are shown is checked, not their
        // order.
        Assert.Equal(setAside.Concat(new[] { "4 of Hearts", "9 of Clubs" }).Select(name => name + "(Clone)").OrderBy(name => name), shownNow.Select(g => g.name).OrderBy(name => name));
        Engine.Advance(5);
        Assert.Empty(shownNow.Intersect(Engine.shown));
    }

    [Fact]
    public void TiesAndWarsInQuickSuccessionLeaveNothingOnTheTable()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "7 of Hearts", "2 of Hearts", "3 of Hearts", "9 of Hearts", "8 of Hearts", "4 of Hearts", "5 of Hearts", "10 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "7 of Clubs", "2 of Clubs", "3 of Clubs", "6 of Clubs", "8 of Clubs", "4 of Clubs", "5 of Clubs", "6 of Diamonds");
        var before = Engine.shown.ToList();

        // A tie, a war won, a tie and a war won, all at once.
        for (int i = 0; i < 4; i++)
            play.onClick.Invoke();
        // No time passes between the four presses, so five seconds covers every removal they
        // scheduled.
        Engine.Advance(5);

        Assert.Empty(Engine.shown.Except(before));
    }

    [Fact]
    public void TieOnATieGivesTheCardsSetAsideFirstBackToTheirOwners()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "7 of Hearts", "2 of Hearts", "3 of Hearts", "8 of Hearts", "4 of Hearts", "5 of Hearts", "9 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "7 of Clubs", "2 of Clubs", "3 of Clubs", "8 of Clubs", "4 of Clubs", "5 of Clubs", "6 of Clubs");
        var before = Engine.shown.ToList();

        play.onClick.Invoke();
        var firstBacks = Engine.shown.Except(before).Where(g => g.name == "Card back(Clone)").ToList();
        play.onClick.Invoke();

        // The second tie sets aside the eights, fours and fives, and the first tie's sevens, twos
        // and threes go back behind each owner's last card.
        Assert.Equal(Hand(deck, "9 of Hearts", "7 of Hearts", "2 of Hearts", "3 of Hearts"), deck.PlayerOneCards);
        Assert.Equal(Hand(deck, "6 of Clubs", "7 of Clubs", "2 of Clubs", "3 of Clubs"), deck.PlayerTwoCards);
        Assert.Empty(firstBacks.Intersect(Engine.shown));
    }

    [Fact]
    public void AHandThatRunsOutEndsTheGame()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "7 of Hearts", "2 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "7 of Clubs", "2 of Clubs", "9 of Clubs");

        // A tie that sets aside the two cards Player One has, then a press after the end.
        play.onClick.Invoke();
        play.onClick.Invoke();

        // Only 9 of Clubs remains with Player Two, so the set-aside sevens and twos went to
        // neither hand.
        Assert.Empty(deck.PlayerOneCards);
        Assert.Equal(Hand(deck, "9 of Clubs"), deck.PlayerTwoCards);
    }

    [Fact]
    public void TwentySixPressesReshuffleBothHands()
    {
        var (deck, play) = Begin();
        // Each pair is a high card against a low one, player one winning the even presses, so no
        // press ties and both hands stay at 26 cards after each pair of presses.
        var sorted = deck.cards.OrderBy(card => card.GetComponent<CardProperty>().attackPower).ToList();
        // Sorting gives four cards per attack value, so sorted[i] and sorted[26 + i] differ by 6
        // or 7 in value; for i = 0 Player One plays sorted[26], worth 8, against sorted[0], worth
        // 2.
        deck.PlayerOneCards = Enumerable.Range(0, 26).Select(i => sorted[i % 2 == 0 ? 26 + i : i]).ToList();
        deck.PlayerTwoCards = Enumerable.Range(0, 26).Select(i => sorted[i % 2 == 0 ? i : 26 + i]).ToList();

        for (int i = 0; i < 26; i++)
            play.onClick.Invoke();

        // After 26 presses the press counter is expected back at zero and both per-player counters
        // at 26.
        Assert.Equal(0, deck.buttonPresses);
        Assert.Equal(26, deck.pressesToShufflePlayerOne);
        Assert.Equal(26, deck.pressesToShufflePlayerTwo);
    }
}

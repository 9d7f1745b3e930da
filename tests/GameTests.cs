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
        Engine.Start(starter.cardsB, starter);
        return (starter.cardsB, starter.playButton);
    }

    static List<GameObject> Hand(cardsB deck, params string[] names)
    {
        return names.Select(name => deck.cards.Single(card => card.name == name)).ToList();
    }

    [Fact]
    public void StartDealsTwoHandsOf26FromTheWholeDeck()
    {
        var (deck, _) = Begin();

        Assert.Equal(26, deck.PlayerOneCards.Count);
        Assert.Equal(26, deck.PlayerTwoCards.Count);
        Assert.Equal(52, deck.PlayerOneCards.Concat(deck.PlayerTwoCards).Distinct().Count());
    }

    [Fact]
    public void PlayShowsBothTopCardsForOneSecond()
    {
        var (deck, play) = Begin();
        deck.PlayerOneCards = Hand(deck, "King of Hearts", "2 of Hearts");
        deck.PlayerTwoCards = Hand(deck, "Queen of Clubs", "3 of Clubs");

        play.onClick.Invoke();

        var one = Engine.shown.Single(g => g.name == "King of Hearts(Clone)");
        var two = Engine.shown.Single(g => g.name == "Queen of Clubs(Clone)");
        Assert.Equal(deck.SpawnLocation[0].transform.position, one.transform.position);
        Assert.Equal(deck.SpawnLocation[1].transform.position, two.transform.position);
        Engine.Advance(1);
        Assert.DoesNotContain(one, Engine.shown);
        Assert.DoesNotContain(two, Engine.shown);
    }
}

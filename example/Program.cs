// The start: does the engine's part. It builds the table, starts the scripts, and for each line
// read moves the clock on by the real seconds since the last one and clicks Play.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

var starter = Table.Build();
var deck = starter.cardsB;
Engine.Start(deck, starter);
var watch = System.Diagnostics.Stopwatch.StartNew();
while (Console.ReadLine() != null)
{
    Engine.Advance((float)watch.Elapsed.TotalSeconds);
    watch.Restart();
    try
    {
        starter.playButton.onClick.Invoke();
    }
    catch (Exception e)
    {
        Debug.Log(e.GetType().Name + ": " + e.Message);
    }
    Console.WriteLine("Player One holds " + deck.PlayerOneCards.Count + ", Player Two holds " + deck.PlayerTwoCards.Count);
    Console.WriteLine("On the table: " + string.Join(", ", Engine.shown.Select(g => g.name + " at (" + g.transform.position.x + ", " + g.transform.position.y + ")")));
}

/// <summary>
/// What the Unity scene would hold: the 52 cards, the card back, the places cards are shown at, and
/// one object carrying cardsB and startGame wired to them and to a Play button.
/// </summary>
public static class Table
{
    static readonly string[] suits = { "Clubs", "Diamonds", "Hearts", "Spades" };
    static readonly string[] ranks = { "2", "3", "4", "5", "6", "7", "8", "9", "10", "Jack", "Queen", "King", "Ace" };

    public static startGame Build()
    {
        var game = new GameObject("Game");
        var deck = game.AddComponent<cardsB>();
        deck.cards = new GameObject[52];
        for (int i = 0; i < 52; i++)
        {
            deck.cards[i] = new GameObject(ranks[i % 13] + " of " + suits[i / 13]);
            var card = deck.cards[i].AddComponent<CardProperty>();
            card.attackPower = i % 13 + 2;
            card.value = i % 13 + 2;
            card.suit = suits[i / 13];
        }
        deck.hiddenCard = new GameObject("Card back");
        deck.SpawnLocation = Places("Play", 0, 2);
        deck.Hidden_Spawn_PlayerOne = Places("War One", 1, 3);
        deck.Hidden_Spawn_PlayerTwo = Places("War Two", 2, 3);
        var starter = game.AddComponent<startGame>();
        starter.cardsB = deck;
        starter.playButton = new GameObject("Play button").AddComponent<Button>();
        return starter;
    }

    /// <summary>count places in row y, one column each.</summary>
    static GameObject[] Places(string name, float y, int count)
    {
        var places = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            places[i] = new GameObject(name + " " + i);
            places[i].transform.position = new Vector3(i, y, 0);
        }
        return places;
    }
}

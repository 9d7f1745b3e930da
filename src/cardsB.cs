/*
 * Runs a two-player higher-card game. Start shuffles the card prefabs and deals 26 to each hand.
 * Each gameLoop call plays one round: it spawns both top cards, compares their CardProperty
 * attackPower and moves cards between the two lists. A tie sets up to three cards per hand aside
 * on the war tables under face-down placeholders, and isWar carries that state to the next round,
 * whose winner takes them. The coroutines later destroy only the spawned copies, while
 * buttonPresses drives periodic reshuffles of each hand.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class cardsB : MonoBehaviour
{
    public GameObject[] cards;
    public GameObject[] SpawnLocation;
    GameObject[] clones = new GameObject[2];
    /// <summary>
    /// Face-down placeholders use indexes 0–2 for player one and 3–5 for player two; warClones uses
    /// the same layout for the revealed cards.
    /// </summary>
    GameObject[] hiddenClones = new GameObject[6];
    GameObject[] warClones = new GameObject[6];
    /// <summary>
    /// Counts rounds since the last reshuffle reset and is compared with the two pressesToShuffle
    /// thresholds at the end of gameLoop.
    /// </summary>
    public int buttonPresses;
    /// <summary>
    /// Stays true until the first reshuffle at 26 rounds; after that each hand is reshuffled on its
    /// own threshold.
    /// </summary>
    bool firstPress;
    public int pressesToShufflePlayerOne;
    public int pressesToShufflePlayerTwo;
    /// <summary>
    /// Cards set aside during a tie, in the order they left the hand; they are in neither hand list
    /// until a later round returns them.
    /// </summary>
    GameObject[] warTable_PlayerOne = new GameObject[3];
    GameObject[] warTable_PlayerTwo = new GameObject[3];
    public GameObject[] Hidden_Spawn_PlayerOne;
    public GameObject[] Hidden_Spawn_PlayerTwo;
    /// <summary>
    /// Set by a tie and cleared when a later round has a winner; it tells that round that the war
    /// tables hold cards.
    /// </summary>
    bool isWar;
    
    public List<GameObject> list;
    public GameObject hiddenCard;
    public List<GameObject> PlayerOneCards;
    public List<GameObject> PlayerTwoCards;

    GameObject Clone;
    GameObject hiddenClone;

    // Start is called before the first frame update
    void Start()
    {
        buttonPresses = 0;
        firstPress = true;
        // OrderBy draws one random key per element from 0 to 99; elements drawing the same key
        // keep their prior relative order.
        cards = cards.OrderBy(x => Random.Range(0, 100)).ToArray();
        list = new List<GameObject>();
        PlayerOneCards = new List<GameObject>();
        PlayerTwoCards = new List<GameObject>();

        foreach(var card in cards)
        {
            list.Add(card);
        }
        // Dealing reads indexes 0 to 51, so cards needs at least 52 entries; any beyond that are
        // not dealt.
        for(int i=0; i < 26; i++)
        {
            PlayerOneCards.Add(list[i]);
        }
        for(int i=26; i<52;i++)
        {
            PlayerTwoCards.Add(list[i]);
        }
            
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// One round; once either hand is empty the game is over and this does nothing. A tie sets
    /// aside up to three cards from each hand.
    /// </summary>
    public void gameLoop()
    {
        if (PlayerOneCards.Count == 0 || PlayerTwoCards.Count == 0)
        {
            return;
        }
        buttonPresses ++;
      
          
                
                // The two passes spawn each player's top card once: even i for player one at
                // SpawnLocation[0], odd i for player two at SpawnLocation[1]. The shown cards are
                // copies, and the hand lists keep the prefabs.
                for(int i = 0; i < 2; i++)
                {
                    
                    if (i%2 == 0)
                    {
                        Clone = Instantiate(PlayerOneCards[0], new Vector3(SpawnLocation[0].transform.position.x, SpawnLocation[0].transform.position.y, SpawnLocation[0].transform.position.z), Quaternion.identity);
                        clones[0] = Clone;
                        Debug.Log ("Player One attack = " + PlayerOneCards[0].GetComponent<CardProperty>().attackPower.ToString());
                    }
                    else if (i%2 == 1 )
                    {
                        Clone = Instantiate(PlayerTwoCards[0], new Vector3(SpawnLocation[1].transform.position.x, SpawnLocation[1].transform.position.y, SpawnLocation[1].transform.position.z), Quaternion.identity);
                        clones[1] = Clone;
                        Debug.Log("Player Two attack = " + PlayerTwoCards[0].GetComponent<CardProperty>().attackPower.ToString());
                    }
                }

                if (PlayerOneCards[0].GetComponent<CardProperty>().attackPower > PlayerTwoCards[0].GetComponent<CardProperty>().attackPower)
                {
                Debug.Log("Card :" + PlayerOneCards[0].GetComponent<CardProperty>().suit + "is more powerfull");
                    // The loser's card goes to the bottom of the winner's hand first, then the
                    // winner's own card follows it, so the winner's card ends up last.
                    PlayerOneCards.Add(PlayerTwoCards[0]);
                    PlayerTwoCards.RemoveAt(0);


                    PlayerOneCards.Add(PlayerOneCards[0]);
                    PlayerOneCards.RemoveAt(0);
                    
                    // War cards are added alternately, player one's then player two's, slot by
                    // slot. revealCards runs up to its first wait right away, so it copies the war
                    // tables before any later round can overwrite them.
                    if (isWar)
                    {
                        for(int i = 0; i < 3; i ++)
                        {
                            PlayerOneCards.Add(warTable_PlayerOne[i]);
                            PlayerOneCards.Add(warTable_PlayerTwo[i]);
                        }
                        StartCoroutine(revealCards());
                        isWar = false;
                    }
                       

                StartCoroutine(removeShownCards());
                
                }

                else if(PlayerTwoCards[0].GetComponent<CardProperty>().attackPower > PlayerOneCards[0].GetComponent<CardProperty>().attackPower)
                {
                Debug.Log("Card :" + PlayerTwoCards[0].GetComponent<CardProperty>().suit + "is more powerfull");
                PlayerTwoCards.Add(PlayerOneCards[0]);
                    PlayerOneCards.RemoveAt(0);


                    PlayerTwoCards.Add(PlayerTwoCards[0]);
                    PlayerTwoCards.RemoveAt(0);

                    if (isWar)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            PlayerTwoCards.Add(warTable_PlayerTwo[i]);
                            PlayerTwoCards.Add(warTable_PlayerOne[i]);
                        }
                        StartCoroutine(revealCards());
                        isWar = false;
                    }
                         
                StartCoroutine(removeShownCards());
                
                }

                else if(PlayerTwoCards[0].GetComponent<CardProperty>().attackPower == PlayerOneCards[0].GetComponent<CardProperty>().attackPower)
                {
                    // A tie while cards are still set aside gives those back to the bottom of their
                    // owners' hands and takes their face-down placeholders off the table.
                    if (isWar)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            PlayerOneCards.Add(warTable_PlayerOne[i]);
                            PlayerTwoCards.Add(warTable_PlayerTwo[i]);
                            Destroy(hiddenClones[i]);
                            Destroy(hiddenClones[3 + i]);
                        }
                    }
                    // The tied top cards are still at index 0, so they fill slot 0. Example: hands
                    // 7,3,9,… and 7,5,2,… tie on the sevens, so the tables become 7,3,9 and 7,5,2,
                    // and the next round compares each hand's fourth card. If a hand runs out
                    // first, fewer than three slots are filled this time.
                    for (int i = 0; i < 3 && PlayerOneCards.Count > 0 && PlayerTwoCards.Count > 0; i++)
                    {
                        warTable_PlayerOne[i] = PlayerOneCards[0];
                        PlayerOneCards.RemoveAt(0);
                        warTable_PlayerTwo[i] = PlayerTwoCards[0];
                        PlayerTwoCards.RemoveAt(0);
                    }
                    

                    // Three placeholders per side are spawned whatever the number of cards set
                    // aside.
                    for (int i = 0; i < 3; i++)
                    {
                        hiddenClone = Instantiate(hiddenCard, Hidden_Spawn_PlayerOne[i].transform);
                        hiddenClones[i] = hiddenClone;
                        hiddenClone = Instantiate(hiddenCard, Hidden_Spawn_PlayerTwo[i].transform);
                        hiddenClones[3 + i] = hiddenClone;
                    }
                    
                    isWar = true;
                    Debug.Log("TIE");
                    StartCoroutine(removeShownCards());
                    
                }

        

        // After the first 26 rounds both hands are shuffled and each threshold becomes its hand's
        // size. From then on, a hand is reshuffled after as many rounds as it held cards at its
        // last shuffle.
        if (buttonPresses == 26 && firstPress)
            {

                PlayerOneCards = PlayerOneCards.OrderBy(x => Random.Range(0, 100)).ToList();
                PlayerTwoCards = PlayerTwoCards.OrderBy(x => Random.Range(0, 100)).ToList();
                buttonPresses = 0;
                firstPress = false;
                pressesToShufflePlayerOne = PlayerOneCards.Count;
                pressesToShufflePlayerTwo = PlayerTwoCards.Count;
                
            }
        // The player-one check subtracts before the player-two check runs, so the two compare
        // against the updated counter, and each check moves the other hand's count back as much.
        if(buttonPresses == pressesToShufflePlayerOne )
        {
            PlayerOneCards = PlayerOneCards.OrderBy(x => Random.Range(0, 100)).ToList();
            buttonPresses -= pressesToShufflePlayerOne;
            pressesToShufflePlayerTwo -= pressesToShufflePlayerOne;
            pressesToShufflePlayerOne = PlayerOneCards.Count;
          
        }
        // Example: after the reset with hands of 30 and 22, player two is shuffled when
        // buttonPresses reaches 22. The counter then goes to 0 and player one's threshold goes to
        // 8, the rounds it still has left.
        if (buttonPresses == pressesToShufflePlayerTwo)
        {
            PlayerTwoCards = PlayerTwoCards.OrderBy(x => Random.Range(0, 100)).ToList();
            buttonPresses -= pressesToShufflePlayerTwo;
            pressesToShufflePlayerOne -= pressesToShufflePlayerTwo;
            pressesToShufflePlayerTwo = PlayerTwoCards.Count;

        }
    }

    /// <summary>
    /// Removes the two shown top cards one second after each round.
    /// </summary>
    IEnumerator removeShownCards()
    {
        // This round's pair: a press within the second puts its own pair in clones.
        GameObject[] roundClones = clones.ToArray();
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < roundClones.Length; i++)
        {
            Destroy(roundClones[i]);
        }
        Debug.Log("End courutine");
    }

    /// <summary>
    /// Called by gameLoop when a war is won. The six placeholders are replaced by copies of the
    /// war-table cards, parented under the same hidden spawn points so they appear where the
    /// face-down cards were.
    /// </summary>
    IEnumerator revealCards()
    {
        for(int i = 0; i < hiddenClones.Length; i ++)
        {
            Destroy(hiddenClones[i]);
        }
        for (int i = 0; i < 3; i++)
        {
            Clone = Instantiate(warTable_PlayerTwo[i], Hidden_Spawn_PlayerTwo[i].transform);
            warClones[3 + i] = Clone;
            Clone = Instantiate(warTable_PlayerOne[i], Hidden_Spawn_PlayerOne[i].transform);
            warClones[i] = Clone;
        }
        // This war's cards: a war won within the five seconds puts its own in warClones.
        GameObject[] roundWarClones = warClones.ToArray();
        // The revealed copies stay for five seconds; destroying them leaves the hand lists
        // untouched.
        yield return new WaitForSeconds(5f);
        for (int i = 0; i < roundWarClones.Length; i++)
        {
            Destroy(roundWarClones[i]);
        }
    }
}

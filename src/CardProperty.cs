using UnityEngine;

/// <summary>
/// Card data read by cardsB; only attackPower decides who wins a round, suit is only logged.
/// </summary>
public class CardProperty : MonoBehaviour
{
    public int attackPower;
    public int value;
    public string suit;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

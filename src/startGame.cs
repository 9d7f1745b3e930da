using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Connects the play button to cardsB.gameLoop.
/// </summary>
public class startGame : MonoBehaviour
{
    public GameObject spawn;
    public cardsB cardsB;
    public Button playButton;

    // Start is called before the first frame update
    void Start()
    {
        playButton.GetComponent<Button>();

        playButton.onClick.AddListener(onClick);
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void onClick()
    {
        cardsB.gameLoop();
    }
}

/*
 * Starts a run when StartGame is called: shows the player, sets the ground scroll speed to 1.5,
 * spawns the first obstacle and hides the start button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeginGame : MonoBehaviour
{
    public GameObject player;
    public ScrollGround scrollGround;
    public Spawner spawner;
    public Button start;
    public Text highscoreText;

    // Start is called before the first frame update
    void Start()
    {
        highscoreText.text = "High Score: " + ScoreData.highScore;
    }

    public void StartGame()
    {
        player.SetActive(true);
        scrollGround.scrollSpeed = 1.5f;
        spawner.SpawnObstacle();
        start.gameObject.SetActive(false);
    }
}

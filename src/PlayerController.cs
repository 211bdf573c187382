/*
 * Runs the player: it jumps on space while grounded, counts score from the ground's scroll speed,
 * and ends the run on any trigger except a coin or a ScaredMole. It shares state with Spawner so a
 * mole obstacle follows the player's height in the air and is tagged ScaredMole after the player
 * lands.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public float jumpForce;

    public Text gameOverText;

    public Text scoreText;

    public Text highscoreText;

    public Button tryAgain;

    public GameObject spawner;
    public GameObject ground;

    /// <summary>
    /// Cleared on a jump and set again only by touching Ground, so there is one jump per landing.
    /// </summary>
    bool grounded;

    int score;

    /// <summary>
    /// Adds the scroll speed truncated to int each frame. At speed 1.5 it adds 1 per frame, so the
    /// score rises by 1 every 11 frames. It stops rising once game over sets the speed to 0.
    /// </summary>
    int scoreMeasure;

    // Start is called before the first frame update
    void Start()
    {
        highscoreText.text = "High Score: " + ScoreData.highScore;
        grounded = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawner.GetComponent<Spawner>().isMole && !grounded)
        {
            // Child 0 of the current obstacle is the mole. While the player is airborne, the mole
            // tracks the player's y until it is tagged ScaredMole.
            GameObject mole = spawner.GetComponent<Spawner>().currentObstacle.transform.GetChild(0).gameObject;
            if (mole.tag != "ScaredMole")
            {
                mole.transform.position = new Vector3(mole.transform.position.x, transform.position.y);
            }

            // Fires PlayerJumped only once per obstacle, because SpawnObstacle clears this flag.
            if (!spawner.GetComponent<Spawner>().moleJumpTriggered)
            {
                mole.GetComponent<Animator>().SetTrigger("PlayerJumped");
                spawner.GetComponent<Spawner>().moleJumpTriggered = true;
            }
        }
        if (Input.GetKeyDown("space") && grounded)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            grounded = false;
        }

        scoreMeasure += (int)ground.GetComponent<ScrollGround>().scrollSpeed;
        if (scoreMeasure > 10)
        {
            scoreMeasure = 0;
            score += 1;
        }
        
        scoreText.text = "Score: " + score;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Coin")
        {
            score += 100;
            Destroy(collision.gameObject);
            // Collecting a coin removes it and spawns the next obstacle at once.
            spawner.GetComponent<Spawner>().SpawnObstacle();
        }
        else if (collision.tag != "ScaredMole")
        {
            gameOverText.enabled = true;
            GetComponent<Animator>().enabled = false;
            tryAgain.gameObject.SetActive(true);

            spawner.GetComponent<Spawner>().GameOver();

            ground.GetComponent<ScrollGround>().scrollSpeed = 0;

            // The static high score outlives scene reloads, so it carries across runs.
            if (score > ScoreData.highScore)
            {
                ScoreData.highScore = score;
                highscoreText.text = "High Score: " + ScoreData.highScore;
            }
        }
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground" && !grounded)
        {
            grounded = true;
            if (spawner.GetComponent<Spawner>().isMole)
            {
                GameObject mole = spawner.GetComponent<Spawner>().currentObstacle.transform.GetChild(0).gameObject;
                mole.GetComponent<Animator>().SetTrigger("PlayerLanded");
                // This tag stops the y tracking above and makes touching the mole harmless in
                // OnTriggerEnter2D.
                mole.tag = "ScaredMole";
            }
        }
    }
}

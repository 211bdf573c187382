/*
 * Scrolls the ground tiles left at scrollSpeed. Any tile that passes local x -1 is moved back to
 * the last tile's start position with a random sprite and flip. Also holds the static high score.
 */
using UnityEngine;

public static class ScoreData
{
    public static int highScore { get; set; }
}

public class ScrollGround : MonoBehaviour
{
    public GameObject[] groundObjs;
    public Sprite[] groundSprites;
    public float scrollSpeed;

    Vector3 rightMostPos;

    void Start()
    {
        rightMostPos = groundObjs[groundObjs.Length - 1].transform.position;
        // Recycled tiles land 0.025 left of the last tile's starting spot.
        rightMostPos.x -= 0.025f;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < groundObjs.Length; i++)
        {
            groundObjs[i].transform.position += Vector3.left * scrollSpeed * Time.deltaTime;
            if (groundObjs[i].transform.localPosition.x <= -1f)
            {
                groundObjs[i].GetComponent<SpriteRenderer>().sprite = groundSprites[Random.Range(0, groundSprites.Length)];
                groundObjs[i].GetComponent<SpriteRenderer>().flipX = Random.Range(0, 2) == 0;

                groundObjs[i].transform.position = rightMostPos;
            }
        }
    }
}

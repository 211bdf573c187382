using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float scrollSpeed;

    // Update is called once per frame
    void Update()
    {
        // The speed is negative as set by Spawner, so the obstacle moves left to match the ground.
        transform.position = new Vector3(transform.position.x + (scrollSpeed * Time.deltaTime), transform.position.y, transform.position.z);
    }
}

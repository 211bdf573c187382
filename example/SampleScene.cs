/*
 * Builds the game's scene objects in code and returns the BeginGame that links them, which Program
 * keeps. It makes the ground tiles first, then the spawner with its four inactive obstacle prefabs
 * and toggles, then the player with its labels and retry button, and last the game object. Each
 * new GameObject joins Engine.objects, so the engine also updates them in that order. Body gives
 * each physical object a position, a square collider and a tag equal to its name.
 */
using UnityEngine;
using UnityEngine.UI;

// Builds what the Unity scene SampleScene holds, wired as the inspector would; art is blank sprites.
public static class SampleScene
{
    public static BeginGame Load()
    {
        var ground = new GameObject("Ground").AddComponent<ScrollGround>();
        ground.groundSprites = new[] { new Sprite(), new Sprite() };
        ground.groundObjs = new GameObject[8];
        // Eight unit tiles at x 0 to 7, centred at y -0.5, put the ground's top at 0; the player,
        // 0.5 tall and centred at y 0.25, rests exactly on it.
        for (int i = 0; i < 8; i++)
        {
            ground.groundObjs[i] = Body(new GameObject("Ground", ground.transform), new Vector3(i, -0.5f), 1, false);
            ground.groundObjs[i].AddComponent<SpriteRenderer>();
        }

        var spawner = Body(new GameObject("Spawner"), new Vector3(7, 0.25f), 1, true).AddComponent<Spawner>();
        var trigger = spawner.GetComponent<Collider2D>();
        // The trigger box, 1 wide and 4 tall, is shifted to x 7 - 9.5 = -2.5, so it spans x -3 to
        // -2 and y -1.75 to 2.25, behind the player at x 1.
        trigger.size.y = 4;
        trigger.offset.x = -9.5f;
        spawner.scrollGround = ground;
        spawner.obstacles = new GameObject[4];
        spawner.objToggles = new Toggle[4];
        string[] names = { "Cactus", "Pterodactyl", "Coin", "Mole" };
        for (int i = 0; i < 4; i++)
        {
            var prefab = spawner.obstacles[i] = new GameObject(names[i]) { tag = names[i] };
            // Prefabs stay inactive so they neither update nor collide; Instantiate switches each
            // copy on.
            prefab.SetActive(false);
            prefab.AddComponent<Obstacle>();
            spawner.objToggles[i] = new GameObject("Toggle").AddComponent<Toggle>();
            // The mole sits below the ground, on the child that PlayerController reaches.
            Body(i < 3 ? prefab : new GameObject("Mole", prefab.transform), new Vector3(0, i < 3 ? 0 : -0.6f), 0.5f, true);
        }
        spawner.obstacles[0].AddComponent<CactusType>().cactusSprites = new[] { new Sprite() };
        // Only the mole's child gets an Animator, and its recorded triggers are what the tests
        // read.
        spawner.obstacles[3].transform.GetChild(0).gameObject.AddComponent<Animator>();

        var player = Body(new GameObject("Player"), new Vector3(1, 0.25f), 0.5f, false);
        player.SetActive(false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var controller = player.AddComponent<PlayerController>();
        controller.jumpForce = 6;
        controller.spawner = spawner.gameObject;
        controller.ground = ground.gameObject;
        controller.scoreText = Label("Score: 0");
        controller.highscoreText = Label("High Score");
        controller.gameOverText = Label("Game Over");
        controller.gameOverText.enabled = false;
        // Click skips inactive controls, so "retry" does nothing until this object is activated.
        var tryAgain = new GameObject("Try again");
        tryAgain.SetActive(false);
        tryAgain.AddComponent<ResetScene>();
        controller.tryAgain = tryAgain.AddComponent<Button>();

        var game = new GameObject("Game").AddComponent<BeginGame>();
        game.player = player;
        game.scrollGround = ground;
        game.spawner = spawner;
        // Active from the start, so the first screen shows "[Start]".
        game.start = new GameObject("Start").AddComponent<Button>();
        game.highscoreText = controller.highscoreText;
        return game;
    }

    static GameObject Body(GameObject body, Vector3 position, float size, bool isTrigger)
    {
        body.transform.localPosition = position;
        var collider = body.AddComponent<Collider2D>();
        collider.size = new Vector2(size, size);
        collider.isTrigger = isTrigger;
        body.tag = body.name;
        return body;
    }

    static Text Label(string text)
    {
        var label = new GameObject(text).AddComponent<Text>();
        label.text = text;
        return label;
    }
}

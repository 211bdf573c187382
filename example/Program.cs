/*
 * Drives the game from typed commands: Main feeds each input line to Play, beginning with an
 * implied "load", and prints what Play returns. Play turns a command into a key press or a guarded
 * click, advances the engine one or more frames, and returns a one-line screen. Every command but
 * load reads game, so load has to come first. Each load rebuilds the scene through the builder
 * registered below and replaces game.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part: builds SampleScene, runs the frames, turns typed lines into key presses and clicks.
public static class Program
{
    /// <summary>
    /// The order matches the toggle methods picked in Play and the objToggles that SampleScene
    /// builds, index for index.
    /// </summary>
    public static readonly string[] types = { "cactus", "pterodactyl", "coin", "mole" };

    public static BeginGame game;

    static Program()
    {
        SceneManager.scenes["SampleScene"] = () => game = SampleScene.Load();
    }

    public static void Main()
    {
        for (string line = "load"; line != null; line = Console.ReadLine())
        {
            Console.WriteLine(Play(line));
        }
    }

    public static string Play(string line)
    {
        var words = line.Split(' ');
        int type = Array.IndexOf(types, words.Last());
        // Only wait with a number runs several frames: "wait 60" steps 60 frames, while "jump", or
        // "wait" with no valid number, steps one.
        int frames = words[0] == "wait" && int.TryParse(words.Last(), out int count) ? count : 1;
        var spawner = game?.spawner;
        var tryAgain = game?.player.GetComponent<PlayerController>().tryAgain;
        switch (words[0])
        {
            case "load":
                SceneManager.LoadScene("SampleScene");
                break;
            case "start":
                Click(game.start, game.StartGame);
                break;
            case "jump":
                // The key counts as down only during the next pass of Update calls, since
                // Engine.Step clears the set right after them.
                Input.pressed.Add("space");
                break;
            case "toggle" when type >= 0:
                Click(spawner.objToggles[type], new Action[] { spawner.ToggleCactus, spawner.TogglePterodactly, spawner.ToggleCoin, spawner.ToggleMole }[type]);
                break;
            case "retry":
                Click(tryAgain, tryAgain.GetComponent<ResetScene>().Restart);
                break;
        }
        for (int frame = 0; frame < frames; frame++)
        {
            Engine.Step();
        }
        return Screen();
    }

    static void Click(Component control, Action method)
    {
        // A Button passes the second test because the cast gives null, which is not false; a
        // Toggle must also be interactable.
        if (control.gameObject.activeInHierarchy && (control as Toggle)?.interactable != false)
        {
            method();
        }
    }

    static string Screen()
    {
        var player = game.player.GetComponent<PlayerController>();
        var obstacle = game.spawner.currentObstacle;
        string[] parts =
        {
            player.scoreText.text,
            game.highscoreText.text,
            "player y " + Format(game.player.transform.position.y),
            obstacle?.activeInHierarchy == true ? obstacle.name + " x " + Format(obstacle.transform.position.x) : "",
            "ground x " + Format(game.scrollGround.groundObjs[0].transform.position.x),
            string.Join(" | ", types.Where((type, i) => !game.spawner.objToggles[i].interactable).Select(type => "locked " + type)),
            game.start.gameObject.activeInHierarchy ? "[Start]" : "",
            player.gameOverText.enabled ? "Game Over [Try again]" : "",
        };
        // Empty parts are dropped, so absent items leave no doubled separators.
        return string.Join(" | ", parts.Where(part => part != ""));
    }

    static string Format(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}

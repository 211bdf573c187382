/*
 * Each test rebuilds the scene through Program.Play and checks the one-line screen it returns, so
 * the exact figures follow from the fixed 1/60 s step and the gravity of the engine's physics.
 * Start loads the scene, switches off every obstacle type but one and presses Start.
 * ScoreData.highScore survives reloads, so the tests read it rather than assume its value.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in and ScoreData are static: one class runs the tests one at a time.
public class GameTests
{
    // Starts a run with only this obstacle type switched on.
    static string Start(string type)
    {
        Program.Play("load");
        foreach (var other in Program.types.Where(t => t != type))
        {
            Program.Play("toggle " + other);
        }
        return Program.Play("start");
    }

    static GameObject Obstacle => Program.game.spawner.currentObstacle;

    [Fact]
    public void StartShowsHighScoreThenRuns()
    {
        Assert.Contains("High Score: " + ScoreData.highScore + " | player y 0.25 | ground x 0.00 | [Start]", Program.Play("load"));
        Assert.DoesNotContain("[Start]", Program.Play("start"));
        Assert.Contains(" x 5.47 ", Program.Play("wait 60"));
    }

    [Fact]
    public void GroundScrollsAndWraps()
    {
        Start("pterodactyl");
        Assert.Contains("ground x 6.98", Program.Play("wait 40"));
        var tile = Program.game.scrollGround.groundObjs[0].GetComponent<SpriteRenderer>();
        tile.flipX = true;
        // Assert.Contains stops at the first 320-frame wait after which flipX is false again, so
        // the tile must be redrawn within 20 waits; the first condition only makes Play run.
        Assert.Contains(Enumerable.Repeat("wait 320", 20), wait => Program.Play(wait) != "" && !tile.flipX);
    }

    [Fact]
    public void ObstaclesComeOneAtATime()
    {
        Start("pterodactyl");
        var first = Obstacle;
        Assert.Equal(1.25f, first.transform.position.y, 3);
        Program.Play("wait 360");
        Assert.NotSame(first, Obstacle);
        Assert.Single(Engine.objects, o => o.activeInHierarchy && o.name == "Pterodactyl");
    }

    [Fact]
    public void LastTypeLeftIsLockedAndSpawns()
    {
        // With one type left, its toggle is locked and toggling it is ignored; turning a second
        // type on unlocks it.
        Assert.Contains("Mole x 6.98 | ground x -0.03 | locked mole", Start("mole"));
        Assert.Contains("locked mole", Program.Play("toggle mole"));
        Assert.DoesNotContain("locked", Program.Play("toggle coin"));
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        Start("pterodactyl");
        // One frame after the jump, 0.25 plus (6 - 9.81/60)/60, about 0.097, gives 0.35, which
        // fits jumpForce 6 applied as an impulse.
        Assert.Contains("player y 0.35", Program.Play("jump"));
        Program.Play("wait 30");
        // Still in the air at 2.01, so this press changes nothing.
        Assert.Contains("player y 2.01", Program.Play("jump"));
        Assert.Contains("player y 0.25", Program.Play("wait 60"));
        Assert.Contains("player y 0.35", Program.Play("jump"));
    }

    [Fact]
    public void ScoreRisesAndCoinAddsHundred()
    {
        Start("coin");
        Assert.StartsWith("Score: 9 |", Program.Play("wait 99"));
        var coin = Obstacle;
        Assert.StartsWith("Score: 20 |", Program.Play("wait 120"));
        // The coin's 100 points turn 20 into 120, and a new coin appears at x 6.98.
        Assert.Matches("^Score: 120 .* Coin x 6.98 ", Program.Play("wait 1"));
        Assert.False(coin.activeInHierarchy);
    }

    [Fact]
    public void HitEndsRunAndRetryKeepsHighScore()
    {
        int before = ScoreData.highScore;
        Start("cactus");
        var screen = Program.Play("wait 300");
        Assert.Matches(@"y 0.25 \| ground x \S+ .*Game Over \[Try again\]$", screen);
        // Ten more frames leave the screen unchanged, so the run stays stopped after a hit.
        Assert.Equal(screen, Program.Play("wait 10"));
        Assert.Equal(System.Math.Max(before, 20), ScoreData.highScore);
        Assert.Matches($"High Score: {ScoreData.highScore} .* \\[Start]$", Program.Play("retry"));
    }

    [Fact]
    public void MoleScaredByEarlyJumpButCatchesJumpOverIt()
    {
        Start("mole");
        var mole = Obstacle.transform.GetChild(0).gameObject;
        Program.Play("jump");
        Program.Play("wait 80");
        Assert.Equal(new[] { "PlayerJumped", "PlayerLanded" }, mole.GetComponent<Animator>().triggers);
        // The early jump leaves the mole tagged as scared, and the next wait passes without a game
        // over.
        Assert.Equal("ScaredMole", mole.tag);
        Assert.DoesNotContain("Game Over", Program.Play("wait 468"));
        Assert.False(mole.activeInHierarchy);
        Program.Play("jump");
        Assert.Contains("Game Over", Program.Play("wait 60"));
    }
}

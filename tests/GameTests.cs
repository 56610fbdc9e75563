// Runs the start on typed lines, as a user does, and checks what the jobs change.
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Reads whichever scene the last Run left, since the scene list is static.
    /// </summary>
    static Player Player => Object.FindObjectOfType<Player>();

    static string Run(string lines)
    {
        var output = new StringWriter();
        System.Console.SetIn(new StringReader(lines));
        System.Console.SetOut(output);
        // Invokes the top-level program, which plays until the given lines run out.
        typeof(Player).Assembly.EntryPoint.Invoke(null, [new string[0]]);
        return output.ToString();
    }

    [Fact]
    public void MenuStartScoreGameOverRestart()
    {
        // The first empty pass prints one more line, so only the last four are checked.
        Assert.EndsWith("""
            SCORE 0 | player (-3.00, -6.50) | pipes 0 | Main Menu
            SCORE 0 | player (-3.00, -6.50) | pipes 1 | playing
            SCORE 2 | player (-8.04, -6.50) | pipes 2 | Game Over
            SCORE 0 | player (-3.00, -6.50) | pipes 0 | Main Menu

            """, Run("100\nstart\n200\nrestart"));
        Assert.True(GameObject.FindGameObjectsWithTag("backgroundTrack") is [var track] && track.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void JumpThenRunFacingIntoAPipe()
    {
        // Once released, the rise halves; in the air, Jump does nothing.
        Assert.Contains("(-3.20, -4.95)", Run("start\njump 5\n\nleft jump 2"));
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX && Player.GetComponent<AudioSource>().isPlaying);
        Assert.EndsWith("Game Over\n", Run("start\nleft 10\nright 100"));
        Assert.True(!Player.GetComponent<SpriteRenderer>().flipX && Player.transform.position.x is > -3 and < 8);
    }

    [Fact]
    public void PipesComeSoonerAndTouchingPipesGo()
    {
        Run("start");
        Object.Destroy(Player.gameObject); // out of the pipes' way
        // 3125 frames of 0.02 s make 62.5 s of play.
        for (int frame = 0; frame < 3125; frame++) Engine.Frame();
        Assert.Equal("SCORE 62", Object.FindObjectOfType<TMPro.TMP_Text>().text);
        var ground = Object.FindObjectOfType<Ground>();
        Assert.Equal(-14.6, ground.speedInObj, 1); // 62 spawns, each 0.05 s sooner, down to 0.75 s apart
        Assert.True(ground.GetComponent<MeshRenderer>().material.mainTextureOffset.x > 0);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Pipe").Length, 1, 9); // none piles up at the belt's end
    }
}

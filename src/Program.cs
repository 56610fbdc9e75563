// The host's part: lays out scene 0, as Unity's editor does, and plays it from typed lines.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// LoadScene(0) first removes every object not marked kept, then calls scenes[0], so the list must
// be set before this call.
SceneManager.scenes = [Scene0];
SceneManager.LoadScene(0);
// The loop starts from an empty line so that one frame runs and one status line prints before any
// input is read, and it ends when ReadLine returns null at the end of input.
for (var line = ""; line != null; line = System.Console.ReadLine())
{
    var words = line.Split(' ');
    // A line holding both "right" and "left" gives 0, and so does a line holding neither.
    Input.horizontal = (words.Contains("right") ? 1 : 0) - (words.Contains("left") ? 1 : 0);
    Input.jump = words.Contains("jump");
    var game = Object.FindObjectOfType<GameManager>();
    // GameObject.Find skips inactive objects, so "start" only acts while the menu object is
    // active.
    if (words.Contains("start") && GameObject.Find("Main Menu")) game.StartGame();
    if (words.Contains("restart") && GameObject.Find("Game Over")) game.RestartGame();
    // The largest number on the line sets the frame count, and a word that is not a number counts
    // as 1: "jump 5" runs 5 frames, and an empty line runs 1.
    for (int i = words.Max(w => int.TryParse(w, out int n) ? n : 1); i > 0; i--) Engine.Frame();
    var p = Object.FindObjectOfType<Player>().transform.position;
    // The panel column shows the active menu or game-over object by name, or "playing" when
    // neither is active.
    System.Console.WriteLine($"{Object.FindObjectOfType<TMP_Text>().text} | player ({p.x:0.00}, {p.y:0.00}) | pipes {GameObject.FindGameObjectsWithTag("Pipe").Length} | {GameObject.Find("Main Menu")?.name ?? GameObject.Find("Game Over")?.name ?? "playing"}");
}

// Scene 0; the pipe prefabs stay out of it.
static void Scene0()
{
    var game = new GameManager();
    var score = new TMP_Text();
    var check = new Transform { localPosition = new(0, -0.5f, 0) };
    var jumpSound = new AudioSource();
    var track = new GameObject("Track", new AudioSource()) { tag = "backgroundTrack" };
    // The mask 1 << 8 selects layer 8, the layer the Ground object is put on.
    var player = new GameObject("Player", new Collider2D { size = new(1, 1) }, new Rigidbody2D(), new SpriteRenderer(), jumpSound,
        Set(new Player(), "groundCheck", check, "groundLayer", new LayerMask { value = 1 << 8 }, "jumpSound", jumpSound))
        { tag = "Player", transform = { position = new(-3, -6.5f, 0) } };
    GameObject menu = new("Main Menu"), over = new("Game Over");
    check.parent = player.transform;
    Set(game, "backgroundTrack", new[] { track }, "scoreTXT", score, "MainMenuPanel", menu, "GameOverPanel", over);
    Engine.scene.AddRange([new("GameManager", game), track, new("Main Camera", new Camera()),
        new("Ground", new Collider2D { size = new(40, 1) }, new Collider2D { size = new(40, 1.6f), isTrigger = true }, new MeshRenderer(),
            Set(new Ground(), "xSpeed", 0.2f)) { layer = 8, transform = { position = new(0, -7.5f, 0) } },
        player, new("Spawner", Set(new Spawner(), "pipePrefb", Pipe(1), "doublePipePrefab", Pipe(2))) { transform = { position = new(10, 0, 0) } },
        new("Score", score), menu, over]);
}

// Pipe prefabs stay out of Engine.scene, so they never get frames or collisions and only
// Instantiate copies of them act. A double pipe is twice as wide.
static GameObject Pipe(float width) => new("Pipe", new Collider2D { size = new(width, 1), isTrigger = true }, new Pipe()) { tag = "Pipe" };

// The fields argument holds name and value pairs, and an odd count throws
// IndexOutOfRangeException. Only non-public instance fields are found, so a public or misspelled
// name makes GetField return null and SetValue throw.
static T Set<T>(T script, params object[] fields)
{
    for (int i = 0; i < fields.Length; i += 2)
        typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
    return script;
}

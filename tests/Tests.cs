/*
 * xUnit tests that drive each game script alone on hand-made objects, with no level build. The
 * constructor registers a Menu and a Level scene and loads Level, so any reload a script triggers
 * only increments builds. Helpers fake one frame of keys (Frame) or mouse (Look), a one-sided
 * collision (Touch) or a trigger from a new tagged object (Enter). Each test then asserts
 * positions, velocities, timeScale or reload counts. Because the stubs keep static state, tests
 * run one at a time, and the constructor resets the scenes, loaded objects and time before each
 * one.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    /// <summary>
    /// Counts runs of the Level build action after the constructor's own load, so it equals the
    /// number of scene reloads.
    /// </summary>
    private int builds;

    public Tests()
    {
        SceneManager.buildScenes.Clear();
        // Menu takes index 0 and Level index 1. A reload by the active scene's index is therefore
        // counted, while a load of index 0 would build Menu and leave builds at 0.
        SceneManager.buildScenes.Add(("Menu", () => { }));
        SceneManager.buildScenes.Add(("Level", () => builds++));
        // LoadScene empties GameObject.loaded, dropping earlier tests' objects, and runs the Level
        // action once; the next line resets that count.
        SceneManager.LoadScene("Level");
        builds = 0;
        Time.timeScale = 1f;
        Time.unscaledDeltaTime = 0.5f;
    }

    /// <summary>
    /// The tag doubles as the name. The constructor adds the object to GameObject.loaded, so tag
    /// searches and the stub's overlap queries see it.
    /// </summary>
    private static GameObject Make(string tag, Vector3 position)
    {
        GameObject o = new GameObject(tag) { tag = tag };
        o.transform.position = position;
        o.AddComponent<Rigidbody>();
        o.AddComponent<SphereCollider>();
        return o;
    }

    /// <summary>
    /// Unlike Program.Frames, every key given counts as both held and just pressed, so two Frame
    /// calls with Space are two presses.
    /// </summary>
    private static void Frame(GameObject o, params KeyCode[] keys)
    {
        Input.keys.Clear();
        Input.keys.UnionWith(keys);
        Input.keysDown.Clear();
        Input.keysDown.UnionWith(keys);
        o.SendMessage("Update");
        Input.axes.Clear();
    }

    // Where the object looks after a frame with this mouse move.
    private static Vector3 Look(GameObject o, float mouseX, float mouseY)
    {
        Input.axes["Mouse X"] = mouseX;
        Input.axes["Mouse Y"] = mouseY;
        Frame(o);
        return o.transform.rotation * Vector3.forward;
    }

    private static void Touch(GameObject o, GameObject other, Vector3 normal = default)
    {
        // Only o is told of the collision, with separation -0.3 and, by default, a zero normal.
        o.SendMessage("OnCollisionEnter", new Collision { gameObject = other, contacts = new[] { new ContactPoint { normal = normal, separation = -0.3f } } });
    }

    private static void Enter(GameObject o, string tag)
    {
        // Each call adds a fresh tagged object at the origin, and it stays loaded for the rest of
        // the test.
        o.SendMessage("OnTriggerEnter", Make(tag, Vector3.zero).GetComponent<Collider>());
    }

    private static void AssertAt(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, actual.ToString());
    }

    [Fact]
    public void KeysMoveThePlayerAlongItsAxesAndTheMouseTurnsIt()
    {
        GameObject player = Make("Player", Vector3.zero);
        player.AddComponent<PlayerController>();
        player.SendMessage("Start");
        Assert.True(player.GetComponent<Rigidbody>().freezeRotation);
        var moves = new[]
        {
            (KeyCode.A, Vector3.right), (KeyCode.D, Vector3.left), (KeyCode.W, Vector3.back), (KeyCode.S, Vector3.forward),
            (KeyCode.LeftArrow, Vector3.right), (KeyCode.RightArrow, Vector3.left), (KeyCode.UpArrow, Vector3.back), (KeyCode.DownArrow, Vector3.forward),
        };
        foreach ((KeyCode key, Vector3 direction) in moves)
        {
            player.transform.position = Vector3.zero;
            Frame(player, key);
            // Directions are in the object's own axes: A gives +x, D gives -x, W gives -z and S
            // gives +z, each 5 units in one half-second frame.
            AssertAt(direction * 5f, player.transform.position);
        }
        // A mouse X of 30 is expected to turn the object to face +x. W then moves it 5 along -x,
        // from (0,0,5), where the last arrow key left it, to (-5,0,5).
        AssertAt(Vector3.right, Look(player, 30f, 0f));
        Frame(player, KeyCode.W);
        AssertAt(new Vector3(-5f, 0f, 5f), player.transform.position);
        // A large mouse Y is expected to tilt it to look straight up, whatever the yaw, and no
        // further.
        AssertAt(Vector3.up, Look(player, 0f, 100f));
    }

    [Fact]
    public void MouseTurnsTheCameraWithItsPitchHeld()
    {
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<ControlCamera>();
        AssertAt(Vector3.left, Look(cam, -30f, 0f));
        AssertAt(Vector3.up, Look(cam, 0f, 100f));
    }

    [Fact]
    public void JumpsAreCountedUntilTheNextCollisionAndSlowWhileRising()
    {
        GameObject player = Make("Player", Vector3.zero);
        player.AddComponent<PlayerJumps>();
        player.SendMessage("Start");
        Rigidbody body = player.GetComponent<Rigidbody>();
        Frame(player, KeyCode.Space);
        // Trace: Space gives 10 up, and one rising frame without Space slows it to 5.1. The next
        // two Space frames add 10 only once, reaching 15.1, so the third jump is refused. Touching
        // anything allows one more jump, reaching 25.1.
        Assert.Equal(10f, body.velocity.y, 3);
        Frame(player);
        Assert.Equal(5.1f, body.velocity.y, 3);
        Frame(player, KeyCode.Space);
        Frame(player, KeyCode.Space);
        Assert.Equal(15.1f, body.velocity.y, 3);
        Touch(player, Make("Ground", Vector3.zero));
        Frame(player, KeyCode.Space);
        Assert.Equal(25.1f, body.velocity.y, 3);
        // Falling at -1, a frame leaves the velocity unchanged, so the slowing applies only while
        // rising.
        body.velocity = Vector3.zero - Vector3.up;
        Frame(player);
        Assert.Equal(-1f, body.velocity.y, 3);
    }

    [Fact]
    public void EnemyChasesThePlayerIsPushedOffOtherCollidersAndReloadsTheSceneOnTouchingIt()
    {
        GameObject player = Make("Player", new Vector3(10f, 0f, 0f));
        GameObject enemy = Make("EnemyMele", Vector3.zero);
        enemy.AddComponent<EnemyController>().player = player.transform;
        enemy.SendMessage("Start");
        enemy.SendMessage("Update");
        // The player is 10 along +x. One frame moves the enemy 2.5 toward it, and its velocity
        // stays zero.
        AssertAt(new Vector3(2.5f, 0f, 0f), enemy.transform.position);
        AssertAt(Vector3.zero, enemy.GetComponent<Rigidbody>().velocity);
        // The post is 3 ahead of the enemy. After the next Update, the enemy's velocity is
        // expected to be (-10,0,0), away from the post.
        Touch(enemy, Make("Post", new Vector3(5.5f, 0f, 0f)));
        enemy.SendMessage("Update");
        AssertAt(Vector3.left * 10f, enemy.GetComponent<Rigidbody>().velocity);
        Assert.Equal(0, builds);
        Touch(enemy, player);
        Assert.Equal(1, builds);
    }

    [Fact]
    public void EnemyWithoutPlayerLogsAndStaysPut()
    {
        GameObject enemy = Make("EnemyMele", Vector3.up);
        enemy.AddComponent<EnemyController>();
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        // In the stub, Debug.LogError writes to Console.Error, so swapping the writer captures the
        // log.
        Console.SetError(log);
        enemy.SendMessage("Start");
        enemy.SendMessage("Update");
        Console.SetError(error);
        Assert.Contains("Player is not assigned!", log.ToString());
        AssertAt(Vector3.up, enemy.transform.position);
    }

    [Fact]
    public void TrapReloadsTheSceneForThePlayerOnly()
    {
        GameObject trap = Make("Tramp", Vector3.zero);
        trap.AddComponent<TrampCollision>();
        // A Player tag alone does not reload the scene; the object must also have a
        // PlayerController.
        Touch(trap, Make("Player", Vector3.zero));
        Assert.Equal(0, builds);
        GameObject player = Make("Player", Vector3.zero);
        player.AddComponent<PlayerController>();
        Touch(trap, player);
        Assert.Equal(1, builds);
    }

    [Fact]
    public void WallPushesOutAndStopsPlayersAndEnemiesOnly()
    {
        GameObject wall = Make("Untagged", Vector3.zero);
        wall.AddComponent<WallCollision>();
        foreach (string tag in new[] { "Player", "EnemyMele", "Tramp" })
        {
            GameObject body = Make(tag, Vector3.zero);
            body.GetComponent<Rigidbody>().velocity = Vector3.up;
            // The wall gets a left normal. A Player or EnemyMele body should end 0.2 along +x with
            // zero velocity, while a Tramp body keeps both its position and velocity.
            Touch(wall, body, Vector3.left);
            bool moved = tag != "Tramp";
            AssertAt(moved ? Vector3.right * 0.2f : Vector3.zero, body.transform.position);
            AssertAt(moved ? Vector3.zero : Vector3.up, body.GetComponent<Rigidbody>().velocity);
        }
    }

    [Fact]
    public void CheckpointOnItsLayerTakesThePlayerBackWhenAnEnemyOrTrapEnters()
    {
        GameObject player = Make("Player", Vector3.left);
        player.AddComponent<CheckpointSystem>().checkpointLayer = 1 << 8;
        Make("Checkpoint", Vector3.left * 1.5f);
        Make("Checkpoint", Vector3.right).layer = 8;
        // Seen from the player at (-1,0,0), the checkpoint 0.5 away is on layer 0 and is skipped.
        // (1,0,0) is 2 away and (-1,0,-1) is 1 away, so EnemyMele and Tramp send the player to the
        // latter, while Untagged leaves it in place.
        Make("Checkpoint", Vector3.left + Vector3.back).layer = 8;
        player.SendMessage("Start");
        foreach (string tag in new[] { "Untagged", "EnemyMele", "Tramp" })
        {
            player.transform.position = Vector3.left;
            Enter(player, tag);
            AssertAt(tag == "Untagged" ? Vector3.left : Vector3.left + Vector3.back, player.transform.position);
        }
    }

    [Theory]
    [InlineData(5f, 7f)]
    [InlineData(0f, 1f)]
    public void RespawnZonePastTheRespawnSwitchesItAndTrapsOrEnemiesReturnThePlayer(float zoneZ, float respawnZ)
    {
        GameObject player = Make("Player", Vector3.zero);
        GameObject zone = Make("Untagged", Vector3.forward * zoneZ);
        RespawnController respawn = zone.AddComponent<RespawnController>();
        void Set(string field, object value) => typeof(RespawnController).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(respawn, value);
        Set("_player", player);
        Set("_initialRespawn", Make("Untagged", Vector3.forward));
        Set("_finalRespawn", Make("Untagged", Vector3.forward * 7f));
        zone.SendMessage("Start");
        Enter(zone, "EnemyMele");
        AssertAt(Vector3.forward, player.transform.position);
        zone.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Enter(zone, "Tramp");
        AssertAt(Vector3.forward * respawnZ, player.transform.position);
    }

    [Fact]
    public void FinishTakesThePlayerBackToItsStart()
    {
        GameObject player = Make("Player", Vector3.up);
        GameObject finish = Make("finish", Vector3.zero);
        finish.AddComponent<FinishRespawn>();
        // Start is sent while the player is still at (0,1,0), the position it should return to;
        // the move to (0,0,1) comes only afterward.
        finish.SendMessage("Start");
        player.transform.position = Vector3.forward;
        Enter(finish, "EnemyMele");
        AssertAt(Vector3.forward, player.transform.position);
        finish.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        AssertAt(Vector3.up, player.transform.position);
    }

    [Fact]
    public void TouchingTheFinishPausesAndRRestarts()
    {
        GameObject player = Make("Player", Vector3.zero);
        player.AddComponent<PlayerController>();
        player.AddComponent<GameManager>();
        player.SendMessage("Start");
        Frame(player, KeyCode.S);
        Touch(player, Make("Untagged", Vector3.zero));
        Assert.Equal(1f, Time.timeScale);
        Touch(player, Make("finish", Vector3.zero));
        Assert.Equal(0f, Time.timeScale);
        // With timeScale 0, deltaTime is 0, so S should leave the player at (0,0,5). R should then
        // restore timeScale 1 and return the player to the origin.
        Frame(player, KeyCode.S);
        AssertAt(Vector3.forward * 5f, player.transform.position);
        Frame(player, KeyCode.R);
        Assert.Equal(1f, Time.timeScale);
        AssertAt(Vector3.zero, player.transform.position);
    }
}

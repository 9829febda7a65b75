// Plays the engine's part for one level: builds it as its scene file would, calls Start and Update, and sends
// the contacts that physics would report.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main drives everything by hand: Frames fakes each frame's keys and mouse axes and sends Update
/// to the level's objects, while Touch and Enter deliver collisions and triggers directly. Each
/// scripted step then prints the result of one input or contact.
/// </summary>
static class Program
{
    /// <summary>
    /// This is the checkpoints' layer index. CheckpointSystem is given the matching bit mask, 1
    /// &lt;&lt; 8 = 256, which the stub's CheckSphere tests against 1 &lt;&lt; layer.
    /// </summary>
    const int CheckpointLayer = 8;

    /// <summary>
    /// Holds the current build's objects in creation order. BuildLevel fills it and sends Start
    /// through it, and Frames sends Update through it, so after a reload only the new objects
    /// receive messages.
    /// </summary>
    static List<GameObject> level;
    /// <summary>
    /// Every BuildLevel reassigns these, so after a reload they name the new objects.
    /// </summary>
    static GameObject player, cam, enemy, trap, wall, zone, finish;

    static void Main()
    {
        Readme readme = ScriptableObject.CreateInstance<Readme>();
        readme.title = "Platformer";
        readme.sections = new[] { new Readme.Section { heading = "Controls", text = "W A S D or the arrows walk, the mouse looks, Space jumps, R restarts." } };
        Console.WriteLine(readme.title);
        foreach (Readme.Section section in readme.sections)
        {
            Console.WriteLine(section.heading + ": " + section.text);
        }

        // Each frame is 0.1 s of real time, so a Play of 5 frames covers 0.5 s. Time.deltaTime is
        // this value times timeScale, so it becomes 0 while timeScale is 0.
        Time.unscaledDeltaTime = 0.1f;
        // Level is build index 0. LoadScene(0) clears the loaded objects and runs BuildLevel, and
        // any later load of Level runs it again.
        SceneManager.buildScenes.Add(("Level", BuildLevel));
        SceneManager.LoadScene(0);
        // With zero frames, this only prints the starting state.
        Play("level loaded", 0);
        Play("W for 0.5 s: walks", 5, KeyCode.W);
        // Frames clears the axes after each frame, so this turn applies for one frame only.
        Input.axes["Mouse X"] = 30f;
        Play("mouse right: turns 90 degrees", 1);
        Play("W for 0.2 s: walks on the way it faces", 2, KeyCode.W);
        Input.axes["Mouse Y"] = 40f;
        // This uses Frames rather than Play because the step prints the camera's look direction,
        // not the player's state.
        Frames(1);
        Console.WriteLine("mouse far up: the camera's pitch is held at 90 degrees, looking " + (cam.transform.rotation * Vector3.forward));
        Input.axes["Mouse Y"] = -30f;
        Frames(1);
        Console.WriteLine("mouse down: the camera looks " + (cam.transform.rotation * Vector3.forward));
        // Each Space step follows one without keys, so Frames counts Space as newly pressed every
        // time.
        Play("Space: jumps", 1, KeyCode.Space);
        Play("rising: slows", 1);
        Play("Space again: second jump", 1, KeyCode.Space);
        Play("rising: slows", 1);
        Play("Space a third time: refused", 1, KeyCode.Space);
        // The wall receives a left normal and the player a right one. The separation of -0.3 is
        // negative, as Unity reports for overlapping colliders.
        Touch(wall, player, Vector3.left, -0.3f);
        Play("runs into the wall: pushed out and stopped", 0);
        for (int i = 0; i < 3; i++)
        {
            Frames(1);
            Console.WriteLine("the enemy closes in, pushed off colliders in reach: at " + enemy.transform.position + ", speed " + enemy.GetComponent<Rigidbody>().velocity);
        }
        Touch(enemy, player);
        Play("the enemy touches the player: the level reloads", 0);
        Play("S for 0.3 s: walks back", 3, KeyCode.S);
        Enter(enemy, player);
        Play("the enemy reaches the player: to the closest checkpoint", 0);
        Enter(enemy, zone);
        Play("the enemy enters the respawn zone: back to the first respawn", 0);
        Enter(player, zone);
        Play("enters the respawn zone past the first respawn: the final one takes over", 0);
        Enter(enemy, zone);
        Play("the enemy enters the respawn zone: back to the final respawn", 0);
        Play("S for 0.8 s: walks to the finish", 8, KeyCode.S);
        Touch(player, finish);
        Play("touches the finish: the game pauses", 0);
        Play("W for 0.3 s: nothing moves", 3, KeyCode.W);
        Play("R: the game runs again from the start", 1, KeyCode.R);
        Play("S for 2 s: walks to the finish", 20, KeyCode.S);
        Enter(player, finish);
        Play("enters the finish: back to the start", 0);
        Play("A for 0.4 s: walks to the trap", 4, KeyCode.A);
        Touch(player, trap);
        Play("touches the trap: the level reloads", 0);
    }

    /// <summary>
    /// Runs on every load of Level, after LoadScene has emptied GameObject.loaded. It creates every
    /// object and sets their references before any Start is sent, so a Start that looks other
    /// objects up finds the whole level.
    /// </summary>
    static void BuildLevel()
    {
        level = new List<GameObject>();
        player = Make("Player", "Player", new Vector3(0f, 0f, 0f));
        player.AddComponent<Rigidbody>();
        player.AddComponent<PlayerController>();
        player.AddComponent<PlayerJumps>();
        player.AddComponent<GameManager>();
        player.AddComponent<CheckpointSystem>().checkpointLayer = 1 << CheckpointLayer;
        cam = Make("Camera", "Untagged", new Vector3(0f, 1f, 3f));
        cam.AddComponent<ControlCamera>();
        enemy = Make("Enemy", "EnemyMele", new Vector3(-2f, 0f, 4f));
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<EnemyController>().player = player.transform;
        trap = Make("Trap", "Tramp", new Vector3(4f, 0f, 0f));
        trap.AddComponent<TrampCollision>();
        wall = Make("Wall", "Untagged", new Vector3(-2.7f, 0f, -5f));
        wall.AddComponent<WallCollision>();
        Make("Checkpoint 1", "Checkpoint", new Vector3(0f, 0f, -5f)).layer = CheckpointLayer;
        Make("Checkpoint 2", "Checkpoint", new Vector3(0f, 0f, 8f)).layer = CheckpointLayer;
        GameObject firstRespawn = Make("Respawn 1", "Untagged", new Vector3(0f, 0f, 1f));
        GameObject finalRespawn = Make("Respawn 2", "Untagged", new Vector3(0f, 0f, 12f));
        zone = Make("Respawn zone", "Untagged", new Vector3(0f, 0f, 10f));
        RespawnController respawn = zone.AddComponent<RespawnController>();
        Set(respawn, "_player", player);
        Set(respawn, "_tramp", trap);
        Set(respawn, "_enemyMele", enemy);
        Set(respawn, "_initialRespawn", firstRespawn);
        Set(respawn, "_finalRespawn", finalRespawn);
        finish = Make("Finish", "finish", new Vector3(0f, 0f, 20f));
        finish.AddComponent<FinishRespawn>();
        foreach (GameObject o in level)
        {
            o.SendMessage("Start");
        }
    }

    /// <summary>
    /// Each object gets a SphereCollider (radius 0.5 in the stub), so Enter has a collider to pass
    /// and the stub's overlap queries can find it. Each object also joins level, so it receives
    /// Start and Update.
    /// </summary>
    static GameObject Make(string name, string tag, Vector3 position)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.AddComponent<SphereCollider>();
        level.Add(o);
        return o;
    }

    // Sets a [SerializeField] field, as loading the scene file would.
    static void Set(object component, string field, object value)
    {
        // If no instance field has the given name, GetField returns null and the call throws
        // NullReferenceException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            // keysDown is computed before keys is replaced, while keys still holds last frame's
            // held keys. So a key counts as pressed only on the first frame of a run: with W held
            // for 5 frames, GetKeyDown(W) is true in the first frame only.
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(keys.Except(Input.keys));
            Input.keys.Clear();
            Input.keys.UnionWith(keys);
            foreach (GameObject o in level)
            {
                o.SendMessage("Update");
            }
            Input.axes.Clear();
        }
    }

    // A collision: each side is told of the other, with the contact's normal turned toward itself.
    static void Touch(GameObject a, GameObject b, Vector3 normal = default, float separation = 0f)
    {
        // The second side gets the normal reversed; with the default zero normal, both sides get
        // zero.
        a.SendMessage("OnCollisionEnter", new Collision { gameObject = b, contacts = new[] { new ContactPoint { normal = normal, separation = separation } } });
        b.SendMessage("OnCollisionEnter", new Collision { gameObject = a, contacts = new[] { new ContactPoint { normal = normal * -1f, separation = separation } } });
    }

    // A trigger: each side is told of the other's collider.
    static void Enter(GameObject a, GameObject b)
    {
        // GetComponent<Collider> returns the first collider, which is the SphereCollider that Make
        // added.
        a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
        b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
    }

    static void Play(string what, int frames, params KeyCode[] keys)
    {
        Frames(frames, keys);
        Console.WriteLine(what + "; player at " + player.transform.position + ", speed " + player.GetComponent<Rigidbody>().velocity);
    }
}

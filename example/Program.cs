// Does the engine's part: builds the room in code and runs the engine's loop. Each line typed on
// standard input holds the keys (B Z M C R S I L) for one second of the loop.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

Room.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    var typed = line.ToUpper();
    Input.heldKeys.Clear();
    Input.heldKeys.UnionWith(Enum.GetValues<KeyCode>().Where(key => typed.Contains(key.ToString())));
    for (var step = 0; step < 50; step++)
    {
        Room.Step();
    }

    Console.WriteLine($"chatter {Room.gm.conversation.volume:0.00}  music {Room.gm.dance.volume:0.00}  light {Room.gm.mainlight.intensity:0.0}");
    foreach (var player in Room.players)
    {
        var p = player.transform.position;
        var lid = player.playerLid.GetComponent<MeshRenderer>().material?.color;
        Console.WriteLine($"  {player.color,-20} {(player.isOut ? "out" : "in "),-4} ({p.x,5:0.00}, {p.z,5:0.00})  lid {(lid is Color c ? $"({c.r:0.00}, {c.g:0.00}, {c.b:0.00})" : "-")}");
    }
}

/// <summary>
/// The scene: one GameManager and a player for each name in PlayerController's colour list, placed
/// around the centre. Start, FixedUpdate and Update are private, so they are called the way the engine
/// calls them.
/// </summary>
public static class Room
{
    public static GameManager gm;
    public static PlayerController[] players;

    public static void Build()
    {
        gm = new GameObject().AddComponent<GameManager>();
        gm.conversation = gm.gameObject.AddComponent<AudioSource>();
        gm.dance = gm.gameObject.AddComponent<AudioSource>();
        gm.mainlight = gm.gameObject.AddComponent<Light>();

        var names = (string[])typeof(PlayerController).GetField("colorTexts", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        players = names.Select((name, i) =>
        {
            var body = new GameObject();
            body.AddComponent<Rigidbody>();
            body.AddComponent<Collider>();
            body.transform.position = new Vector3(4 * MathF.Cos(i * MathF.PI / 4), 0, 4 * MathF.Sin(i * MathF.PI / 4));
            var player = body.AddComponent<PlayerController>();
            player.color = name;
            player.gm = gm;
            player.playerBase = new GameObject();
            player.playerBase.AddComponent<MeshRenderer>();
            player.playerLid = new GameObject();
            player.playerLid.AddComponent<MeshRenderer>();
            return player;
        }).ToArray();
        Call("Start");
    }

    /// <summary>
    /// One fixed step of 0.02 s: FixedUpdate, then Update, on every script.
    /// </summary>
    public static void Step()
    {
        Call("FixedUpdate");
        Call("Update");
    }

    private static void Call(string method)
    {
        foreach (var script in players.Prepend<MonoBehaviour>(gm))
        {
            script.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, null);
        }
    }
}

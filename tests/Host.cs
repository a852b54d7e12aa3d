/*
 * Base classes for the tests. Host clears Peer's static state in its constructor, which xUnit runs
 * once per test, and offers input and reflection helpers. Play builds scene pieces and moves the
 * player, and Online sets up a hosted match with a joining peer. Tests run one at a time because
 * they share static state such as Peer.Current and PlayerPrefs.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part: what a scene would hold, built by hand, and input as a player gives it.
public abstract class Host
{
    protected Host() { Peer.Reset(); }

    /// <summary>
    /// Aims at the centre of the object's GUIElement rectangle, so the object must carry a GUIText
    /// or GUITexture.
    /// </summary>
    protected static Vector2 At(GameObject go) { return go.GetComponent<GUIElement>().GetScreenRect().center; }
    /// <summary>
    /// One frame runs after the input, so the test can check the result as soon as the helper
    /// returns.
    /// </summary>
    protected static void Tap(Peer peer, GameObject go) { peer.Touch(At(go)); peer.Frame(); }
    protected static void Click(Peer peer, GameObject go) { peer.Click(At(go)); peer.Frame(); }

    protected static void Frames(int count, params Peer[] peers)
    {
        // Peers step in turn within each frame: Frames(2, joiner, host) runs joiner, host, joiner,
        // host.
        for (int i = 0; i < count; i++) foreach (var p in peers) p.Frame();
    }

    // Moves a script's private clock back, as if that much time had passed.
    protected static void Backdate(object script, string field, double seconds)
    {
        // The field must be a private instance DateTime. A wrong name gives a null FieldInfo and a
        // NullReferenceException.
        var f = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
        f.SetValue(script, ((DateTime)f.GetValue(script)).AddSeconds(-seconds));
    }

    protected static string[] ActiveChildren(Transform t)
    {
        // Names of the direct children whose own activeSelf is set, in child order.
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray();
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    protected static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}

public abstract class Play : Host
{
    // A peer in a level with the HUD, a spawn point at the origin and the player spawned.
    protected static GameObject Soldier(Peer peer, string name = "Player")
    {
        Levels.Hud(peer);
        Levels.Make("SpawnPoint", null).tag = "SpawnPoint";
        var player = (GameObject)Object.Instantiate(Levels.Player(peer));
        player.name = name;
        peer.Frame();
        return player;
    }

    protected static GameObject Box(string name, Vector3 position, bool trigger, params Type[] scripts)
    {
        // At scale 1 this is a unit cube with a collider and a renderer; the scripts are added
        // after both.
        var go = Levels.Make(name, null, typeof(BoxCollider), typeof(MeshRenderer));
        go.GetComponent<BoxCollider>().isTrigger = trigger;
        go.transform.position = position;
        foreach (var t in scripts) go.AddComponent(t);
        return go;
    }

    protected static void Walk(Peer peer, float vertical, int frames)
    {
        // Holds the Vertical axis (+1 forward, -1 back) for the given number of frames, then
        // releases it.
        peer.Axis("Vertical", vertical);
        Frames(frames, peer);
        peer.Axis("Vertical", 0);
    }

    protected static GameObject Gun(GameObject player, string name)
    {
        // Follows Camera/Weapons/name under the player. A missing link makes FindChild return
        // null, and the chain then throws.
        return player.transform.FindChild("Camera").FindChild("Weapons").FindChild(name).gameObject;
    }
}

public abstract class Online : Play
{
    protected Peer host, joiner;

    // The host opens a match through its menus; the joiner finds it in the server list.
    protected void Match(GameType type, string joinerWeapon = "")
    {
        host = Program.Host("Hana", type);
        joiner = new Peer();
        joiner.LevelLoader = level => Levels.Load(joiner, level);
        PlayerPrefs.SetString("PlayerName", "Jo");
        PlayerPrefs.SetString("ClassWeapon", joinerWeapon);
        joiner.Load("ServerList");
        joiner.Frame();
        Program.Join(joiner, host);
        Frames(2, joiner, host);
    }

    protected static GameObject Player(Peer peer, bool mine)
    {
        // Single throws unless exactly one Player-tagged object has isMine equal to mine.
        return peer.Run(() => GameObject.FindGameObjectsWithTag("Player").Single(p => p.networkView.isMine == mine));
    }

    protected static string[] Messages(Peer peer)
    {
        return peer.Run(() => Object.FindObjectsOfType(typeof(GUIText)).Where(t => t.name == "HUDMessage(Clone)").Select(t => ((GUIText)t).text).ToArray());
    }
}

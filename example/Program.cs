using System;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

// The start: two phones on one network. The first hosts a team match, the second finds it in
// the server list and joins it; a few seconds of frames run and each peer's screen is printed.
public static class Program
{
    public static void Main()
    {
        Levels.MobInterval = 1000;
        var host = Host("Hana", GameType.TDM);
        var joiner = new Peer();
        joiner.LevelLoader = level => Levels.Load(joiner, level);
        PlayerPrefs.SetString("PlayerName", "Jo");
        joiner.Load("ServerList");
        joiner.Frame();
        Print(joiner);
        Join(joiner, host);
        for (int i = 0; i < 90; i++)
        {
            host.Frame();
            joiner.Frame();
            Thread.Sleep(33);
        }
        Print(host);
        Print(joiner);
    }

    // A player names the game type and the map; the map starts the server.
    public static Peer Host(string name, GameType type)
    {
        var peer = new Peer();
        peer.LevelLoader = level => Levels.Load(peer, level);
        PlayerPrefs.SetString("PlayerName", name);
        peer.Load("SelectGameType");
        peer.Frame();
        Click(peer, type.ToString());
        Click(peer, "Map");
        peer.Frame();
        peer.Frame();
        return peer;
    }

    // Presses Connect on a row of the server list (the first game by default), then runs both
    // peers until the joiner is in the host's level with its player.
    public static void Join(Peer joiner, Peer host, int row = 0)
    {
        joiner.Press("Connect", row);
        for (int i = 0; i < 4; i++)
        {
            joiner.Frame();
            host.Frame();
        }
    }

    public static void Click(Peer peer, string element)
    {
        peer.Click(peer.Run(() => GameObject.Find(element).GetComponent<GUIElement>().GetScreenRect().center));
        peer.Frame();
    }

    static void Print(Peer peer)
    {
        peer.Run(() =>
        {
            Console.WriteLine("== " + PlayerPrefs.GetString("PlayerName") + " at " + peer.Address + ", level " + peer.LoadedLevel);
            foreach (GUIText text in Object.FindObjectsOfType(typeof(GUIText)))
                if (text.enabled) Console.WriteLine("   " + text.text.Replace("\n", " "));
            foreach (var line in peer.Drawn) Console.WriteLine("   [" + line + "]");
        });
    }
}

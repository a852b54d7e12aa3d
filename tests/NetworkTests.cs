/*
 * Drives the multiplayer game end to end through Peer objects, stepping each one by hand with
 * Frame, Frames and Run and checking PlayerPrefs, the master server's host list, drawn GUI text
 * and scene objects. Some tests build a lobby scene by hand and load levels through Levels.Load.
 * Others call Match, Program.Host or Program.Join and then work through host and joiner, which
 * this class uses without declaring. Component timers are pushed back with Backdate so that one
 * frame or tap reaches behaviour that would otherwise wait. Objects on different peers are matched
 * by network view ID.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class NetworkTests : Online
{
    /// <summary>
    /// Requests the host list under ServerList.MasterGameName and polls it inside the given peer's
    /// Run, so the result is what that peer's master server sees; callers use Single on it, so
    /// exactly one entry must match.
    /// </summary>
    static HostData[] Hosts(Peer peer)
    {
        return peer.Run(() => { MasterServer.RequestHostList(ServerList.MasterGameName); return MasterServer.PollHostList(); });
    }

    /// <summary>
    /// Returns the player's child named Camera, used both for its camera component and as the point
    /// the player looks from.
    /// </summary>
    static Transform Eye(GameObject player) { return player.transform.FindChild("Camera"); }

    [Fact]
    public void HostingStartsTheServerAndRegistersTheGame()
    {
        // The variable is declared null first so the level-loader lambda passed to the constructor
        // can refer to the peer being assigned; the same pattern recurs wherever a Peer loads its
        // own levels.
        Peer peer = null;
        peer = new Peer(level => Levels.Load(peer, level));
        PlayerPrefs.SetString("PlayerName", "Hana");
        // A leftover RedScore of 5 lets the test see that choosing TDM resets it to 0.
        PlayerPrefs.SetInt("RedScore", 5);
        peer.Load("SelectGameType");
        // After one frame the NoFFA object has been destroyed and the RemoveIfMP object survives;
        // the == null check relies on Unity's overloaded equality, which treats destroyed objects
        // as null.
        var setup = new GameObject("Setup", typeof(SetupServers));
        var teamsOnly = new GameObject("TeamsOnly", typeof(NoFFA));
        var single = new GameObject("SinglePlayer", typeof(RemoveIfMP));
        peer.Frame();
        Assert.Equal("203.0.113.24", MasterServer.ipAddress);
        Assert.True(teamsOnly == null && single != null);
        Program.Click(peer, "TDM");
        Assert.Equal("SelectMap", peer.LoadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("RedScore"));
        Program.Click(peer, "Map");
        Assert.Equal("Warehouse", PlayerPrefs.GetString("CurrentLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("DedicatedServer"));
        // Fresh copies are placed before the server starts so that, once hosted as TDM, the
        // opposite outcome is seen: TeamsOnly stays and SinglePlayer is removed.
        new GameObject("SinglePlayer", typeof(RemoveIfMP));
        new GameObject("TeamsOnly", typeof(NoFFA));
        Frames(2, peer);
        Assert.Equal(NetworkPeerType.Server, Network.peerType);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
        var game = Hosts(peer).Single();
        // The registered name combines the PlayerName pref with the chosen map, and the entry's
        // comment carries the host's address, which the IP label repeats.
        Assert.Equal("Hana's game [Warehouse]", game.gameName);
        Assert.Equal(peer.Address, game.comment);
        Assert.Equal("IP: " + peer.Address, GameObject.Find("IP").guiText.text);
        Assert.Equal("TDM", GameObject.Find("GameType").guiText.text);
        Assert.NotNull(GameObject.Find("TeamsOnly"));
        Assert.Null(GameObject.Find("SinglePlayer"));
    }

    [Fact]
    public void DedicatedServerReadsItsFileAndRegistersUnderThatName()
    {
        // Each line is a key:value pair for server name, game type and map; the finally block
        // deletes the file even when an assert fails, so other tests never read it.
        File.WriteAllText("foo.txt", "servername:Official\ngametype:1\nmapname:Warehouse\n");
        try
        {
            Peer peer = null;
            peer = new Peer(level => Levels.Load(peer, level));
            // StartMasterServer alone, with no menu clicks, leads within three frames to Warehouse
            // loaded as a dedicated server with no player, listed with 0 connected and a limit of
            // 16.
            new GameObject("Start", typeof(StartMasterServer));
            Frames(3, peer);
            Assert.Equal("Warehouse", peer.LoadedLevel);
            Assert.Equal(1, PlayerPrefs.GetInt("DedicatedServer"));
            Assert.Equal(1, PlayerPrefs.GetInt("GameType"));
            var game = Hosts(peer).Single();
            Assert.Equal("Official [Warehouse]", game.gameName);
            Assert.Equal(0, game.connectedPlayers);
            Assert.Equal(16, game.playerLimit);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Player"));
        }
        finally { File.Delete("foo.txt"); }
    }

    [Fact]
    public void JoinerFindsTheGameConnectsAndLoadsTheHostsLevel()
    {
        // With nothing registered yet, the empty lobby draws only its searching message.
        Peer empty = null;
        empty = new Peer(level => Levels.Load(empty, level));
        empty.Load("ServerList");
        empty.Frame();
        Assert.Contains("Searching for public games...", empty.Drawn);

        // A bare peer registers a second game named Other, so the joiner lists two rows; each row
        // reads name, connected count and limit, as in Other 1/16.
        new Peer().Run(() => { Network.InitializeServer(15, 25000, false); MasterServer.RegisterHost(ServerList.MasterGameName, "Other", ""); });
        host = Program.Host("Hana", GameType.TDM);
        joiner = new Peer();
        joiner.LevelLoader = level => Levels.Load(joiner, level);
        joiner.Load("ServerList");
        joiner.Frame();
        Assert.Equal(new[] { "Other 1/16", "Connect", "Hana's game [Warehouse] 1/16", "Connect" }, joiner.Drawn);
        // Held from before the join so that its enabled state can still be checked once the join
        // has run.
        var connecting = GameObject.Find("Connecting").guiText;
        // The index 1 matches the position of Hana's game among the drawn rows above.
        Program.Join(joiner, host, 1);
        Assert.True(connecting.enabled);
        Assert.Equal(host.Address, PlayerPrefs.GetString("LastIp"));
        Assert.Equal("Warehouse", joiner.LoadedLevel);
        Assert.Equal((int)GameType.TDM, PlayerPrefs.GetInt("GameType"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Player").Length);
        // The host's own entry is picked out by its comment because the Other game is listed too;
        // host and joiner give it 2 connected players.
        Assert.Equal(2, Hosts(host).Single(h => h.comment == host.Address).connectedPlayers);

        // A third peer builds the direct-connect screen by hand: a main camera with ConnectGUI, a
        // NAT toggle and a Join button, with LastIp preset so the host address is drawn.
        Peer third = null;
        third = new Peer(level => Levels.Load(third, level));
        PlayerPrefs.SetString("LastIp", host.Address);
        var cam = new GameObject("Camera", typeof(Camera), typeof(NetworkView), typeof(ConnectGUI));
        cam.tag = "MainCamera";
        Levels.Text("Loading", 0.5f, 0.1f, false);
        var nat = Levels.Text("NAT", 0.2f, 0.2f, true, typeof(ToggleNAT));
        var button = Levels.Text("Join", 0.5f, 0.3f, true, typeof(ConnectButton));
        third.Frame();
        // NAT starts on, and a click followed by a frame switches it off.
        Assert.Equal("Use NAT: YES", nat.guiText.text);
        Click(third, nat);
        third.Frame();
        Assert.Equal("Use NAT: NO", nat.guiText.text);
        Assert.Contains(host.Address, third.Drawn);
        Click(third, button);
        // The click makes this peer a client at once, but the host's level only arrives after two
        // frames run on both host and third.
        Assert.Equal(NetworkPeerType.Client, Network.peerType);
        Frames(2, host, third);
        Assert.Equal("Warehouse", third.LoadedLevel);
    }

    [Fact]
    public void ServerListShowsOpenGamesAPageAtATime()
    {
        // Seven servers register as Game 0 to Game 6; Game 5 is started with no free connections
        // and never appears, so the six shown fill a first page of four and a second of Game 4 and
        // Game 6.
        for (int i = 0; i < 7; i++)
            new Peer().Run(() =>
            {
                Network.InitializeServer(i == 5 ? 0 : 15, 25000, false);
                MasterServer.RegisterHost(ServerList.MasterGameName, "Game " + i, "");
            });
        Peer peer = null;
        peer = new Peer(level => Levels.Load(peer, level));
        peer.Load("ServerList");
        peer.Frame();
        var rows = new[] { "Game 0 1/16", "Game 1 1/16", "Game 2 1/16", "Game 3 1/16" };
        Assert.Equal(rows, peer.Drawn.Where(d => d != "Connect"));
        var next = GameObject.Find("Next");
        Assert.True(next.guiText.enabled);
        Click(peer, next);
        Assert.Equal(new[] { "Game 4 1/16", "Game 6 1/16" }, peer.Drawn.Where(d => d != "Connect"));
        new Peer().Run(() =>
        {
            Network.InitializeServer(15, 25000, false);
            MasterServer.RegisterHost(ServerList.MasterGameName, "Game 7", "");
        });
        // The ServerList is fetched inside peer.Run; pushing lastRefresh back by 11 makes the next
        // frame list Game 7 without paging.
        Backdate(peer.Run(() => Camera.main.GetComponent<ServerList>()), "lastRefresh", 11);
        peer.Frame();
        Assert.Contains("Game 7 1/16", peer.Drawn);
    }

    [Fact]
    public void PlayersSpawnEquipAndShowEachOtherOnEveryPeer()
    {
        // Player's second argument picks a peer's own player or the other one, so mine and hana
        // are Hana seen on host and joiner, and jo is the joiner's player as the host sees it.
        Match(GameType.TDM, "MP5");
        var mine = Player(host, true);
        var jo = Player(host, false);
        var hana = Player(joiner, false);
        Assert.Equal(Team.Red, mine.GetComponent<ClassManager>().Team);
        Assert.Equal(Team.Blue, jo.GetComponent<ClassManager>().Team);
        Assert.Equal(Team.Red, hana.GetComponent<ClassManager>().Team);
        // The remote copy's name tag takes its team colour and name; the local player keeps Arms
        // and hides Body, and the remote copy is the reverse.
        Assert.Equal(Color.blue, jo.transform.FindChild("NameTag").renderer.material.color);
        Assert.Equal("Jo", jo.transform.FindChild("NameTag").GetComponent<TextMesh>().text);
        Assert.Equal("Hana", hana.GetComponent<ClassManager>().PlayerName);
        Assert.Equal("Private I", jo.GetComponent<ClassManager>().PlayerRank);
        Assert.Equal(Weapon.MP5, jo.GetComponentInChildren<WeaponManager>().SelectedWeapon);
        Assert.Equal(Weapon.MP5, Player(joiner, true).GetComponentInChildren<WeaponManager>().SelectedWeapon);
        // The joiner's own player spawns at z 0 or z 2.
        Assert.Contains(Player(joiner, true).transform.position.z, new[] { 0f, 2f });
        Assert.False(jo.GetComponent<VCFirstPersonControl>().enabled);
        Assert.True(mine.GetComponent<VCFirstPersonControl>().enabled);
        Assert.False(Eye(jo).camera.enabled);
        Assert.Null(jo.transform.FindChild("Arms"));
        Assert.NotNull(mine.transform.FindChild("Arms"));
        Assert.True(jo.transform.FindChild("Body").renderer.enabled);
        Assert.False(mine.transform.FindChild("Body").renderer.enabled);
        // The remote name tag's forward points along the line from the host's eye to the tag.
        Near((Eye(mine).position - jo.transform.FindChild("NameTag").position).normalized, jo.transform.FindChild("NameTag").forward);

        // Walking on the joiner shows on the host's copy as f_walk after one host frame.
        Walk(joiner, 1, 2);
        host.Frame();
        Assert.True(jo.animation.IsPlaying("f_walk"));
        // Pushing lastShot back lets the tap fire despite the rate limit; the host's copy then
        // last played f_hit and its MP5 sound played once.
        Backdate(Player(joiner, true).GetComponentInChildren<WeaponManager>(), "lastShot", 1);
        Tap(joiner, joiner.Run(() => GameObject.Find("ShootButton")));
        host.Frame();
        Assert.Equal("f_hit", jo.animation.Played.Last());
        Assert.Equal(1, Gun(jo, "MP5").GetComponent<AudioSource>().Plays);
        // With lastAnim pushed back by 11, one more host frame adds exactly one played animation.
        Backdate(jo.GetComponent<AnimationHack>(), "lastAnim", 11);
        int hits = jo.animation.Played.Count;
        host.Frame();
        Assert.Equal(hits + 1, jo.animation.Played.Count);

        // A camera carrying CameraHack is created on the host and is enabled after one frame.
        var hack = host.Run(() => new GameObject("Hack", typeof(Camera), typeof(CameraHack)));
        host.Frame();
        Assert.True(hack.camera.enabled);

        // Pausing and changing team on the host turns Hana from Red to Blue, and the joiner's copy
        // follows.
        Tap(host, host.Run(() => GameObject.Find("Pause")));
        Click(host, host.Run(() => GameObject.Find("ChangeTeam")));
        Peer third = null;
        third = new Peer(level => Levels.Load(third, level));
        third.Load("ServerList");
        third.Frame();
        // The third peer joins after the team change and must still receive each player's name,
        // rank, weapon and current team.
        Program.Join(third, host);
        Frames(2, third, host, joiner);
        // Finds the third peer's copy of a player by network view ID, since each peer holds its
        // own GameObjects and only the view IDs correspond.
        GameObject Seen(GameObject player) => third.Run(() => GameObject.FindGameObjectsWithTag("Player")).Single(p => p.networkView.viewID == player.networkView.viewID);
        var seen = Seen(jo);
        var copy = seen.GetComponent<ClassManager>();
        Assert.Equal(("Jo", "Private I", Weapon.MP5, Team.Blue), (copy.PlayerName, copy.PlayerRank, seen.GetComponentInChildren<WeaponManager>().SelectedWeapon, copy.Team));
        Assert.Equal(Team.Blue, mine.GetComponent<ClassManager>().Team);
        Assert.Equal(Team.Blue, hana.GetComponent<ClassManager>().Team);
        Assert.Equal(Team.Blue, Seen(mine).GetComponent<ClassManager>().Team);
    }

    [Fact]
    public void AFreeForAllStaysWithoutTeamsForAJoinerFromATeamGame()
    {
        // The joiner's stored GameType is TDM; after joining an FFA host, both players still end
        // up with Team.None.
        host = Program.Host("Hana", GameType.FFA);
        joiner = new Peer();
        joiner.LevelLoader = level => Levels.Load(joiner, level);
        PlayerPrefs.SetInt("GameType", (int)GameType.TDM);
        joiner.Load("ServerList");
        joiner.Frame();
        // Two joiner frames followed by four shared ones cover the connect, the level load and the
        // spawns before the teams are read.
        joiner.Press("Connect");
        Frames(2, joiner);
        Frames(4, host, joiner);
        Assert.Equal(Team.None, Player(host, true).GetComponent<ClassManager>().Team);
        Assert.Equal(Team.None, Player(joiner, false).GetComponent<ClassManager>().Team);
    }

    [Fact]
    public void SpawnersPickEverySpawnPointAndEveryMobType()
    {
        // The server is started directly, with two spawn points each rotated by LookRotation(-p)
        // to face the origin.
        var peer = new Peer();
        Network.InitializeServer(15, 25000, false);
        var points = new[] { new Vector3(4, 0, 0), new Vector3(0, 0, 6) };
        foreach (var p in points)
        {
            var point = Levels.Make("SpawnPoint", null);
            point.tag = "SpawnPoint";
            point.transform.position = p;
            point.transform.rotation = Quaternion.LookRotation(-p);
        }
        var spawner = Levels.Make("Spawner", null, typeof(Spawner)).GetComponent<Spawner>();
        // ObjectToSpawn is the template; its clones are later found by the name Thing(Clone).
        spawner.ObjectToSpawn = peer.Asset(Levels.Make("Thing", null, typeof(NetworkView))).transform;
        Levels.Make("MobSpawn", null).tag = "MobSpawn";
        var mobs = Levels.Make("MobSpawner", null, typeof(MeshRenderer), typeof(MobSpawner)).GetComponent<MobSpawner>();
        var runner = Levels.Zombie(peer);
        runner.name = "Runner";
        mobs.MobsToSpawn = new[] { Levels.Zombie(peer), runner };
        // Twenty calls to OnNetworkLoadedLevel spawn twenty things; the test expects both points
        // among their distinct positions, ordered by z as (4,0,0) then (0,0,6), each facing the
        // origin.
        mobs.MinMobs = 20;
        mobs.MaxMobs = 21;
        Backdate(mobs, "lastSpawn", 40);
        for (int i = 0; i < 20; i++) spawner.SendMessage("OnNetworkLoadedLevel");
        peer.Frame();
        var things = Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(go => go.name == "Thing(Clone)").ToList();
        Assert.Equal(points, things.Select(t => t.transform.position).Distinct().OrderBy(p => p.z));
        foreach (var t in things) Near(-t.transform.position.normalized, t.transform.forward);
        Assert.Contains("Runner(Clone)", GameObject.FindGameObjectsWithTag("Enemy").Select(z => z.name));
    }

    [Fact]
    public void TeamKillsScoreOnEveryPeerAndTenWins()
    {
        // Hana's RedScore starts at 9, so one kill by her brings it to 10 and ends the round.
        Match(GameType.TDM);
        var jo = Player(host, false);
        var hana = Player(host, true);
        hana.GetComponent<Score>().RedScore = 9;
        host.Run(() => jo.networkView.RPC("TakeDamage", RPCMode.All, jo.networkView.viewID, 100f, hana.networkView.viewID));
        // The joiner's Score copy began at 0, so it reads 1 after the kill while the host reaches
        // 10, announces Red Team wins and resets to 0; the joiner then shows the message and 0 as
        // well.
        joiner.Frame();
        var mine = Player(joiner, true);
        Assert.True(mine.GetComponent<HealthController>().dead);
        Assert.Equal(1, mine.GetComponent<Score>().RedScore);
        Assert.Equal(1, joiner.Run(() => PlayerPrefs.GetInt("Credits")));
        host.Frame();
        Assert.Equal("f_die", jo.animation.Played.Last());
        Assert.Contains("Red Team wins!", Messages(host));
        Assert.Equal(0, hana.GetComponent<Score>().RedScore);
        joiner.Frame();
        Assert.Contains("Red Team wins!", Messages(joiner));
        Assert.Equal(0, mine.GetComponent<Score>().RedScore);

        // Pushing timeOfDeath back by 6 brings Jo back, and the host's copy plays f_die in reverse
        // with speed -1.
        Backdate(mine.GetComponent<HealthController>(), "timeOfDeath", 6);
        Frames(2, joiner, host);
        Assert.False(jo.GetComponent<HealthController>().dead);
        Assert.Equal(-1f, jo.animation["f_die"].speed);

        // Changing team on the joiner moves Jo from Blue to Red, updates the Team label and closes
        // MPMenu.
        Tap(joiner, joiner.Run(() => GameObject.Find("Pause")));
        Click(joiner, joiner.Run(() => GameObject.Find("ChangeTeam")));
        Assert.Equal(Team.Red, mine.GetComponent<ClassManager>().Team);
        Assert.Equal("Red", joiner.Run(() => GameObject.Find("Team").guiText.text));
        Assert.Null(joiner.Run(() => GameObject.Find("MPMenu")));
    }

    [Fact]
    public void ZombiesChaseAttackAndDieToTheHostsAndClientsShots()
    {
        Match(GameType.FFA);
        // Spawn limits of 2 to 3, with lastSpawn pushed back, give exactly two zombies, mirrored
        // on the joiner.
        var spawner = host.Run(() => GameObject.Find("MobSpawner").GetComponent<MobSpawner>());
        spawner.MinMobs = 2;
        spawner.MaxMobs = 3;
        Backdate(spawner, "lastSpawn", 40);
        Frames(2, host, joiner);
        var zombies = host.Run(() => GameObject.FindGameObjectsWithTag("Enemy"));
        var copies = joiner.Run(() => GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(2, zombies.Length);
        Assert.Equal(2, copies.Length);

        // The first zombie is set at z 1 with its attack timer ready; the asserts assume both
        // peers' Enemy lists come back in the same order.
        zombies[0].transform.position = new Vector3(0, 0, 1);
        Backdate(zombies[0].GetComponent<Zombie>(), "lastAttack", 2);
        Frames(1, host, joiner);
        Assert.Contains("z_attack", copies[0].animation.Played);
        Assert.Contains("z_walk", copies[1].animation.Played);
        // Both players start at 100, so a sum of 190 means the attack took 10 health in all.
        Assert.Equal(190f, Player(host, true).GetComponent<HealthController>().Health + Player(joiner, true).GetComponent<HealthController>().Health);

        var dying = copies[1].animation;
        // After startTime is pushed back by 300 and then timeOfDeath by 3, the second zombie has
        // played z_die and is destroyed on both peers.
        Backdate(zombies[1].GetComponent<Zombie>(), "startTime", 300);
        host.Frame();
        Backdate(zombies[1].GetComponent<Zombie>(), "timeOfDeath", 3);
        Frames(2, host, joiner);
        Assert.Equal("z_die", dying.Played.Last());
        Assert.True(zombies[1] == null && copies[1] == null);

        // Each peer in turn aims its own player level at the one remaining zombie and shoots: the
        // host's shot leaves 50 health and the joiner's takes it to 0, so the kill is the
        // joiner's.
        foreach (var peer in new[] { host, joiner })
        {
            var shooter = Player(peer, true);
            var target = peer.Run(() => GameObject.FindGameObjectsWithTag("Enemy").Single()).transform.position;
            shooter.transform.LookAt(new Vector3(target.x, shooter.transform.position.y, target.z));
            Backdate(shooter.GetComponentInChildren<WeaponManager>(), "lastShot", 1);
            Tap(peer, peer.Run(() => GameObject.Find("ShootButton")));
            host.Frame();
            Assert.Equal(peer == host ? 50f : 0f, zombies[0].GetComponent<Zombie>().Health);
        }
        var mine = Player(joiner, true);
        Assert.True(zombies[0].GetComponent<Zombie>().Dead);
        Frames(2, joiner);
        Assert.Contains("z_hit", copies[0].animation.Played);
        // The joiner's kill gives 50 credits, one kill and 100 experience, announced as +100 Exp.
        Assert.Equal(50, joiner.Run(() => PlayerPrefs.GetInt("Credits")));
        Assert.Equal(1, mine.GetComponent<Score>().Kills);
        Assert.Equal(100, joiner.Run(() => PlayerPrefs.GetInt("Experience")));
        Assert.Contains("+100 Exp", Messages(joiner));
    }

    [Fact]
    public void CopiesFollowTheirOwnerAndZombiesChaseWhereThePlayerIs()
    {
        Match(GameType.FFA);
        var hana = Player(host, true);
        // The host's own player takes 100 damage with an empty NetworkViewID as killer, leaving
        // the joiner's player, moved by Walk(joiner, 1, 150), as what the zombies face.
        host.Run(() => hana.networkView.RPC("TakeDamage", RPCMode.All, hana.networkView.viewID, 100f, new NetworkViewID()));
        Backdate(host.Run(() => GameObject.Find("MobSpawner").GetComponent<MobSpawner>()), "lastSpawn", 40);
        Walk(joiner, 1, 150);
        Frames(2, host, joiner);
        var copy = Player(host, false).transform;
        Near(Player(joiner, true).transform.position, copy.position);
        var zombies = host.Run(() => GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.NotEmpty(zombies);
        // Each zombie must face the copy horizontally, with y dropped from the direction, and its
        // joiner copy must sit at the same position.
        foreach (var zombie in zombies)
        {
            var toCopy = copy.position - zombie.transform.position;
            Near(new Vector3(toCopy.x, 0, toCopy.z).normalized, zombie.transform.forward);
            Near(zombie.transform.position, joiner.Run(() => GameObject.FindGameObjectsWithTag("Enemy")).Single(z => z.networkView.viewID == zombie.networkView.viewID).transform.position);
        }
    }

    [Fact]
    public void RanksFollowExperience()
    {
        // Each step is the least experience for its rank, and one less gives the previous rank:
        // 1001 is Private II and 1000 is Private I.
        var steps = new[] { 0, 1001, 2001, 3001, 5001, 8001, 12001, 18001, 26001, 32001, 42001, 56001 };
        var ranks = new[] { "Private I", "Private II", "Private First Class I", "Private First Class II", "Corporal I", "Corporal II",
            "Sergeant I", "Sergeant II", "Master Sergeant I", "Master Sergeant II", "Sergeant Major I", "Sergeant Major II" };
        for (int i = 0; i < steps.Length; i++)
        {
            Assert.Equal(ranks[i], Rank.GetRankForExp(steps[i]));
            if (i > 0) Assert.Equal(ranks[i - 1], Rank.GetRankForExp(steps[i] - 1));
        }
        var peer = new Peer();
        // 1500 lies between 1001 and 2001, so the label reads Private II.
        PlayerPrefs.SetInt("Experience", 1500);
        var label = Levels.Text("Rank", 0.1f, 0.9f, true, typeof(RankLabel));
        peer.Frame();
        Assert.Equal("Rank: Private II", label.guiText.text);
    }

    [Fact]
    public void BlocksGoOnTheGridOrAgainstAFaceAtTheirRate()
    {
        Match(GameType.FFA);
        Player(joiner, true).transform.position = new Vector3(9, 0, 0);
        var mine = Player(host, true);
        var placer = mine.GetComponent<BlockPlacer>();
        float z = mine.transform.position.z;
        // With the eye pitched 60 and turned 5 degrees, the block lands at (-0.5, -0.5, z + 0.5).
        Eye(mine).localRotation = Quaternion.Euler(60, 5, 0);
        // Two E presses on consecutive frames after one backdate place a single block, which
        // reaches the joiner and plays the build sound once.
        Set(placer, "blocksLeft", 3);
        Backdate(placer, "lastBlock", 1);
        host.Key(KeyCode.E);
        Frames(1, host, joiner);
        host.Key(KeyCode.E);
        Frames(1, host, joiner);
        var block = host.Run(() => GameObject.Find("Block"));
        Near(new Vector3(-0.5f, -0.5f, z + 0.5f), block.transform.position);
        Assert.Single(joiner.Run(() => GameObject.FindGameObjectsWithTag("Destructible")));
        Assert.Equal(1, host.Run(() => GameObject.Find("BuildSound")).GetComponent<AudioSource>().Plays);
        Assert.False(host.Run(() => placer.IfPosEmpty(block.transform.position)));
        // Pressing again at the same aim is refused because the spot is taken, so the host still
        // has one block.
        Backdate(placer, "lastBlock", 1);
        host.Key(KeyCode.E);
        host.Frame();
        Assert.Single(host.Run(() => GameObject.FindGameObjectsWithTag("Destructible")));

        // Looking straight at a Destructible wall at z + 3, the next block goes against its face
        // at z + 2.
        Eye(mine).localRotation = Quaternion.identity;
        var wall = host.Run(() => Box("Wall", new Vector3(0, 0.8f, z + 3), false));
        wall.tag = "Destructible";
        Backdate(placer, "lastBlock", 1);
        host.Key(KeyCode.E);
        host.Frame();
        Assert.False(host.Run(() => placer.IfPosEmpty(new Vector3(0, 0.8f, z + 2))));
        Backdate(placer, "lastBlock", 1);
        host.Key(KeyCode.E);
        host.Frame();
        Assert.True(host.Run(() => placer.IfPosEmpty(new Vector3(0, 0.8f, z + 1))));
        // With lastBlock pushed back by only 1, z + 1 stays empty; pushed back by 61, the press
        // fills it, giving the joiner three Destructible objects, one per placed block.
        Backdate(placer, "lastBlock", 61);
        host.Key(KeyCode.E);
        Frames(1, host, joiner);
        Assert.False(host.Run(() => placer.IfPosEmpty(new Vector3(0, 0.8f, z + 1))));
        Assert.Equal(3, joiner.Run(() => GameObject.FindGameObjectsWithTag("Destructible")).Length);
    }

    [Fact]
    public void AJoinerLeavesAndTheHostQuits()
    {
        Match(GameType.FFA);
        // The joiner's Disconnect loads Connect and leaves its scene with no GameObjects; after a
        // frame the host keeps only its own player.
        Tap(joiner, joiner.Run(() => GameObject.Find("Pause")));
        Click(joiner, joiner.Run(() => GameObject.Find("Disconnect")));
        Assert.Equal("Connect", joiner.LoadedLevel);
        Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
        Assert.Empty(Object.FindObjectsOfType(typeof(GameObject)));
        host.Frame();
        Assert.Single(host.Run(() => GameObject.FindGameObjectsWithTag("Player")));
        // Quitting removes the host's listing and ends its networking.
        host.Quit();
        Assert.Empty(Hosts(host));
        Assert.Equal(NetworkPeerType.Disconnected, host.Run(() => Network.peerType));
    }

    [Fact]
    public void TheHostLeavesAndTellsTheOthers()
    {
        Match(GameType.FFA);
        // An IAPBuyer kept with DontDestroyOnLoad is the only object left once the host
        // disconnects and loads Connect; the joiner then shows Host disconnected and is no longer
        // a client.
        var billing = host.Run(() => new GameObject("IAPBuyer"));
        Object.DontDestroyOnLoad(billing);
        Tap(host, host.Run(() => GameObject.Find("Pause")));
        Click(host, host.Run(() => GameObject.Find("Disconnect")));
        Assert.Empty(Hosts(host));
        Assert.Equal("Connect", host.LoadedLevel);
        Assert.Equal(new[] { billing }, host.Run(() => Object.FindObjectsOfType(typeof(GameObject))));
        joiner.Frame();
        Assert.Contains("Host disconnected", Messages(joiner));
        Assert.NotEqual(NetworkPeerType.Client, joiner.Run(() => Network.peerType));
    }
}

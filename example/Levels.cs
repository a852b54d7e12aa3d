using System;
using UnityEngine;

// The host's part: the objects that the game's levels and prefabs hold, built by hand in place
// of the engine's scenes. Art is left out; GUI elements sit at points of the screen.
public static class Levels
{
    // The least time in milliseconds between waves of zombies (at most twice that).
    public static int MobInterval = 10000;

    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent == null) return go;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    public static GameObject Text(string name, float x, float y, bool enabled = true, params Type[] scripts)
    {
        var go = Element(typeof(GUIText), name, x, y, enabled, scripts);
        go.GetComponent<GUIText>().text = name;
        return go;
    }

    public static GameObject Texture(string name, float x, float y, bool enabled = true, params Type[] scripts)
    {
        return Element(typeof(GUITexture), name, x, y, enabled, scripts);
    }

    // A GUI element at a point of the viewport, with its scripts.
    static GameObject Element(Type kind, string name, float x, float y, bool enabled, Type[] scripts)
    {
        var go = Make(name, null, kind);
        go.transform.position = new Vector3(x, y, 0);
        ((GUIElement)go.GetComponent(kind)).enabled = enabled;
        foreach (var t in scripts) go.AddComponent(t);
        return go;
    }

    // The networked player: body, first-person camera with its weapons, and the name tag.
    public static GameObject Player(Peer peer)
    {
        var player = Make("Player", null, typeof(NetworkView), typeof(CharacterController), typeof(Animation), typeof(HealthController),
            typeof(Score), typeof(ClassManager), typeof(NetworkAnimations), typeof(FPSInputController), typeof(VCFirstPersonControl),
            typeof(TouchLook), typeof(BlockPlacer), typeof(DisableControls), typeof(AnimationHack));
        player.tag = "Player";
        player.GetComponent<TouchLook>().axes = TouchLook.RotationAxes.MouseX;
        Make("Arms", player.transform, typeof(NetworkView), typeof(DisableIfNotLocal));
        var cam = Make("Camera", player.transform, typeof(Camera), typeof(AudioListener), typeof(TouchLook));
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        cam.GetComponent<TouchLook>().axes = TouchLook.RotationAxes.MouseY;
        var gunCam = Make("Gun Camera", cam.transform, typeof(Camera));
        var weapons = Make("Weapons", cam.transform, typeof(WeaponManager));
        foreach (Weapon w in Enum.GetValues(typeof(Weapon)))
        {
            var gun = Make(w == Weapon.Sniper ? "SniperRifle" : w.ToString(), weapons.transform, typeof(Gun), typeof(AudioSource),
                w == Weapon.Sniper ? typeof(SniperSights) : typeof(IronSights));
            gun.GetComponent<Gun>().type = w;
            if (w == Weapon.Sniper) gun.AddComponent<MeshRenderer>();
        }
        var hit = Make("BulletHit", null);
        weapons.GetComponent<WeaponManager>().BulletHitEffect = peer.Asset(hit).transform;
        weapons.GetComponent<WeaponManager>().MyPlayer = player;
        var nameTag = Make("NameTag", player.transform, typeof(TextMesh), typeof(MeshRenderer), typeof(NameTag), typeof(FaceLocalPlayer));
        nameTag.GetComponent<NameTag>().MyPlayer = player;
        var body = Make("Body", player.transform, typeof(MeshRenderer), typeof(DontRender));
        body.GetComponent<DontRender>().MyPlayer = player;
        foreach (var c in new[] { cam.GetComponent<Camera>(), gunCam.GetComponent<Camera>() }) c.enabled = false;
        cam.GetComponent<AudioListener>().enabled = false;
        var controls = player.GetComponent<DisableControls>();
        controls.camera = cam.GetComponent<Camera>();
        controls.gunCamera = gunCam.GetComponent<Camera>();
        controls.weapons = weapons;
        player.GetComponent<ClassManager>().WeaponsObject = weapons;
        player.GetComponent<NetworkAnimations>().NameTag = nameTag.GetComponent<TextMesh>();
        var block = Make("Block", null, typeof(BoxCollider), typeof(MeshRenderer), typeof(NetworkView), typeof(MPDestructibleBlock));
        block.tag = "Destructible";
        player.GetComponent<BlockPlacer>().Block = peer.Asset(block);
        return peer.Asset(player);
    }

    public static GameObject Zombie(Peer peer)
    {
        var zombie = Make("Zombie", null, typeof(NetworkView), typeof(BoxCollider), typeof(CharacterController), typeof(Animation), typeof(AudioSource),
            typeof(Zombie), typeof(ZombieAnimations));
        zombie.tag = "Enemy";
        zombie.GetComponent<CharacterController>().enabled = false;
        zombie.GetComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        return peer.Asset(zombie);
    }

    // What the HUD of a map holds, and the message prefab that scripts load by name.
    public static void Hud(Peer peer)
    {
        peer.Resources["HUDMessage"] = peer.Asset(Text("HUDMessage", 0.5f, 0.6f));
        Text("Reload", 0.5f, 0.3f, true, typeof(Reload));
        Text("Ammo", 0.85f, 0.1f, true, typeof(AmmoDisplay));
        Text("Credits", 0.85f, 0.95f, true, typeof(CreditsDisplay));
        Text("Rank", 0.05f, 0.95f, true, typeof(RankLabel));
        Text("Team", 0.5f, 0.95f);
        Text("YouAreHurt", 0.5f, 0.7f, false);
        Text("BuyWeapon", 0.5f, 0.4f, false, typeof(BuyWeaponTap));
        Texture("ShootButton", 0.9f, 0.3f, true, typeof(ShootButton));
        Texture("AimButton", 0.9f, 0.5f, true, typeof(AimButton));
        Texture("SprintButton", 0.1f, 0.5f, true, typeof(SprintButton));
        Texture("Crosshair", 0.5f, 0.5f);
        Texture("SniperScope", 0.5f, 0.5f, false);
        Texture("Blood", 0.5f, 0.5f, false);
        Texture("DamageIndicator", 0.5f, 0.5f, true, typeof(DamageIndicator));
        Texture("Pause", 0.95f, 0.95f, true, typeof(PauseMenu));
        foreach (var menu in new[] { "PauseMenu", "MPMenu" })
        {
            var m = Make(menu, null);
            Texture("Resume", 0.5f, 0.6f, true, typeof(ResumeGame)).transform.parent = m.transform;
        }
        Texture("ChangeTeam", 0.5f, 0.45f, true, typeof(ChangeTeam)).transform.parent = GameObject.Find("MPMenu").transform;
        Texture("Disconnect", 0.5f, 0.3f, true, typeof(DisconnectPlayer)).transform.parent = GameObject.Find("MPMenu").transform;
        foreach (var sound in new[] { "Audio_DryFire", "Audio_Reload", "BuildSound" }) Make(sound, null, typeof(AudioSource));
    }

    // A multiplayer map: the host starts its server here and every peer spawns its player.
    public static void Map(Peer peer)
    {
        Make("Network", null, typeof(NetworkManager), typeof(NetworkView));
        Make("Connection", null, typeof(ConnectionGUI), typeof(RegisterOnMasterServer));
        Make("Spawner", null, typeof(Spawner)).GetComponent<Spawner>().ObjectToSpawn = Player(peer).transform;
        var ground = Make("Ground", null, typeof(BoxCollider));
        ground.transform.localScale = new Vector3(100, 1, 100);
        ground.transform.position = new Vector3(0, -1.5f, 0);
        for (int i = 0; i < 2; i++) Make("SpawnPoint", null).tag = "SpawnPoint";
        GameObject.Find("SpawnPoint").transform.position = new Vector3(0, 0, 2);
        var mobs = Make("MobSpawner", null, typeof(MeshRenderer), typeof(MobSpawner)).GetComponent<MobSpawner>();
        mobs.MobsToSpawn = new[] { Zombie(peer) };
        mobs.MinInterval = MobInterval;
        mobs.MaxInterval = 2 * MobInterval;
        Make("MobSpawn", null).tag = "MobSpawn";
        Text("GameType", 0.5f, 0.9f, true, typeof(GameTypeDisplay));
        Text("IP", 0.5f, 0.85f, true, typeof(IPLabel));
        Hud(peer);
    }

    // The menus a peer passes through on its way into a match.
    public static void Load(Peer peer, string level)
    {
        switch (level)
        {
            case "MultiplayerMenu":
                Texture("Host", 0.3f, 0.5f, true, typeof(HostButton));
                Texture("Find", 0.7f, 0.5f, true, typeof(Find));
                break;
            case "SelectGameType":
                Text("Loading", 0.5f, 0.1f, false);
                foreach (GameType type in Enum.GetValues(typeof(GameType)))
                    Texture(type.ToString(), type == GameType.FFA ? 0.3f : 0.7f, 0.5f, true, typeof(SelectGameType)).GetComponent<SelectGameType>().GameType = type;
                break;
            case "SelectMap":
                Text("Loading", 0.5f, 0.1f, false);
                Texture("Map", 0.5f, 0.5f, true, typeof(SelectMap)).GetComponent<SelectMap>().MapName = "Warehouse";
                break;
            case "ServerList":
                var cam = Make("Camera", null, typeof(Camera), typeof(NetworkView), typeof(ServerList));
                cam.tag = "MainCamera";
                Text("Next", 0.9f, 0.1f, false, typeof(ServerListNext));
                Text("Connecting", 0.5f, 0.1f, false);
                break;
            case "Warehouse":
                Map(peer);
                break;
        }
    }
}

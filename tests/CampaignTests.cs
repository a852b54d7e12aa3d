/*
 * Checks the campaign scripts in scenes built by hand: goal triggers, the mansion hostage escort,
 * goals that turn toward the player, aim assist, enemy wake-up and target choice, and target
 * ordering. Each test starts a new Peer and places objects with Levels.Make and Box. It then
 * drives input through Walk, Tap, Click and Frames, and checks PlayerPrefs, the loaded level and
 * the state of components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CampaignTests : Play
{
    /// <summary>
    /// The goal messages are read from this asset's clone, HUDMessage(Clone). The player moves by a
    /// CharacterController, which the contact pass counts as moving, so its overlaps with trigger
    /// boxes send trigger messages.
    /// </summary>
    static GameObject Walker(Peer peer)
    {
        peer.Resources["HUDMessage"] = peer.Asset(Levels.Text("HUDMessage", 0.5f, 0.5f));
        var player = Levels.Make("Player", null, typeof(CharacterController), typeof(VCFirstPersonControl));
        player.tag = "Player";
        return player;
    }

    [Theory]
    [InlineData(typeof(MiddleEast_EndGoal), null, null, "Snow")]
    [InlineData(typeof(Snow_Goal2), typeof(Snow_Goal1), "Communications array down\nInfiltrate the facility", "Facility")]
    [InlineData(typeof(Facility_EndGoal), typeof(Facility_Goal1), "Enemy plans downloaded\nEscape the facility", "Airfield")]
    [InlineData(typeof(Airfield_EndGoal), typeof(Airfield_Goal1), "You've stolen the keys to the helicopter.\nGet to the chopper!", "City")]
    [InlineData(typeof(City_EndGoal), null, null, "Mansion")]
    public void ReachingTheGoalsStoresAndLoadsTheNextLevel(Type end, Type first, string message, string next)
    {
        var peer = new Peer();
        Walker(peer);
        Box("Goal2", new Vector3(0, 0, 3), true, end);
        if (first != null) Box("Goal1", new Vector3(0, 0, 8), true, first);
        // Forty frames forward carry the walker through Goal2 at z=3 and on into Goal1 at z=8.
        // When a first goal exists, Goal2 is crossed before Goal1 and must not end the level yet.
        Walk(peer, 1, 40);
        if (first != null)
        {
            Assert.Equal("", peer.LoadedLevel);
            Assert.Equal(message, GameObject.Find("HUDMessage(Clone)").guiText.text);
            Assert.Null(GameObject.Find("Goal1"));
            // Walking back for 30 frames re-enters Goal2, now after Goal1, which ends the level.
            Walk(peer, -1, 30);
        }
        // Every case stores the next level but loads the Loading scene rather than that level.
        Assert.Equal(next, PlayerPrefs.GetString("CurrentLevel"));
        Assert.Equal("Loading", peer.LoadedLevel);
    }

    [Fact]
    public void MansionStartsTheHostageAndCity2WaitsForIt()
    {
        var peer = new Peer();
        var player = Walker(peer);
        Box("Goal2", new Vector3(0, 0, 3), true, typeof(Mansion_EndGoal));
        Box("Goal1", new Vector3(0, 0, 8), true, typeof(Mansion_Goal1));
        var exit = Box("Exit", new Vector3(20, 0, 0), true, typeof(City2_EndGoal));
        // The hostage starts 10 units behind the player with FollowPlayer off; reaching the
        // mansion goals switches it on.
        var hostage = Levels.Make("Hostage", null, typeof(CharacterController), typeof(Animation), typeof(FollowPlayer));
        hostage.transform.position = new Vector3(0, 0, -10);
        var follow = hostage.GetComponent<FollowPlayer>();
        follow.Target = player.transform;
        follow.enabled = false;
        Walk(peer, 1, 40);
        Assert.True(follow.enabled);
        Assert.True(GameObject.Find("Goal2").GetComponent<MeshRenderer>().enabled);
        Assert.Equal("Escort the hostage to the rear exit.", GameObject.Find("HUDMessage(Clone)").guiText.text);
        // After 150 frames the hostage has caught up and stopped: between 3.8 and 4 units from the
        // player, with no animation playing.
        Frames(150, peer);
        Assert.InRange(Vector3.Distance(hostage.transform.position, player.transform.position), 3.8f, 4f);
        Assert.False(hostage.animation.isPlaying);
        Assert.Equal("", peer.LoadedLevel);

        // The exit counts only for the hostage: moving the box onto the player loads nothing, and
        // moving it onto the hostage loads TBC. Each move makes a new overlapping pair, so the
        // contact pass sends a fresh OnTriggerEnter.
        exit.transform.position = player.transform.position;
        peer.Frame();
        Assert.Equal("", peer.LoadedLevel);
        exit.transform.position = hostage.transform.position;
        peer.Frame();
        Assert.Equal("TBC", peer.LoadedLevel);
    }

    [Fact]
    public void GoalsTurnWithThePlayerAndStayFlat()
    {
        var peer = new Peer();
        var player = Walker(peer);
        // The player faces +x (yaw 90). After one frame the goal and the sign share that yaw, with
        // a negative y scale and a z scale near zero.
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        var goal = Box("Goal", new Vector3(0, 0, 3), true, typeof(Goal));
        var sign = Box("Sign", new Vector3(0, 0, 5), false, typeof(FacePlayer));
        peer.Frame();
        foreach (var go in new[] { goal, sign })
        {
            Assert.Equal(90f, go.transform.rotation.eulerAngles.y, 2);
            Assert.True(go.transform.localScale.y < 0 && go.transform.localScale.z < 0.001f);
        }
        Assert.True(sign.renderer.enabled);
    }

    static GameObject Enemy(Vector3 position, float health)
    {
        // The AI starts disabled, and the wake-up test expects it to stay off until the player
        // comes near. A head with a renderer sits 1.7 units up.
        var enemy = Levels.Make("Enemy", null, typeof(Enemy), typeof(AIController));
        enemy.tag = "Enemy";
        enemy.transform.position = position;
        enemy.GetComponent<AIController>().health = health;
        enemy.GetComponent<AIController>().enabled = false;
        Levels.Make("head", enemy.transform, typeof(MeshRenderer)).transform.localPosition = new Vector3(0, 1.7f, 0);
        return enemy;
    }

    [Fact]
    public void AutoAimTurnsToTheNearestLiveEnemyInView()
    {
        var peer = new Peer();
        var toggle = Levels.Text("AutoAim", 0.5f, 0.5f, true, typeof(AutoAim));
        peer.Frame();
        Assert.Equal("Aim Assist: OFF", toggle.guiText.text);
        Click(peer, toggle);
        peer.Frame();
        Assert.Equal("Aim Assist: ON", toggle.guiText.text);

        // Only the enemy at (4,0,10) should be chosen: the one at z=-3 is out of view, and the one
        // at (1,0,4) is nearer but has no health.
        var seen = Enemy(new Vector3(4, 0, 10), 100);
        seen.AddComponent<NetworkView>();
        seen.AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
        Enemy(new Vector3(0, 0, -3), 100);
        Enemy(new Vector3(1, 0, 4), 0);
        var player = Soldier(peer);
        var cam = Camera.main;
        Tap(peer, GameObject.Find("AimButton"));
        // Aiming turns the soldier toward the seen enemy and the camera toward (4,0.2,10). It also
        // narrows the field of view to 30 and hides the crosshair.
        Near(new Vector3(4, 0, 10).normalized, player.transform.forward);
        Near(new Vector3(4, 0.2f, 10).normalized, cam.transform.forward);
        Assert.Equal(30f, cam.fieldOfView);
        Assert.False(GameObject.Find("Crosshair").guiTexture.enabled);
        Assert.True(seen.GetComponent<Enemy>().CanSeeMe());
        // The weapon's lastShot is moved back a second before the shot. The hit then takes the
        // enemy from 100 to 50 health.
        Backdate(player.GetComponentInChildren<WeaponManager>(), "lastShot", 1);
        Tap(peer, GameObject.Find("ShootButton"));
        Assert.Equal(50f, seen.GetComponent<AIController>().health);
    }

    [Fact]
    public void EnemiesWakeNearThePlayerAndTargetTheNearestVisibleOne()
    {
        var peer = new Peer();
        var player = Levels.Make("Player", null, typeof(BoxCollider));
        player.tag = "Player";
        var cam = Levels.Make("Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        var enemy = Enemy(new Vector3(0, 0, 150), 100);
        enemy.AddComponent<AISetTarget>();
        var spawn = Levels.Make("SpawnPoint", enemy.transform, typeof(BoxCollider), typeof(SpawnPointBehaviour));
        spawn.GetComponent<SpawnPointBehaviour>().lookAtTargetPoint = true;
        var hidden = Levels.Make("Hidden", null, typeof(BoxCollider));
        hidden.tag = "Player";
        // Hidden is nearer the enemy at z=150 than the player at the origin is. The wall at
        // (5,0,147.5) sits exactly halfway between Hidden and the enemy.
        hidden.transform.position = new Vector3(10, 0, 145);
        Box("Wall", new Vector3(5, 0, 147.5f), false);
        foreach (var target in new[] { player, hidden })
            Levels.Make("TargetPoint", target.transform, typeof(BoxCollider), typeof(TargetPointBehaviour)).transform.localPosition = new Vector3(0, 1, 0);
        var waypoint = Box("Waypoint", new Vector3(5, 0, 5), false, typeof(WaypointBehaviour));
        peer.Frame();
        peer.Frame();
        var ai = enemy.GetComponent<AIController>();
        // After two frames the AI is still asleep at 150 units. AISetTarget has already picked the
        // visible player over the nearer hidden one, and the spawn point faces it along -z.
        Assert.False(ai.enabled);
        Assert.Same(player.transform, ai.target);
        Assert.Same(player.transform.FindChild("TargetPoint"), ai.otherTargetPoint);
        Assert.Same(ai.otherTargetPoint, spawn.GetComponent<SpawnPointBehaviour>().otherTargetPoint);
        Assert.True(spawn.transform.forward.z < -0.99f);
        Assert.Null(spawn.GetComponent<Collider>());
        Assert.Null(player.transform.FindChild("TargetPoint").GetComponent<Collider>());
        Assert.False(waypoint.renderer.enabled);
        Assert.Null(waypoint.GetComponent<Collider>());

        player.transform.position = new Vector3(0, 0, 60);
        peer.Frame();
        Assert.True(ai.enabled);

        var sound = new AISoundObject { soundfile = new AudioClip() };
        sound.Init(enemy);
        sound.Play();
        Assert.True(enemy.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TargetsSortVisibleFirstThenNearer()
    {
        var visibleFar = new PossibleTargets { isVisible = true, sqrDistance = 50 };
        var hiddenNear = new PossibleTargets { isVisible = false, sqrDistance = 1 };
        var visibleNear = new PossibleTargets { isVisible = true, sqrDistance = 10 };
        var list = new List<PossibleTargets> { visibleFar, hiddenNear, visibleNear };
        list.Sort(new FindNearestTargetComparer());
        Assert.Equal(new[] { visibleNear, visibleFar, hiddenNear }, list);
    }
}

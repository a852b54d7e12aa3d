/*
 * Tests weapon, health, shop, store and sprint scripts on a single peer, mostly on a Soldier from
 * the Play base, driving input through Tap, Click, Key, Button and Walk and stepping frames by
 * hand. Timers such as lastShot, lastReload, lastRegen and lastSprint are pushed back with
 * Backdate so that one tap or frame gets past their limits. Two theories check WeaponManager's
 * per-weapon tables and Gun.Reload's arithmetic directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WeaponTests : Play
{
    [Fact]
    public void ShootingSpendsARoundAtTheRateAndHitsWhatTheCameraFaces()
    {
        var peer = new Peer();
        // The block at z 5 starts disabled so the first shot reaches the wall at z 10.
        Box("Wall", new Vector3(0, 0.8f, 10), false);
        var block = Box("Block", new Vector3(0, 0.8f, 5), false, typeof(DestructibleBlock));
        block.tag = "Destructible";
        block.SetActive(false);
        var player = Soldier(peer);
        var weapons = player.GetComponentInChildren<WeaponManager>();
        // The soldier starts with only the Shotgun active, showing 8 in the clip and 32 in total.
        Assert.Equal(new[] { "Shotgun" }, ActiveChildren(weapons.transform));
        peer.Frame();
        Assert.Equal("8/32", GameObject.Find("Ammo").guiText.text);

        var shotgun = Gun(player, "Shotgun");
        var button = GameObject.Find("ShootButton");
        // Two taps after one backdate fire once: ammo goes from 8 to 7, one sound plays, the gun
        // recoils to a negative local z, and the hit lands at z 9.5, half a unit before the wall's
        // centre.
        Backdate(weapons, "lastShot", 1);
        Tap(peer, button);
        Tap(peer, button);
        Assert.Equal(7, weapons.Ammo);
        Assert.Equal(1, shotgun.GetComponent<AudioSource>().Plays);
        Assert.True(shotgun.transform.localPosition.z < 0);
        Assert.Equal(9.5f, GameObject.Find("BulletHit(Clone)").transform.position.z, 3);

        // Once enabled, the block drops to 25 health with red at 0.95 after one shot, and a second
        // shot destroys it.
        block.SetActive(true);
        Backdate(weapons, "lastShot", 1);
        Tap(peer, button);
        Assert.Equal(25f, block.GetComponent<DestructibleBlock>().Health);
        Assert.Equal(0.95f, block.renderer.material.color.r, 3);
        Backdate(weapons, "lastShot", 1);
        Tap(peer, button);
        Assert.True(block == null);

        // With the clip emptied, the Reload label shows and a shot dry fires; reloading moves 8 of
        // the 32 total, shown as 8/24.
        shotgun.GetComponent<Gun>().Ammo = 0;
        peer.Frame();
        var reload = GameObject.Find("Reload");
        Assert.True(reload.guiText.enabled);
        Backdate(weapons, "lastShot", 1);
        Tap(peer, button);
        Assert.Equal(1, GameObject.Find("Audio_DryFire").GetComponent<AudioSource>().Plays);
        Backdate(reload.GetComponent<Reload>(), "lastReload", 2);
        Tap(peer, reload);
        Assert.Equal("8/24", GameObject.Find("Ammo").guiText.text);
        Assert.Equal(1, GameObject.Find("Audio_Reload").GetComponent<AudioSource>().Plays);

        // The R key path through Reload_Ammo refills the clip to 8 as well.
        shotgun.GetComponent<Gun>().Ammo = 0;
        var key = Levels.Text("R", 0.1f, 0.1f, true, typeof(Reload_Ammo));
        peer.Frame();
        Backdate(key.GetComponent<Reload_Ammo>(), "lastReload", 2);
        peer.Key(KeyCode.R);
        peer.Frame();
        Assert.Equal(8, weapons.Ammo);
    }

    [Fact]
    public void AimingHalvesTheViewAndTheSniperShowsItsScope()
    {
        var peer = new Peer();
        var player = Soldier(peer);
        var aim = GameObject.Find("AimButton");
        var cam = Camera.main;
        var copy = Levels.Make("Copy", null, typeof(Camera), typeof(MaintainFOV));
        copy.GetComponent<MaintainFOV>().CameraToUse = cam;
        // Aiming switches the main camera between 60 and 30, and MaintainFOV copies the value
        // after a frame.
        Tap(peer, aim);
        Assert.Equal(30f, cam.fieldOfView);
        peer.Frame();
        Assert.Equal(30f, copy.camera.fieldOfView);
        Tap(peer, aim);
        Assert.Equal(60f, cam.fieldOfView);

        // With the sniper, aiming shows the scope, hides the rifle and sets the Gun Camera to 30;
        // aiming again undoes it.
        player.GetComponentInChildren<WeaponManager>().SelectWeapon(Weapon.Sniper);
        peer.Frame();
        Tap(peer, aim);
        Assert.True(GameObject.Find("SniperScope").guiTexture.enabled);
        Assert.False(Gun(player, "SniperRifle").renderer.enabled);
        Assert.Equal(30f, GameObject.Find("Gun Camera").camera.fieldOfView);
        Tap(peer, aim);
        Assert.False(GameObject.Find("SniperScope").guiTexture.enabled);
        Assert.Equal(60f, cam.fieldOfView);
    }

    [Fact]
    public void SmallWeaponScriptsSwitchAndAnimate()
    {
        var peer = new Peer();
        // Holding Fire1 plays fullshot on the arms, and releasing returns them to idle.
        var fire = Levels.Make("Arms", null, typeof(Animation), typeof(AutomaticFireTest));
        var mp = Levels.Make("MPWeapons", null, typeof(MPWeaponManager));
        foreach (var name in new[] { "MP5", "SniperRifle", "AK47" }) Levels.Make(name, mp.transform);
        peer.Button("Fire1", true);
        peer.Frame();
        Assert.True(fire.animation.IsPlaying("fullshot"));
        peer.Button("Fire1", false);
        peer.Frame();
        Assert.True(fire.animation.IsPlaying("idle") && !fire.animation.IsPlaying("fullshot"));
        // SelectWeapon leaves only the chosen child active.
        mp.GetComponent<MPWeaponManager>().SelectWeapon(Weapon.AK47);
        Assert.Equal(new[] { "AK47" }, ActiveChildren(mp.transform));
    }

    /// <summary>
    /// Columns are speed, range, damage, clip size, cost and display name, as WeaponManager returns
    /// them for each weapon.
    /// </summary>
    [Theory]
    [InlineData(Weapon.MP5, 100f, 100f, 25f, 30, 250, "MP50")]
    [InlineData(Weapon.AK47, 175f, 250f, 35f, 30, 750, "AK47")]
    [InlineData(Weapon.Sniper, 1000f, 500f, 450f, 10, 1000, "Sniper Rifle")]
    [InlineData(Weapon.Shotgun, 750f, 100f, 50f, 8, 100, "Shotgun")]
    [InlineData(Weapon.Blaster, 750f, 250f, 250f, 6, 1000, "Blaster")]
    public void WeaponTables(Weapon weapon, float speed, float range, float damage, int clip, int cost, string name)
    {
        Assert.Equal(speed, WeaponManager.GetWeaponSpeed(weapon));
        Assert.Equal(range, WeaponManager.GetWeaponRange(weapon));
        Assert.Equal(damage, WeaponManager.GetWeaponDamage(weapon));
        Assert.Equal(clip, WeaponManager.GetWeaponClipSize(weapon));
        Assert.Equal(cost, WeaponManager.GetWeaponCost(weapon));
        Assert.Equal(name, WeaponManager.GetWeaponName(weapon));
    }

    /// <summary>
    /// Reload fills the 8-round shotgun clip from the total: 2 with 20 takes 6 and leaves 14, 2
    /// with 5 takes all 5 for 7, and a full clip or an empty total changes nothing.
    /// </summary>
    [Theory]
    [InlineData(3, 0, 3, 0)]
    [InlineData(8, 20, 8, 20)]
    [InlineData(2, 20, 8, 14)]
    [InlineData(2, 5, 7, 0)]
    public void GunReloadFillsTheClipFromTheTotal(int ammo, int total, int ammoAfter, int totalAfter)
    {
        new Peer();
        var gun = Levels.Make("Shotgun", null, typeof(Gun)).GetComponent<Gun>();
        gun.type = Weapon.Shotgun;
        gun.Ammo = ammo;
        gun.TotalAmmo = total;
        gun.Reload();
        Assert.Equal(ammoAfter, gun.Ammo);
        Assert.Equal(totalAfter, gun.TotalAmmo);
    }

    [Fact]
    public void PlayerHealthHurtsRegainsDiesAndRespawns()
    {
        var peer = new Peer();
        // TDM is set before the soldier is built, and the death below is counted in BlueScore.
        PlayerPrefs.SetInt("GameType", (int)GameType.TDM);
        var player = Soldier(peer);
        var health = player.GetComponent<HealthController>();
        var flash = GameObject.Find("DamageIndicator").guiTexture;
        // 30 damage shows the flash for fewer than ten frames; each regen step backdated by 11
        // adds 20, up to 100: 70 becomes 90, and 95 is capped at 100.
        player.SendMessage("ApplyDamage", 30f);
        Assert.True(flash.enabled);
        Frames(10, peer);
        Assert.False(flash.enabled);
        Backdate(health, "lastRegen", 11);
        peer.Frame();
        Assert.Equal(90f, health.Health);
        health.Health = 95;
        Backdate(health, "lastRegen", 11);
        peer.Frame();
        Assert.Equal(100f, health.Health);
        // At 20 health the blood overlay and hurt text show.
        health.Health = 20;
        peer.Frame();
        Assert.True(GameObject.Find("Blood").guiTexture.enabled && GameObject.Find("YouAreHurt").guiText.enabled);

        var view = player.networkView;
        // 25 damage through the TakeDamage RPC kills from 20, giving one death, one BlueScore
        // point, one credit, f_die and the killed message.
        view.RPC("TakeDamage", RPCMode.All, view.viewID, 25f, new NetworkViewID());
        Assert.True(health.dead);
        Assert.Equal(1, player.GetComponent<Score>().Deaths);
        Assert.Equal(1, player.GetComponent<Score>().BlueScore);
        Assert.Equal(1, PlayerPrefs.GetInt("Credits"));
        Assert.Equal("f_die", player.animation.Played.Last());
        Assert.Equal("You were killed", GameObject.Find("HUDMessage(Clone)").guiText.text);

        // Moved away and emptied, the player respawns once timeOfDeath is pushed back by 6, at
        // full health, at the origin and with a full clip.
        player.transform.position = new Vector3(9, 0, 9);
        Gun(player, "Shotgun").GetComponent<Gun>().Ammo = 0;
        Backdate(health, "timeOfDeath", 6);
        Backdate(GameObject.Find("Reload").GetComponent<Reload>(), "lastReload", 2);
        peer.Frame();
        Assert.False(health.dead);
        Assert.Equal(100f, health.Health);
        Near(Vector3.zero, player.transform.position);
        Assert.Equal(8, Gun(player, "Shotgun").GetComponent<Gun>().Ammo);

        // 100 damage after the respawn leads to GameOver on the next frame.
        player.SendMessage("ApplyDamage", 100f);
        peer.Frame();
        Assert.Equal("GameOver", peer.LoadedLevel);
    }

    [Fact]
    public void CollisionsAndBlocksTakeDamage()
    {
        var peer = new Peer();
        var told = new List<AIEventArgs>();
        // The handler is static, so it is cleared after the health part to keep it from outliving
        // the test; the target reports 100 on its first frame and once more when destroyed, two
        // events in all.
        AIEnemyEvents.onRefreshTargetList = told.Add;
        var target = Box("Target", Vector3.zero, false, typeof(Rigidbody), typeof(Animation), typeof(HealthControllerExample), typeof(CollisionDamageController));
        target.GetComponent<HealthControllerExample>().hitAnimation = "hit";
        target.GetComponent<CollisionDamageController>().CollisionDamages = new List<Damage> { new Damage { tag = "Enemy" } };
        peer.Frame();
        Assert.Equal(100f, told.Single().health);
        // A plain rock costs 10 health; the Enemy-tagged box, matched by the Damage entry, costs
        // 20 to 29 more, leaving 61 to 70.
        Box("Rock", Vector3.zero, false);
        peer.Frame();
        Assert.Equal(90f, target.GetComponent<HealthControllerExample>().health);
        Assert.Equal("hit", target.animation.Played.Single());
        Assert.Contains("Player Health: 90", peer.Drawn);
        Box("Zombie", Vector3.zero, false).tag = "Enemy";
        peer.Frame();
        Assert.InRange(target.GetComponent<HealthControllerExample>().health, 61f, 70f);
        Object.Destroy(target);
        peer.Frame();
        Assert.Equal(2, told.Count);
        AIEnemyEvents.onRefreshTargetList = null;

        // 50 damage leaves the block's green at 0.95, and another 50 destroys it after a frame.
        var block = Box("Block", Vector3.zero, false, typeof(NetworkView), typeof(MPDestructibleBlock));
        block.SendMessage("ApplyDamage", 50f);
        Assert.Equal(0.95f, block.renderer.material.color.g, 3);
        block.SendMessage("ApplyDamage", 50f);
        peer.Frame();
        Assert.True(block == null);
    }

    [Fact]
    public void ShopSellsWeaponsAndAmmoForCredits()
    {
        var peer = new Peer();
        // The locked texture is removed and the AK47 one shown once HasWeapon_AK47 is 1, and
        // FirstLoadCredits grants 2000 on a fresh start.
        var unlock = Levels.Texture("AK47", 0.5f, 0.5f, false);
        Levels.Texture("AK47_Locked", 0.5f, 0.5f);
        var unlocker = Levels.Make("Unlocker", null, typeof(WeaponUnlocker));
        var first = Levels.Make("First", null, typeof(FirstLoadCredits));
        peer.Frame();
        Assert.False(unlock.guiTexture.enabled);
        Assert.Equal(2000, PlayerPrefs.GetInt("Credits"));
        PlayerPrefs.SetInt("HasWeapon_AK47", 1);
        Frames(2, peer);
        Assert.True(unlock.guiTexture.enabled);
        Assert.Null(GameObject.Find("AK47_Locked"));
        foreach (var go in new[] { unlock, unlocker, first }) Object.Destroy(go);

        // A second FirstLoadCredits leaves an existing balance of 5 as it is.
        PlayerPrefs.SetInt("Credits", 5);
        Levels.Make("Again", null, typeof(FirstLoadCredits));
        var player = Soldier(peer);
        Assert.Equal(5, PlayerPrefs.GetInt("Credits"));
        Assert.Equal("Credits: 5", GameObject.Find("Credits").guiText.text);
        PlayerPrefs.SetInt("Credits", 2000);

        // At the rack the first tap buys the AK47, 2000 − 750 = 1250; the second buys ammo, a
        // total of 240, for 500 left; the third is refused.
        Box("Rack", new Vector3(0, 0, 3), true, typeof(BuyWeapon));
        var prompt = GameObject.Find("BuyWeapon");
        Walk(peer, 1, 12);
        Assert.True(prompt.guiText.enabled);
        Assert.Equal("Tap to buy AK47\n(750 Credits)", prompt.guiText.text);
        Click(peer, prompt);
        var weapons = player.GetComponentInChildren<WeaponManager>();
        Assert.Equal(Weapon.AK47, weapons.SelectedWeapon);
        Assert.Equal("AK47", PlayerPrefs.GetString("ClassWeapon"));
        Assert.Equal(1250, PlayerPrefs.GetInt("Credits"));
        // Each purchase is separated by walking back and then forward 5.
        Walk(peer, -1, 5);
        Walk(peer, 1, 5);
        Click(peer, prompt);
        Assert.Equal(240, weapons.TotalAmmo);
        Assert.Equal(500, PlayerPrefs.GetInt("Credits"));
        Walk(peer, -1, 5);
        Walk(peer, 1, 5);
        Click(peer, prompt);
        Assert.Equal("You need more credits", GameObject.Find("HUDMessage(Clone)").guiText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("Credits"));
        Walk(peer, 1, 12);
        Assert.False(prompt.guiText.enabled);

        // The mystery box with AK47 and Sniper offers the Sniper for 1000 and plays its animation.
        var mystery = Box("Mystery", new Vector3(0, 0, 8), true, typeof(Animation), typeof(BuyMystery));
        mystery.GetComponent<BuyMystery>().Weapons = new[] { Weapon.AK47, Weapon.Sniper };
        Walk(peer, 1, 15);
        Assert.Equal("Tap to buy a mystery weapon\n(1000 Credits)", prompt.guiText.text);
        Assert.Equal(Weapon.Sniper, prompt.GetComponent<BuyWeaponTap>().CurrentWeapon);
        Assert.True(mystery.animation.isPlaying);
    }

    [Fact]
    public void RealMoneyButtonsAskTheStoreAndGetNothing()
    {
        var peer = new Peer();
        PlayerPrefs.SetInt("Credits", 10);
        var ak = Levels.Texture("BuyAK47", 0.3f, 0.5f, true, typeof(BuyAK47));
        var credits = Levels.Texture("BuyCredits", 0.6f, 0.5f, true, typeof(BuyCredits));
        var topUp = Levels.Texture("BuyTopUpAmmo", 0.9f, 0.5f, true, typeof(BuyTopUpAmmo));
        peer.Frame();
        Click(peer, ak);
        Click(peer, credits);
        // The two buttons send one store request each, compared as the last two requests; neither
        // unlocks the weapon nor adds credits.
        Assert.Equal(new[] { "klom3ak47", "klom3credits" }, OpenIAB.Instance.Requests.Skip(OpenIAB.Instance.Requests.Count - 2));
        Assert.Equal(0, PlayerPrefs.GetInt("HasWeapon_AK47"));
        Assert.Equal(10, PlayerPrefs.GetInt("Credits"));
        // The top-up button is only checked to still exist after the frame.
        Assert.True(topUp != null);
    }

    [Fact]
    public void SprintIsFasterForThreeSecondsThenRests()
    {
        var peer = new Peer();
        var player = Soldier(peer);
        var button = GameObject.Find("SprintButton");
        // One walk gives the normal distance; during a sprint the same walk covers twice that, so
        // 1 unit becomes 2.
        Walk(peer, 1, 1);
        float walk = player.transform.position.z;
        Tap(peer, button);
        Assert.False(button.guiTexture.enabled);
        Walk(peer, 1, 1);
        Assert.Equal(2 * walk, player.transform.position.z - walk, 3);
        // Pushed back by 3.5, the sprint is over and walking is normal, while the button stays
        // hidden until lastSprint is pushed back by 6.5.
        Backdate(button.GetComponent<SprintButton>(), "lastSprint", 3.5);
        peer.Frame();
        float z = player.transform.position.z;
        Walk(peer, 1, 1);
        Assert.Equal(walk, player.transform.position.z - z, 3);
        Assert.False(button.guiTexture.enabled);
        Backdate(button.GetComponent<SprintButton>(), "lastSprint", 6.5);
        peer.Frame();
        Assert.True(button.guiTexture.enabled);
    }
}

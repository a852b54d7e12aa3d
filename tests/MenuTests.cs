/*
 * Checks the front-end scripts: splash, new and continue, loading, end screens, menu buttons, back
 * and purchase, graphics quality, sensitivity, touch and mouse look, pause, and name entry. Each
 * test places GUI elements at viewport positions with Levels.Texture or Levels.Text and runs a
 * frame before the first input. It then taps or clicks, and checks the loaded level, PlayerPrefs
 * and the state of the objects.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashTapLoadsLoading()
    {
        var peer = new Peer();
        var splash = Levels.Texture("Splash", 0.5f, 0.5f, true, typeof(Splash));
        peer.Frame();
        Tap(peer, splash);
        Assert.Equal("Loading", peer.LoadedLevel);
    }

    [Fact]
    public void NewStartsAtMiddleEastAndContinueKeepsTheLevel()
    {
        var peer = new Peer();
        PlayerPrefs.SetString("CurrentLevel", "Snow");
        var loadingText = Levels.Text("LoadingText", 0.5f, 0.5f, false).guiText;
        var cont = Levels.Texture("Continue", 0.2f, 0.5f, true, typeof(Continue));
        peer.Frame();
        // Continue keeps the stored Snow level, loads the Loading scene and shows the LoadingText
        // that was made hidden above.
        Tap(peer, cont);
        Assert.Equal("Loading", peer.LoadedLevel);
        Assert.True(loadingText.enabled);
        Assert.Equal("Snow", PlayerPrefs.GetString("CurrentLevel"));

        Levels.Text("LoadingText", 0.5f, 0.5f, false);
        Click(peer, Levels.Texture("New", 0.8f, 0.5f, true, typeof(New)));
        Assert.Equal("MiddleEast", PlayerPrefs.GetString("CurrentLevel"));
    }

    [Fact]
    public void LoadingShowsTheStoredLevelAndLoadsItOnTap()
    {
        // The loader rebuilds the loading scene on each Load: one hidden image per map, the two
        // texts and the background that takes the tap.
        var peer = new Peer(level =>
        {
            foreach (var map in new[] { "MiddleEast", "Snow" }) Levels.Texture("Loading_" + map, 0.5f, 0.9f, false);
            Levels.Text("LoadingText", 0.1f, 0.1f, false);
            Levels.Text("TapToContinue", 0.1f, 0.2f);
            Levels.Texture("Background", 0.5f, 0.5f, true, typeof(Loading));
        });
        peer.Load("Loading");
        peer.Frame();
        // With no CurrentLevel set by this test, the MiddleEast image is the one shown.
        Assert.True(GameObject.Find("Loading_MiddleEast").guiTexture.enabled);

        PlayerPrefs.SetString("CurrentLevel", "Snow");
        peer.Load("Loading");
        peer.Frame();
        var snow = GameObject.Find("Loading_Snow");
        var loadingText = GameObject.Find("LoadingText").guiText;
        var tapToContinue = GameObject.Find("TapToContinue").guiText;
        Assert.True(snow.guiTexture.enabled);
        Tap(peer, GameObject.Find("Background"));
        Assert.True(loadingText.enabled);
        Assert.False(tapToContinue.enabled);
        Assert.Equal("Snow", peer.LoadedLevel);
    }

    [Theory]
    [InlineData(typeof(GameOver), 2, "Loading")]
    [InlineData(typeof(TBC), 10, "MainMenu")]
    public void EndScreensIgnoreInputForAWhile(Type screen, int seconds, string next)
    {
        var peer = new Peer();
        var go = Levels.Texture("End", 0.5f, 0.5f, true, screen);
        peer.Frame();
        Tap(peer, go);
        Click(peer, go);
        Assert.Equal("", peer.LoadedLevel);
        Backdate(go.GetComponent(screen), "startTime", seconds);
        Tap(peer, go);
        Assert.Equal(next, peer.LoadedLevel);
    }

    [Theory]
    [InlineData(typeof(Options), "OptionsMenu", false)]
    [InlineData(typeof(Graphics), "Options", true)]
    [InlineData(typeof(Sensititivy), "Sensitivity", true)]
    [InlineData(typeof(Back), "MainMenu", false)]
    [InlineData(typeof(HostButton), "SelectMap", true)]
    [InlineData(typeof(Find), "ServerList", true)]
    [InlineData(typeof(ChooseWeapon), "MultiplayerMenu", true)]
    public void MenuButtonsLoadTheirLevel(Type button, string level, bool musicStays)
    {
        var peer = new Peer();
        var music = new GameObject("Music", typeof(DontDestroy));
        var go = Levels.Texture("Button", 0.5f, 0.5f, true, button);
        if (go.GetComponent<Back>() != null) go.GetComponent<Back>().To = "MainMenu";
        if (go.GetComponent<ChooseWeapon>() != null) go.GetComponent<ChooseWeapon>().WeaponName = "Sniper";
        peer.Frame();
        Click(peer, go);
        Assert.Equal(level, peer.LoadedLevel);
        Assert.Equal(musicStays, music != null);
        Assert.Equal(button == typeof(ChooseWeapon) ? "Sniper" : "", PlayerPrefs.GetString("ClassWeapon"));
    }

    [Fact]
    public void BackDisconnectsAndIAPBuyerReturnsToTheMenu()
    {
        var peer = new Peer();
        // A running server lets the test see Back disconnect before it loads its target.
        Network.InitializeServer(15, 25000, false);
        var back = Levels.Texture("Back", 0.5f, 0.5f, true, typeof(Back));
        back.GetComponent<Back>().To = "Connect";
        peer.Frame();
        Click(peer, back);
        Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
        Assert.Equal("Connect", peer.LoadedLevel);

        // IAPBuyer loads MultiplayerMenu on its first frame, with no input at all.
        new GameObject("IAPBuyer", typeof(IAPBuyer));
        peer.Frame();
        Assert.Equal("MultiplayerMenu", peer.LoadedLevel);
    }

    [Theory]
    [InlineData(GraphicsQuality.Low, 45f)]
    [InlineData(GraphicsQuality.Medium, 60f)]
    [InlineData(GraphicsQuality.High, 200f)]
    public void GraphicsQualitySetsTheClipPlane(GraphicsQuality quality, float clip)
    {
        // Each load builds a main camera with GraphicsQualityManager. The frame after the load
        // applies the stored quality: Low gives a far plane of 45, Medium 60 and High 200.
        var peer = new Peer(level => { var cam = new GameObject("Camera", typeof(Camera), typeof(GraphicsQualityManager)); cam.tag = "MainCamera"; });
        var button = Levels.Texture("Quality", 0.5f, 0.5f, true, typeof(SetGraphics));
        button.GetComponent<SetGraphics>().Quality = quality;
        peer.Frame();
        Tap(peer, button);
        Assert.Equal(quality.ToString(), PlayerPrefs.GetString("Quality"));
        Assert.Equal("MultiplayerMenu", peer.LoadedLevel);
        peer.Frame();
        Assert.Equal(clip, Camera.main.farClipPlane);
    }

    [Theory]
    [InlineData(null, 200f)]
    [InlineData("Ultra", 1000f)]
    public void GraphicsQualityUnsetIsHighAndUnknownKeepsTheCamera(string stored, float clip)
    {
        var peer = new Peer();
        if (stored != null) PlayerPrefs.SetString("Quality", stored);
        var cam = new GameObject("Camera", typeof(Camera), typeof(GraphicsQualityManager));
        cam.tag = "MainCamera";
        peer.Frame();
        Assert.Equal(clip, cam.camera.farClipPlane);
    }

    [Fact]
    public void SensitivityScalesTouchLookAndDragsTurnTheView()
    {
        var peer = new Peer();
        var button = Levels.Texture("High", 0.5f, 0.5f, true, typeof(Setsensitivity));
        // Setsensitivity takes a GraphicsQuality value, and High is stored as the string High.
        button.GetComponent<Setsensitivity>().Quality = GraphicsQuality.High;
        peer.Frame();
        Click(peer, button);
        Assert.Equal("High", PlayerPrefs.GetString("Sensitivity"));

        var player = Soldier(peer);
        var look = player.GetComponent<TouchLook>();
        Assert.Equal(30f, look.sensitivityX);
        player.SendMessage("LowerSensitivity");
        player.SendMessage("ResetSensitivity");
        Assert.Equal(30f, look.sensitivityX);

        // Neither the 40-pixel drag at x=100 nor the half-pixel drag at x=900 turns the player.
        peer.Touch(new Vector2(100, 300), TouchPhase.Moved, new Vector2(40, 0));
        peer.Touch(new Vector2(900, 300), TouchPhase.Moved, new Vector2(0.5f, 0));
        peer.Frame();
        Assert.Equal(Quaternion.identity.eulerAngles, player.transform.localEulerAngles);
        // A 40-pixel horizontal drag at x=900 turns the player's yaw by between 1 and 30 degrees.
        peer.Touch(new Vector2(900, 300), TouchPhase.Moved, new Vector2(40, 0));
        peer.Frame();
        Assert.InRange(player.transform.localEulerAngles.y, 1f, 30f);
        // A mostly vertical drag pitches the camera, not the player. The camera's x angle lands
        // between 300 and 359, an upward tilt written as 360 minus the angle.
        peer.Touch(new Vector2(900, 300), TouchPhase.Moved, new Vector2(2, 40));
        peer.Frame();
        Assert.Equal(0f, player.transform.localEulerAngles.x);
        Assert.InRange(Camera.main.transform.localEulerAngles.x, 300f, 359f);
    }

    [Fact]
    public void IphoneMouseLookTurnsFromTheMouseUnderATouch()
    {
        var peer = new Peer();
        var cam = new GameObject("Camera", typeof(IphoneMouseLook));
        peer.Frame();
        peer.Axis("Mouse X", 1);
        peer.Axis("Mouse Y", 1);
        // With both mouse axes at 1 and a touch moving at (800,300), one frame gives a yaw of 15
        // and a pitch of 345, that is -15.
        peer.Touch(new Vector2(800, 300), TouchPhase.Moved);
        peer.Frame();
        Assert.Equal(15f, cam.transform.localEulerAngles.y, 2);
        Assert.Equal(345f, cam.transform.localEulerAngles.x, 2);
        cam.SendMessage("ResetY");
        peer.Touch(new Vector2(800, 300), TouchPhase.Moved);
        peer.Frame();
        Assert.Equal(345f, cam.transform.localEulerAngles.x, 2);
    }

    [Fact]
    public void PauseStopsTimeAndResumeOrQuitRestoresIt()
    {
        var peer = new Peer();
        var menu = new GameObject("PauseMenu");
        new GameObject("MPMenu");
        var pause = Levels.Texture("Pause", 0.9f, 0.9f, true, typeof(PauseMenu));
        var resume = Levels.Texture("Resume", 0.5f, 0.5f, true, typeof(ResumeGame));
        // Resume sits under PauseMenu, so it is hidden and shown together with the menu.
        resume.transform.parent = menu.transform;
        peer.Frame();
        Assert.False(menu.activeSelf);
        Tap(peer, pause);
        Assert.True(menu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Tap(peer, resume);
        Assert.False(menu.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Tap(peer, pause);
        // Quit restores the time scale that pause set to 0, loads MainMenu and destroys the
        // DontDestroy Music object.
        var quit = Levels.Texture("Quit", 0.5f, 0.2f, true, typeof(SaveAndQuit));
        new GameObject("Music", typeof(DontDestroy));
        Click(peer, quit);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", peer.LoadedLevel);
        Assert.Null(GameObject.Find("Music"));
    }

    [Fact]
    public void PauseOnlineShowsTheMultiplayerMenu()
    {
        var peer = new Peer();
        // With a server running, pause shows MPMenu and leaves time running at 1.
        Network.InitializeServer(15, 25000, false);
        new GameObject("PauseMenu");
        var mpMenu = new GameObject("MPMenu");
        var pause = Levels.Texture("Pause", 0.9f, 0.9f, true, typeof(PauseMenu));
        peer.Frame();
        Tap(peer, pause);
        Assert.True(mpMenu.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void EditNameConfirmsANonEmptyNameAndTheTagShowsIt()
    {
        var peer = new Peer();
        PlayerPrefs.SetString("PlayerName", "Bob");
        var cam = new GameObject("Camera", typeof(Camera), typeof(EditName));
        cam.tag = "MainCamera";
        var confirm = Levels.Texture("Confirm", 0.5f, 0.2f, true, typeof(ConfirmName));
        peer.Frame();
        Assert.Contains("Bob", peer.Drawn);
        // Three backspaces erase Bob. The new name stops at 12 characters, giving AlexanderThe.
        peer.Type("\b\b\bAlexanderTheGreat");
        peer.Frame();
        Assert.Equal("AlexanderThe", cam.GetComponent<EditName>().PlayerName);
        // Twelve backspaces empty the name. Confirming an empty name keeps Bob and loads nothing.
        peer.Type(new string('\b', 12));
        peer.Frame();
        Click(peer, confirm);
        Assert.Equal("", peer.LoadedLevel);
        Assert.Equal("Bob", PlayerPrefs.GetString("PlayerName"));

        peer.Type("Ann");
        peer.Frame();
        Click(peer, confirm);
        Assert.Equal("Ann", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("MultiplayerMenu", peer.LoadedLevel);

        var player = new GameObject("Player", typeof(NetworkView));
        // The tag shows Ann on its TextMesh for a player that carries a NetworkView.
        var tag = new GameObject("NameTag", typeof(TextMesh), typeof(NameTag));
        tag.GetComponent<NameTag>().MyPlayer = player;
        peer.Frame();
        Assert.Equal("Ann", tag.GetComponent<TextMesh>().text);
    }
}

// The example host's scenes: what Unity's scene files hold, built in code with the game's own scripts and their fields wired.
// Buttons live under the panel that the scripts hide (child 0 of the UI object), so a hidden menu can't be clicked.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs while SceneManager.Load holds its scene as the one being built. So every
/// object made here, parented or not, belongs to that scene and is destroyed when the scene
/// unloads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only Ground gets this layer. The mover's mask, 1 &lt;&lt; 8 = 256, has just that bit set, so
    /// the mask selects that one layer.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// Names must match what the scripts load once any folder is cut off. Registering a name again
    /// replaces its builder.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("HomeScene", Home);
        SceneManager.Register("LoadingScene", () => Make("Loading").AddComponent<AnimateIt>());
        SceneManager.Register("GameScene", Game);
        SceneManager.Register("PauseMenu", Pause);
        SceneManager.Register("SettingsScene", Settings);
        SceneManager.Register("ExportScene", Export);
        SceneManager.Register("WinScene", Win);
    }

    private static void Home()
    {
        Make("Home Camera", "HomeCamera").AddComponent<AudioListener>();
        Music();
        GameObject panel = Panel("Home UI", "HomeUI");
        panel.AddComponent<PlayButtonScript>();
        panel.AddComponent<SettingsScriptHome>();
        panel.AddComponent<QuitButtonScript>();
    }

    private static void Game()
    {
        GameObject camera = Make("Main Camera", "MainCamera");
        // Euler(70, 0, 0) turns the camera's forward from (0, 0, 1) to about (0, -0.94, 0.34).
        // From y 21 it therefore looks steeply down, slightly toward +z.
        camera.transform.position = new Vector3(15, 21, -5);
        camera.transform.rotation = Quaternion.Euler(70, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioListener>();
        GameObject generator = Make("Cube Generator", "cubegenerator");
        generator.AddComponent<NewGenerator>();
        // The mover is a child of the generator. It is handed the orbit script that this same line
        // puts on the camera.
        CubeMover mover = Make("Cube Mover", parent: generator).AddComponent<CubeMover>();
        mover.mainCameraOrbit = camera.AddComponent<orbit>();
        mover.hitLayers = 1 << GroundLayer;
        // Box leaves the layer at 0, so the layer is set afterwards. The ground is centred at (20,
        // -1, 0) and stretched 60 by 30.
        GameObject ground = Box("Ground", new Vector3(20, -1, 0));
        ground.layer = GroundLayer;
        ground.transform.localScale = new Vector3(60, 1, 30);
        Make("Win Checker").AddComponent<WinChecker>();
        Make("Win Particles", "WinParticleEffect").AddComponent<ParticleSystem>();
        GameObject panel = Panel("UI", "UI");
        panel.AddComponent<PauseScript>();
        panel.AddComponent<ResetScript>();
        panel.AddComponent<ResetCameraScript>();
        Music();
        // There are two Setting-tagged holders. The water and its stop both go under 1s, and the
        // stop finds that holder through the water's parent.
        Make("0s", "Setting");
        GameObject water = Box("Water", new Vector3(0, 5, 30), Make("1s", "Setting"));
        water.AddComponent<Rigidbody>().useGravity = false;
        water.AddComponent<WaterMovement>();
        water.AddComponent<WaterMaker>();
        // Box takes no tag, so waterStop is set on the box it returns.
        Box("Water Stop", new Vector3(0, 5, 0), water.transform.parent.gameObject).tag = "waterStop";
        Make("Setting Changer").AddComponent<SetttingChanger>();
    }

    private static void Pause()
    {
        Make("Pause Camera", "PauseCamera").AddComponent<AudioListener>();
        GameObject panel = Panel("Pause UI", "PauseUI");
        panel.AddComponent<ReturnScript>();
        panel.AddComponent<SettingsScript>();
        panel.AddComponent<ExportToStl>();
        panel.AddComponent<ReturnTitleScript>();
    }

    private static void Settings()
    {
        Make("Settings Camera", "SettingsCamera").AddComponent<AudioListener>();
        GameObject music = Make("Music Toggle");
        music.AddComponent<Toggle>();
        music.AddComponent<ChangeMusic>();
        GameObject slider = Make("Mouse Sensitivity");
        slider.AddComponent<Slider>();
        // The invert toggles are separate objects, reached only through the sensitivity script's
        // fields.
        MouseSensitivitySettings sensitivity = slider.AddComponent<MouseSensitivitySettings>();
        sensitivity.xToggle = Make("Invert X");
        sensitivity.xToggle.AddComponent<Toggle>();
        sensitivity.yToggle = Make("Invert Y");
        sensitivity.yToggle.AddComponent<Toggle>();
        GameObject background = Make("Background");
        // The dropdown and SetNewSetting share Background. That is why the choose command sends
        // setNewSettings to the dropdown's own object.
        background.AddComponent<SetNewSetting>().d = background.AddComponent<TMP_Dropdown>();
        Make("Back").AddComponent<ReturnToPauseMenuScript>();
    }

    private static void Export()
    {
        Make("Export Camera", "SettingsCamera").AddComponent<AudioListener>();
        GameObject folder = Make("Folder", "FileInput");
        folder.AddComponent<InputField>();
        folder.AddComponent<InputFilePath>();
        // The label starts as Status:, which is what Show reports until a script changes it.
        Make("Status", "StatusText").AddComponent<TextMeshProUGUI>().text = "Status:";
        Make("Copy").AddComponent<CopyToClipboard>();
        Make("Back").AddComponent<ReturnToPauseMenuScript>();
    }

    private static void Win()
    {
        Make("Credits").AddComponent<PlayCredits>();
        Make("Title Button").AddComponent<BackToTitle>();
    }

    private static GameObject Make(string name, string tag = "Untagged", GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        // A null parent leaves the object at the root of its scene.
        obj.transform.SetParent(parent?.transform);
        return obj;
    }

    /// <summary>
    /// CreatePrimitive names the box Cube, so the name is replaced. The box is parented before its
    /// position is set, so the position is in world space either way.
    /// </summary>
    private static GameObject Box(string name, Vector3 position, GameObject parent = null)
    {
        GameObject box = GameObject.CreatePrimitive(PrimitiveType.Cube);
        box.name = name;
        box.transform.SetParent(parent?.transform);
        box.transform.position = position;
        return box;
    }

    private static GameObject Panel(string name, string tag)
    {
        // This returns the inner child, not the tagged object. Scripts added to the child are cut
        // off when it is hidden, while the tagged outer object stays active.
        return Make("Panel", parent: Make(name, tag));
    }

    private static void Music()
    {
        // Home and Game each make their own Music object, which goes away when its scene unloads.
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<playMusic>();
    }
}

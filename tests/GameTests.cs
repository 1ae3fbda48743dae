// The game, played through the example host and its scenes; the engine's world is shared, so no parallel runs.
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Rebuilt from NewGenerator.PieceContainers on every read, so each use sees the current pieces
    /// in their current order, and the index doubles as the piece's id.
    /// </summary>
    private static GameObject[] Pieces => NewGenerator.PieceContainers.Cast<GameObject>().ToArray();

    /// <summary>
    /// Runs each host command in turn; any reply other than an empty string fails the test at that
    /// command.
    /// </summary>
    private static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Equal("", Host.Run(line));
        }
    }

    /// <summary>
    /// Local positions of a piece's children in child order; the cube tests and the export test
    /// compare against these cell offsets.
    /// </summary>
    private static Vector3[] Cells(GameObject piece) => Enumerable.Range(0, piece.transform.childCount).Select(i => piece.transform.GetChild(i).localPosition).ToArray();

    private static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

    /// <summary>
    /// The tests use this as a check of whether a scene's script is live: 0 while its scene is
    /// hidden or its objects are disabled, 1 once it is back.
    /// </summary>
    private static int Active<T>() where T : Component => Object.FindObjectsOfType<T>().Length;

    /// <summary>
    /// The 0.1 second wait gives the scenes that PlayGame loads time to come in before a test
    /// touches the pieces.
    /// </summary>
    private static void Play()
    {
        Host.Start();
        Do("click PlayGame", "wait 0.1");
    }

    [Fact]
    public void PlayLoadsTheGameUnderTheLoadingScreen()
    {
        Host.Start();
        Do("click PlayGame");
        Assert.True(Loaded("GameScene") && Loaded("LoadingScene") && !Loaded("HomeScene"));
        // The loading screen must outlast the first click; only after 4.1 seconds is it expected
        // gone, with every piece a root object of GameScene.
        Do("wait 4.1");
        Assert.False(Loaded("LoadingScene"));
        Assert.NotEmpty(Pieces);
        Assert.All(Pieces, piece => Assert.Contains(piece, SceneManager.GetSceneByName("GameScene").GetRootGameObjects()));
    }

    [Fact]
    public void TheCubeIsCutIntoAtMostNinePiecesLaidFiveApart()
    {
        Play();
        Assert.InRange(Pieces.Length, 1, 9);
        Vector3[] cells = Pieces.SelectMany((piece, id) =>
        {
            // The piece with index id sits id * 5 along x, so the third piece is at (10, 0, 0).
            Assert.Equal(new Vector3(id * 5, 0, 0), piece.transform.position);
            return Cells(piece);
        }).ToArray();
        // Twenty-seven distinct cells, each coordinate 0, 1 or 2, means the pieces together cover
        // every cell of the 3×3×3 cube.
        Assert.Equal(27, cells.Distinct().Count());
        Assert.All(cells, cell => Assert.True(new[] { cell.x, cell.y, cell.z }.All(c => c == 0 || c == 1 || c == 2)));
        // Generator, the first form: each of the 27 cells once, through its dead ends
        GameObject firstForm = new GameObject("First form");
        // Setting piece1 right after AddComponent lets the generator build into firstForm; the
        // 0.05 second wait gives it frames to fill all 27 cells.
        new GameObject("Generator").AddComponent<Generator>().piece1 = firstForm;
        Do("wait 0.05");
        Assert.Equal(27, firstForm.transform.childCount);
        Assert.Equal(27, Cells(firstForm).Distinct().Count());
    }

    [Fact]
    public void TheKeysMoveOnlyASelectedPiece()
    {
        Play();
        Do("scroll 1");
        Vector3[] before = Pieces.Select(piece => piece.transform.position).ToArray();
        // With no piece selected, W must leave every position as it was.
        Do("key W");
        Assert.Equal(before, Pieces.Select(piece => piece.transform.position));
        Do("press piece0", "release piece0");
        Vector3 start = Pieces[0].transform.position;
        // The camera starts near -1.57 radians, where W maps to forward and D to right, so the
        // piece ends at start + (1, 0, 1).
        Do("key W", "key D");
        Assert.Equal(start + new Vector3(1, 0, 1), Pieces[0].transform.position);
    }

    [Fact]
    public void WSAndDAFollowEachWayTheCameraFaces()
    {
        Play();
        orbit camera = Camera.main.GetComponent<orbit>();
        // Four quarter turns of the camera; commands 1, -1, 2 and -2 must map to w, -w, d and -d
        // for each of them.
        foreach ((float angle, Vector3 w, Vector3 d) in new[] { (0f, Vector3.left, Vector3.forward), (1.57f, Vector3.back, Vector3.left), (3.14f, Vector3.right, Vector3.back), (-1.57f, Vector3.forward, Vector3.right) })
        {
            camera.radians_x = angle;
            // A right-button drag of zero is expected to leave the set angle in place before the
            // mapping is read.
            Do("drag Mouse1 0 0");
            Assert.Equal(new[] { w, -w, d, -d }, new[] { 1, -1, 2, -2 }.Select(camera.getMovementFromCommand));
        }
    }

    [Fact]
    public void AHeldPieceFollowsTheMouseOverTheGroundAfterASecond()
    {
        Play();
        // Selecting first, then pressing again with the mouse at screen centre, starts the hold;
        // after 0.5 seconds the piece must not yet have reached the ground point.
        Do("press piece0", "release piece0", "mouse 960 540", "press piece0", "wait 0.5");
        Vector3 start = Pieces[0].transform.position;
        Assert.NotEqual(new Vector3(15, 0, 3), start);
        // After 1.1 seconds in all it sits at (15, 0, 3), the ground point under the screen
        // centre.
        Do("wait 0.6");
        Assert.Equal(new Vector3(15, 0, 3), Pieces[0].transform.position);
    }

    [Fact]
    public void TheWheelZoomsTheMiddleButtonPansTheRightButtonTurns()
    {
        // The settings are static and outlive a test, so they are set here before the scene reads
        // them.
        MouseSensitivitySettings.mouseSensitivity = 45f;
        MouseSensitivitySettings.invertXMultiplyer = 1f;
        Play();
        orbit camera = Camera.main.GetComponent<orbit>();
        Do("scroll -3");
        // The default radius is 21 (see the reset test), so three scroll steps bring the camera to
        // 18 from the centre (15, 1, 1).
        Assert.Equal(18f, (camera.transform.position - new Vector3(15, 1, 1)).magnitude, 3);
        Do("drag Mouse2 1 0");
        // A one-unit middle-button drag moves the centre from 15 to 15.75 along x.
        Assert.Equal(15.75f, camera.center.x, 3);
        Do("drag Mouse1 1 0");
        // A one-unit right-button drag adds 0.15 to the starting angle of -1.564318 at sensitivity
        // 45.
        Assert.Equal(-1.564318f + 0.15f, camera.radians_x, 3);
    }

    [Fact]
    public void TheChosenSensitivityAndInversionTurnTheCamera()
    {
        // Cleared first so that the one click on changeInvertX is known to turn inversion on.
        MouseSensitivitySettings.invertX = false;
        MouseSensitivitySettings.invertXMultiplyer = 1f;
        Host.Start();
        Do("click openSettings", "click changeMouseSensitivity 1", "click changeInvertX", "click returnToPauseMenu", "click PlayGame");
        orbit camera = Camera.main.GetComponent<orbit>();
        Do("drag Mouse1 1 0");
        // With sensitivity option 1 and inversion on, the same drag turns 0.2 the other way.
        Assert.Equal(-1.564318f - 0.2f, camera.radians_x, 3);
    }

    [Fact]
    public void ResetPutsTheCameraAndThePiecesBack()
    {
        Play();
        // Zooms, turns, selects piece1 and moves it, so both reset buttons have something to undo.
        Do("scroll 2", "drag Mouse1 1 1", "press piece1", "release piece1", "key W");
        Do("click ResetCamera", "click ResetCubes");
        Assert.Equal(new Vector3(15, 21, -5), Camera.main.transform.position);
        Assert.Equal(21f, Camera.main.GetComponent<orbit>().radius);
        // Each piece must be back at its index times 5 along x.
        Assert.All(Pieces, piece => Assert.Equal(new Vector3(System.Array.IndexOf(Pieces, piece) * 5, 0, 0), piece.transform.position));
    }

    [Fact]
    public void FillingTheTargetWinsAndGoesHome()
    {
        Play();
        // Stacking every piece but the first on the target must not count as a win.
        foreach (GameObject piece in Pieces.Skip(1))
        {
            piece.transform.position = new Vector3(14, 0, 1);
        }
        Do("wait 0.1");
        Assert.False(WinChecker.hasWon);
        Pieces[0].transform.position = new Vector3(14, 0, 1);
        Do("wait 0.1");
        // Once won, pieces can no longer be moved and the camera stops orbiting, while the one
        // particle system plays.
        Assert.False(CubeMover.movable || Camera.main.GetComponent<orbit>().enabled);
        Assert.True(Object.FindObjectsOfType<ParticleSystem>().Single().isPlaying);
        // The win scene follows after about 5 seconds, and home about 2 seconds after that.
        Do("wait 5.2");
        Assert.True(Loaded("WinScene") && !Loaded("GameScene"));
        Do("wait 2.1");
        Assert.True(Loaded("HomeScene") && !Loaded("WinScene"));
    }

    [Fact]
    public void PauseStopsThePiecesUntilTheReturn()
    {
        Play();
        Do("scroll 1", "press piece0", "release piece0", "click OpenPauseMenu");
        Vector3 start = Pieces[0].transform.position;
        Assert.True(Loaded("PauseMenu"));
        // While paused, W must not move the selected piece, and the game's PauseScript is
        // inactive.
        Do("key W");
        Assert.Equal(start, Pieces[0].transform.position);
        Assert.Equal(0, Active<PauseScript>());
        Do("click ReturnToGame", "key W");
        Assert.False(Loaded("PauseMenu"));
        Assert.Equal(1, Active<PauseScript>());
        // After the return, W moves the still-selected piece one step forward.
        Assert.Equal(start + Vector3.forward, Pieces[0].transform.position);
    }

    [Fact]
    public void SettingsReturnToHomeOrToPause()
    {
        Host.Start();
        Do("click openSettings");
        Assert.True(Loaded("SettingsScene"));
        // Opened from home, settings hide the play button until the return.
        Assert.Equal(0, Active<PlayButtonScript>());
        Do("click returnToPauseMenu");
        Assert.False(Loaded("SettingsScene"));
        Assert.Equal(1, Active<PlayButtonScript>());
        Do("click PlayGame", "click OpenPauseMenu", "click GoToSettings");
        Assert.Equal(0, Active<ReturnScript>());
        Do("click returnToPauseMenu");
        Assert.False(Loaded("SettingsScene"));
        Assert.Equal(1, Active<ReturnScript>());
        // Coming back to pause must turn the pause camera's audio listener on again.
        Assert.True(GameObject.FindGameObjectWithTag("PauseCamera").GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void TheMusicTurnsOffAndOn()
    {
        ChangeMusic.isOn = true;
        Host.Start();
        // Exactly one audio source is expected once the host starts with music on.
        AudioSource music = Object.FindObjectsOfType<AudioSource>().Single();
        Assert.True(music.isPlaying);
        Do("click openSettings", "click changeMusicState false");
        Assert.False(music.isPlaying);
        Do("click changeMusicState true");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TheDropdownPicksTheBackground()
    {
        SetNewSetting.scene = 0;
        Play();
        // Root objects tagged Setting are the backgrounds; scene 0 shows only the first.
        GameObject[] backgrounds = SceneManager.GetSceneByName("GameScene").GetRootGameObjects().Where(root => root.CompareTag("Setting")).ToArray();
        Assert.Equal(new[] { true, false }, backgrounds.Select(background => background.active));
        // Choosing 1 in the dropdown must take effect once the game is back.
        Do("click OpenPauseMenu", "click GoToSettings", "choose 1", "click returnToPauseMenu", "click ReturnToGame");
        Assert.Equal(new[] { false, true }, backgrounds.Select(background => background.active));
    }

    [Fact]
    public void ExportWritesOneScadFilePerPiece()
    {
        Play();
        string folder = Directory.CreateTempSubdirectory().FullName;
        Do("click OpenPauseMenu", "click EportToSTL", "type " + folder, "click Copy");
        Assert.Equal("Status: Saved", Object.FindObjectsOfType<TextMeshProUGUI>().Single().text);
        Assert.Equal(Pieces.Length, Directory.GetFiles(folder).Length);
        for (int id = 0; id < Pieces.Length; id++)
        {
            Vector3[] cells = Cells(Pieces[id]);
            // Each cell gives a cube at ten times its offset, then one at the midpoint with the
            // cell before it; the first cell pairs with itself, so (0,0,0),(1,0,0) gives cubes at
            // (0,0,0), (0,0,0), (10,0,0), (5,0,0).
            string expected = string.Concat(cells.Select((cell, i) => Cube(cell * 10) + Cube((cell + cells[System.Math.Max(i - 1, 0)]) / 2f * 10)));
            Assert.Equal(expected, File.ReadAllText(Path.Combine(folder, id + ".scad")));
        }
        Do("click returnToPauseMenu");
        Assert.False(Loaded("ExportScene"));
        Assert.Equal(1, Active<ReturnScript>());
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// The numbers take the default float formatting, so 5 prints as 5 and 7.5 as 7.5.
    /// </summary>
    private static string Cube(Vector3 at) => "translate ([" + at.x + ", " + at.y + ", " + at.z + "]) cube(size=9.5);";

    [Fact]
    public void TheWaterRunsBackUntilItMeetsTheStop()
    {
        // Background 1 has the moving water.
        SetNewSetting.scene = 1;
        Play();
        Transform water = Object.FindObjectsOfType<WaterMovement>().Single().transform;
        float z = water.position.z;
        Do("wait 0.5");
        Assert.True(water.position.z < z);
        Do("wait 1.5");
        // By 2 seconds the water has met the stop, and no WaterMovement is left.
        Assert.Equal(0, Active<WaterMovement>());
    }

    [Fact]
    public void QuitFromHomeAndBackToTitleFromPauseAndWin()
    {
        Host.Start();
        Do("click QuitGame");
        Assert.True(Application.quitRequested);
        Play();
        Do("click OpenPauseMenu", "click ReturnToTitleScreen");
        // Returning to the title from pause must load home without requesting a quit.
        Assert.True(Loaded("HomeScene") && !Loaded("GameScene") && !Application.quitRequested);
        // Loaded directly, so the win scene's button is checked without playing a win.
        SceneManager.LoadScene("WinScene");
        Do("wait 0.02", "click BackToTitleScreen");
        Assert.True(Loaded("HomeScene") && !Loaded("WinScene") && !Application.quitRequested);
    }

    [Fact]
    public void RotationFollowsTheMouseTogglesOnQAndTurnsWithTheRightButton()
    {
        Play();
        rotation[] pieces = new rotation[2];
        for (int i = 0; i < pieces.Length; i++)
        {
            GameObject piece = GameObject.CreatePrimitive(PrimitiveType.Cube);
            piece.tag = "Piece";
            piece.layer = Scenes.GroundLayer;
            pieces[i] = piece.AddComponent<rotation>();
            // The mask holds only the ground layer, and the pieces sit on that layer too.
            pieces[i].hitLayers = 1 << Scenes.GroundLayer;
        }
        Do("mouse 960 800", "wait 0.05");
        Transform held = pieces[0].transform;
        Vector3 onGround = held.position;
        // Both new pieces follow the mouse onto the ground, settling at a height of -0.5.
        Assert.Equal(-0.5f, onGround.y, 3);
        // Q toggles only the piece under the mouse; the other goes on following it
        Do("key Q", "mouse 600 800", "wait 0.05");
        Assert.Equal(onGround, held.position);
        Assert.Equal(-0.5f, pieces[1].transform.position.y, 3);
        // Q again on the same piece, then the right button, must turn it in place instead of
        // moving it.
        Do("mouse 960 800", "key Q", "key Mouse1", "mouse 600 800", "wait 0.05");
        Assert.Equal(onGround, held.position);
        Assert.NotEqual(Quaternion.identity, held.rotation);
        // The left button sets it following the mouse again.
        Do("mouse 1200 800", "key Mouse0", "wait 0.05");
        Assert.NotEqual(onGround, held.position);
    }
}

/*
 * Drives a Kiosk through Run commands and reads the results from MainScript's two players, the
 * shown models and Buttons(). The checks cover clicks, delayed buttons, the idle return, chaining,
 * timed video switches, the slide's script, touch rotation, and the plane's entry and zoom. Timing
 * checks bracket a threshold with one wait just short of it and one just past it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class KioskTests
{
    readonly Kiosk kiosk = new Kiosk();

    ZALRINOR.MainScript Main { get { return kiosk.main; } }

    /// <summary>
    /// Checks that the named clip plays on the chosen player while the other player is stopped.
    /// </summary>
    void Plays(string clip, bool loop = false)
    {
        var on = loop ? Main.video_player_loop : Main.video_player;
        Assert.Equal(clip, on.clip.name);
        Assert.True(on.isPlaying);
        Assert.False((loop ? Main.video_player : Main.video_player_loop).isPlaying);
    }

    /// <summary>
    /// Gives the names of the shown models among MainScript's three, in a fixed order.
    /// </summary>
    string Models()
    {
        return string.Join(" ", new[] { Main.Avion, Main.virolleavant, Main.arbredetransfert }.Where(m => m.activeSelf).Select(m => m.name));
    }

    void Run(params string[] commands)
    {
        foreach (var command in commands) kiosk.Run(command);
    }

    [Fact]
    public void StartShowsTheHomeSlide()
    {
        Plays("accueil", true);
        Assert.Equal("Avion Virolle Arbre", kiosk.Buttons());
        Assert.Equal("", Models());
    }

    [Fact]
    public void ClickShowsItsSlide()
    {
        Run("click Avion");
        Plays("avion");
        Assert.Equal("Avion", Models());
        Assert.Equal(Main.StartScale, Main.Avion.transform.localScale);
        Assert.Equal("Accueil Zoom Dezoom", kiosk.Buttons());
        Run("click Accueil", "click Arbre");
        Assert.Equal("Avion ArbreDeTransfert", Models());
        Assert.Equal(Main.StartScale, Main.arbredetransfert.transform.localScale);
        Assert.Equal("Accueil", kiosk.Buttons());
    }

    [Fact]
    public void ButtonsShowTwoSecondsLate()
    {
        // The click plays one frame, so this makes 115 frames (about 1.92 s), and 0.2 s more makes
        // 127 (about 2.12 s), either side of two seconds.
        Run("click Virolle", "wait 1.9");
        Assert.Equal("", kiosk.Buttons());
        Run("wait 0.2");
        Assert.Equal("Accueil", kiosk.Buttons());
    }

    [Fact]
    public void IdleReturnsHome()
    {
        Run("click Avion", "wait 30");
        Plays("accueil", true);
        // 27 s on Avion plus 3.5 s on Virolle exceed the 30 s timerCompteurVeille, yet virolle is
        // still expected. Arbre, which sets StopCompteurVeille, stays after 31 s.
        Run("click Avion", "wait 27", "click Accueil", "click Virolle", "wait 3.5");
        Plays("virolle");
        Run("click Accueil", "click Arbre", "wait 31");
        Plays("arbre");
    }

    [Fact]
    public void ChainedSlideFollowsAndKeepsTheModels()
    {
        Run("click Virolle", "wait 3.9");
        Plays("virolle");
        Run("wait 0.2");
        Plays("virolle_boucle", true);
        Assert.Equal("Avion VirolleAvant", Models());
    }

    [Fact]
    public void VideoSwitchesAfterItsTimer()
    {
        Run("click Avion", "wait 4.9");
        Plays("avion");
        Run("wait 0.2");
        Plays("avion_boucle");
    }

    [Fact]
    public void SlideActivatesItsScript()
    {
        Assert.False(kiosk.script.activeSelf);
        Run("click Virolle");
        Assert.True(kiosk.script.activeSelf);
    }

    [Fact]
    public void OneFingerDragTurnsTheModel()
    {
        Run("click Avion", "wait 2.1");
        var part = kiosk.rotation.Objet3D.transform;
        // The part is expected to turn 50.5 degrees about z over the next second. Comparing
        // ToString at three decimals absorbs float rounding.
        var turned = part.localRotation * Quaternion.AngleAxis(50.5f, new Vector3(0, 0, 1));
        Run("wait 1");
        Assert.Equal(turned.ToString(), part.localRotation.ToString());
        var holder = kiosk.rotation.transform;
        // One touch of dx 50 is expected to turn the holder -10 degrees about up, while two
        // touches must leave it as it was.
        turned = holder.rotation * Quaternion.AngleAxis(-10, Vector3.up);
        Run("drag 50");
        Assert.Equal(turned.ToString(), holder.rotation.ToString());
        Run("drag 50 50");
        Assert.Equal(turned.ToString(), holder.rotation.ToString());
    }

    [Fact]
    public void ModelSlidesInAndZooms()
    {
        var avion = Main.Avion.transform;
        var holder = kiosk.apparition.Rotation_OBJET;
        Run("click Avion");
        // After the click's single frame, the plane has barely left StartPosition.
        Assert.InRange(avion.position.x, -20, -19);
        Run("wait 1", "click Accueil");
        Assert.Equal(kiosk.apparition.StartPosition, avion.position);
        Run("click Avion", "wait 1.5");
        Assert.InRange(avion.position.x, -19, 0);
        // By 1.5 s the plane has moved but not arrived, and the holder is still hidden.
        Assert.False(holder.activeSelf);
        Run("wait 0.6");
        Assert.True(holder.activeSelf);
        var scale = kiosk.apparition.m_object.transform;
        var x = avion.position.x;
        Run("click Zoom", "wait 1");
        Assert.True(avion.position.x > x);
        var zoomed = scale.localScale.x;
        Assert.True(zoomed > 1.1f);
        Run("click Dezoom", "wait 1");
        Assert.InRange(scale.localScale.x, 1, zoomed - 0.1f);
    }
}

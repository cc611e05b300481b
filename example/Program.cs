// Does the engine's part for the kiosk: builds in code what its scene holds, then plays it from
// typed commands: click NAME, wait SECONDS, drag DX [DX ...], quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using ZALRINOR;

public class Kiosk
{
    /// <summary>
    /// Length of one simulated frame in seconds. Every command advances time in whole frames of
    /// this size, so wait 1.9 plays Math.Round(1.9 / Frame) = 114 frames.
    /// </summary>
    public const float Frame = 1 / 60f;
    public readonly MainScript main;
    public readonly apparition_GO apparition;
    public readonly Rotation_GO rotation;
    /// <summary>
    /// This object starts inactive (see the constructor) and is handed to the Virolle slide as
    /// ScriptToExecute, so a test can see whether that slide switched it on.
    /// </summary>
    public readonly GameObject script = new GameObject("Eclate");
    /// <summary>
    /// Maps each button name to its click action. NewSlide adds the openers and the constructor
    /// adds Zoom and Dezoom. Run looks a name up here only after finding an active child of that
    /// name under main.boutons, and every button NewSlide creates has an entry.
    /// </summary>
    readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();

    /// <summary>
    /// Builds the plane with its model and hidden rotation holder, then the MainScript with its
    /// players and models, then the five slides. All fields are set before the first PlayFrame,
    /// which is where Start runs.
    /// </summary>
    public Kiosk()
    {
        var avion = new GameObject("Avion");
        avion.transform.position = new Vector3(0, 0, 10);
        var model = Child("Modele", avion);
        var holder = Child("Rotation_OBJET", avion);
        // Rotation_OBJET starts hidden; the tests expect it to appear about two seconds after the
        // plane slide opens.
        holder.SetActive(false);
        rotation = holder.AddComponent<Rotation_GO>();
        // The part that Rotation_GO turns lives under Modele, not under the holder the component
        // is attached to.
        rotation.Objet3D = Child("Helice", model);
        apparition = avion.AddComponent<apparition_GO>();
        apparition.m_object = model;
        apparition.minLocalScale = new Vector3(1, 1, 1);
        apparition.maxLocalScale = new Vector3(2, 2, 2);
        apparition.Rotation_OBJET = holder;
        // This sits 20 units left of the plane's own position, and it is the point the tests
        // expect the plane to start from and return to.
        apparition.StartPosition = new Vector3(-20, 0, 10);
        script.SetActive(false);

        main = new GameObject("Main").AddComponent<MainScript>();
        main.timerCompteurVeille = 30;
        main.StartScale = new Vector3(0.5f, 0.5f, 0.5f);
        main.video_player = main.gameObject.AddComponent<VideoPlayer>();
        main.video_player_loop = main.gameObject.AddComponent<VideoPlayer>();
        main.boutons = new GameObject("Boutons").transform;
        main.Avion = avion;
        main.virolleavant = new GameObject("VirolleAvant");
        main.arbredetransfert = new GameObject("ArbreDeTransfert");

        // The arguments are the opener button, the clip name and the buttons shown on the slide.
        // Accueil opens this home slide, which offers Avion, Virolle and Arbre.
        var home = NewSlide("Accueil", "accueil", "Avion", "Virolle", "Arbre");
        home.isLoop = true;
        var plane = NewSlide("Avion", "avion", "Accueil", "Zoom", "Dezoom");
        plane.isAvion = plane.initVeille = plane.isLoopAfterVideo = true;
        plane.videoAfterLoop = new VideoClip { name = "avion_boucle" };
        plane.videoClipTimer = 5;
        // With no opener, no button leads here; the slide is reached only as SliderAfterSlide of
        // the Virolle slide below.
        var shroudLoop = NewSlide(null, "virolle_boucle", "Accueil");
        shroudLoop.isAvion = shroudLoop.isLoop = shroudLoop.isSuiteLoop = shroudLoop.initVeille = true;
        var shroud = NewSlide("Virolle", "virolle", "Accueil");
        shroud.isAvion = shroud.isVirolleavant = shroud.TimerBOUTONS = shroud.ExecuteFunctionAfterTimer = shroud.isSliderAfterSlide = true;
        shroud.ScriptToExecute = script;
        shroud.SliderAfterSlide = shroudLoop;
        shroud.videoClipTimerAfterSlider = 4;
        var shaft = NewSlide("Arbre", "arbre", "Accueil");
        shaft.isAvion = shaft.isArbredetransfert = shaft.initVeille = shaft.StopCompteurVeille = true;
        main.slides = new[] { home, plane, shroud, shroudLoop, shaft };
        // Zoom and Dezoom call apparition_GO directly instead of opening a slide.
        clicks["Zoom"] = apparition.Agrandir;
        clicks["Dezoom"] = apparition.retrecir;
        // The first frame runs Start on every active behaviour, with all the fields above already
        // in place.
        MonoBehaviour.PlayFrame(Frame);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // opener: the button whose click shows the slide.
    Slide NewSlide(string opener, string clip, params string[] buttons)
    {
        var slide = ScriptableObject.CreateInstance<Slide>();
        // The lambda captures this slide; a later slide with the same opener would replace the
        // entry.
        if (opener != null) clicks[opener] = () => main.HandleClickFunction(slide);
        slide.name = clip;
        slide.videoClip = new VideoClip { name = clip };
        slide.boutonsName = buttons;
        // An existing child of Boutons is reused, so a shared name like Accueil exists once.
        // Children keep first-creation order, which is why Buttons() gives Avion Virolle Arbre on
        // the home slide and Accueil Zoom Dezoom on the plane slide.
        slide.boutons = buttons.Select(b => (main.boutons.Find(b) ?? Child(b, main.boutons.gameObject).transform).gameObject).ToArray();
        return slide;
    }

    public string Run(string line)
    {
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // This sequence is lazy, so nothing is parsed unless the command enumerates it and click
        // NAME never parses NAME. The invariant culture makes 1.9 parse the same in any locale.
        var numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture));
        // An empty line falls to the default help text.
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                var button = words.Length > 1 ? main.boutons.Find(words[1]) : null;
                // A missing or hidden button is refused without playing a frame.
                if (button == null || !button.gameObject.activeSelf) return "no such button on screen";
                // One frame after the click lets the scripts react before the screen is read.
                clicks[words[1]]();
                MonoBehaviour.PlayFrame(Frame);
                break;
            case "wait":
                // Single throws unless exactly one number is given, and Main prints the exception.
                // Rounding gives wait 0.2 twelve frames; a value that rounds to zero or below
                // plays none.
                for (int i = (int)Math.Round(numbers.Single() / Frame); i > 0; i--) MonoBehaviour.PlayFrame(Frame);
                break;
            case "drag":
                // Each DX becomes one touch that moves only along x. The touches last a single
                // frame and are then cleared, so the next frame sees none.
                Input.touches = numbers.Select(dx => new Touch { deltaPosition = new Vector2 { x = dx } }).ToArray();
                MonoBehaviour.PlayFrame(Frame);
                Input.touches = new Touch[0];
                break;
            default:
                return "commands: click NAME, wait SECONDS, drag DX [DX ...], quit";
        }
        return Screen();
    }

    public string Buttons()
    {
        // Lists the names of the active children of Boutons, in creation order, separated by
        // spaces.
        return string.Join(" ", main.boutons.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.gameObject.name));
    }

    public string Screen()
    {
        var screen = "video: " + Playing(main.video_player) + ", loop: " + Playing(main.video_player_loop) + "\nbuttons: " + Buttons();
        foreach (var m in new[] { main.Avion, main.virolleavant, main.arbredetransfert })
        {
            screen += "\n" + m.name + ": " + (m.activeSelf ? "shown at " + m.transform.position + ", scale " + m.transform.localScale : "hidden");
        }
        // rotation.transform is the holder's own transform.
        return screen + "\nplane model scale " + apparition.m_object.transform.localScale + ", Rotation_OBJET " + (rotation.gameObject.activeSelf ? "shown" : "hidden")
            + " turned " + rotation.transform.rotation + ", Objet3D turned " + rotation.Objet3D.transform.localRotation;
    }

    static string Playing(VideoPlayer player)
    {
        return (player.clip == null ? "none" : player.clip.name) + (player.isPlaying ? " playing" : " stopped");
    }
}

public static class Program
{
    public static void Main()
    {
        var kiosk = new Kiosk();
        Console.WriteLine(kiosk.Screen());
        string line;
        // The loop stops at end of input or at a line that trims to quit; any other line goes to
        // Run.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(kiosk.Run(line));
            }
            catch (Exception e)
            {
                // A bad command, such as a number that fails to parse, only prints its message,
                // and the loop goes on.
                Console.WriteLine(e.Message);
            }
        }
    }
}

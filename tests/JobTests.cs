using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRTK.Prefabs.Interactions.Controllables;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;
using Xunit;

public class JobTests
{
    readonly List<string> log = new List<string>();

    public JobTests() => Engine.NewScene();

    static GameObject Make(float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        var o = new GameObject("o");
        (o.transform.parent, o.transform.localPosition) = (parent, new Vector3(x, y, z));
        return o;
    }

    static void Sphere(GameObject o, bool trigger = false) => o.AddComponent<Collider>().isTrigger = trigger;

    static void Run(int frames, params KeyCode[] keys)
    {
        Input.Hold(keys);
        for (int i = 0; i < frames; i++) Engine.Frame(0.1f);
    }

    static AudioClip Clip(string name) => AudioClip.Create(name, 300, 1, 1000, false);

    static Renderer Paint(GameObject o, Material m = null)
    {
        var r = o.AddComponent<Renderer>();
        r.sharedMaterials = new[] { m ?? new Material() };
        return r;
    }

    UnityEvent Logged(string entry)
    {
        var e = new UnityEvent();
        e.AddListener(() => log.Add(entry));
        return e;
    }

    PlayerMotionEngine Walker()
    {
        var m = Make(0, 1.6f).AddComponent<PlayerMotionEngine>();
        (m.walkSpeed, m.runSpeed, m.headRSpeed) = (2, 4, 1);
        Run(1);
        return m;
    }

    [Fact]
    public void WalkAndLook()
    {
        var t = Walker().transform;
        Run(1, KeyCode.W);
        Run(1, KeyCode.A);
        Assert.Equal("(0.2, 1.6, -0.2)", t.position.ToString());
        (Input.axes["Input_Axis_Mouse_X"], Input.axes["Input_Axis_Mouse_Y"]) = (30, 20);
        Run(1);
        Assert.Equal("(20, -30, 0)", t.localEulerAngles.ToString());
        Run(1, KeyCode.Space);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        Run(1, KeyCode.Escape);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void RunningHeightTiltAndFocus()
    {
        var t = Walker().transform;
        Input.axes["Input_Axis_Mouse_Y"] = 100;
        Run(1);
        Assert.Equal("(75, 0, 0)", t.localEulerAngles.ToString());
        Input.axes["Input_Axis_Mouse_Y"] = -300;
        Run(1, KeyCode.S, KeyCode.LeftShift);
        Assert.Equal("(-75, 0, 0)", t.localEulerAngles.ToString());
        Run(1, KeyCode.D, KeyCode.LeftShift);
        Assert.Equal("(-0.4, 1.6, 0.1)", t.position.ToString());
        Run(1, KeyCode.Space);
        Application.isFocused = false;
        Run(1);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Run(1, KeyCode.Space);
        Assert.True(Cursor.visible);
    }

    (Transform player, Transform part) Grabbing()
    {
        var player = new GameObject("player");
        player.AddComponent<PlayerInteractionEngine>();
        player.AddComponent<InteractorFacade>();
        var facade = Make(0, 0, 2).AddComponent<InteractableFacade>();
        facade.Grabbed.AddListener(i => log.Add("grabbed by " + i.gameObject.name));
        facade.Ungrabbed.AddListener(i => log.Add("released by " + i.gameObject.name));
        var part = Make(0, 0, 0, Make(0, 0, 0, facade.transform).transform);
        Sphere(part);
        return (player.transform, part.transform);
    }

    [Fact]
    public void GrabAndCarry()
    {
        var (player, part) = Grabbing();
        Run(1);
        Assert.Empty(log);
        Run(1, KeyCode.Return);
        player.position = new Vector3(1, 0, 0);
        Run(1);
        Assert.Equal(new[] { "grabbed by player" }, log);
        Assert.Equal("(1, 0, 0)", part.position.ToString());
    }

    [Fact]
    public void NothingToGrabAndRelease()
    {
        var (player, part) = Grabbing();
        player.localEulerAngles = new Vector3(0, 90, 0);
        Run(1, KeyCode.Return);
        player.localEulerAngles = Vector3.zero;
        var body = part.parent;
        part.parent = body.parent;
        Run(1, KeyCode.Return);
        Assert.Empty(log);
        part.parent = body;
        Run(1, KeyCode.Return);
        Run(1, KeyCode.LeftControl);
        player.position = new Vector3(2, 0, 0);
        Run(1);
        Assert.Equal(new[] { "grabbed by player", "released by player" }, log);
        Assert.Equal("(0, 0, 0)", part.position.ToString());
    }

    [Fact]
    public void FakeTeleportOnEveryCameraEntry()
    {
        var gate = Make();
        Sphere(gate, true);
        gate.AddComponent<FakeTeleportSystem>().fakeTeleportation = Logged("teleported");
        var (camera, other) = (Make(5), Make(-5));
        camera.tag = "MainCamera";
        Sphere(camera);
        Sphere(other);
        foreach (var (o, x) in new[] { (camera, 0f), (camera, 5), (camera, 0), (other, 0) })
        {
            o.transform.position = new Vector3(x, 0, 0);
            Run(1);
        }
        Assert.Equal(new[] { "teleported", "teleported" }, log);
    }

    [Fact]
    public void NarrationWaitsForReadyAfterEachEvent()
    {
        var o = Make();
        var source = o.AddComponent<AudioSource>();
        o.AddComponent<CustomEventHolder>().events = new[] { new CustomEventHolder.EventStruct { eventName = "intro done", trigerEvent = Logged("intro done") } };
        var handler = o.AddComponent<AudioHandler>();
        handler.audioClips = new[] {
            new AudioHandler.AudioPart { audioClip = Clip("intro"), fireEvent = true, eventName = "intro done" },
            new AudioHandler.AudioPart { audioClip = Clip("outro") } };
        Run(2);
        Assert.Null(source.clip);
        handler.SetAudioReady(true);
        Run(1);
        Assert.Equal("intro", source.clip.name);
        Run(10);
        Assert.Equal(("intro", false), (source.clip.name, source.isPlaying));
        Assert.Equal(new[] { "intro done" }, log);
        handler.SetAudioReady(true);
        Run(1);
        Assert.True(source.isPlaying && source.clip.name == "outro");
        Run(10);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void NarrationWithoutParts()
    {
        var o = Make();
        var source = o.AddComponent<AudioSource>();
        o.AddComponent<AudioHandler>().SetAudioReady(true);
        Run(2);
        Assert.Null(source.clip);
    }

    [Fact]
    public void NamedEventsFireInOrder()
    {
        var holder = Make().AddComponent<CustomEventHolder>();
        holder.events = new[] { "x0", "y1", "x2" }.Select(n => new CustomEventHolder.EventStruct { eventName = n[..1], trigerEvent = Logged(n) }).ToArray();
        holder.FireEvent("x");
        holder.FireEvent("z");
        Assert.Equal(new[] { "x0", "x2" }, log);
    }

    [Fact]
    public void EventOneSecondAfterClip()
    {
        var o = Make();
        var source = o.AddComponent<AudioSource>();
        var watcher = o.AddComponent<ConicalAudioEventSystem>();
        (watcher.aSource, watcher.hasMultipleAudioClips) = (source, true);
        watcher.aClips = new[] { Clip("a"), Clip("b") };
        watcher.animEvent = Logged("event");
        source.clip = watcher.aClips[1];
        Run(12);
        source.Play();
        Run(12);
        Assert.Empty(log);
        Run(10);
        Assert.Equal(new[] { "event" }, log);
        Assert.False(watcher.enabled);
        source.Play();
        Run(20);
        Assert.Single(log);
    }

    [Fact]
    public void ForwardedEvents()
    {
        var hall = Make().AddComponent<ConicalEventSystem>();
        (hall.animEvent, hall.secondaryAnimEvent) = (Logged("anim"), Logged("secondary"));
        hall.CallSecondaryEvent();
        hall.CallEvent();
        Assert.Equal(new[] { "secondary", "anim" }, log);
    }

    [Fact]
    public void SelectorPlaysChosenClip()
    {
        var o = Make();
        var source = o.AddComponent<AudioSource>();
        var selector = o.AddComponent<ConicalAudioSelector>();
        Run(1);
        selector.SelectAndPlayAudio(Clip("old"));
        Run(2);
        selector.SelectAndPlayAudio(Clip("new"));
        Run(2);
        Assert.Equal(("new", true), (source.clip.name, source.isPlaying));
    }

    [Fact]
    public void MusicInOrderOrFixed()
    {
        var songs = new[] { Clip("0"), Clip("1"), Clip("2") };
        var swapper = Make().AddComponent<MusicSwapper>();
        var fixedSong = Make().AddComponent<MusicSwapper>();
        (swapper.aSource, swapper.songs) = (Make().AddComponent<AudioSource>(), songs);
        (fixedSong.aSource, fixedSong.songs, fixedSong.selectSong, fixedSong.selectedSong) = (Make().AddComponent<AudioSource>(), songs, true, 2);
        Run(1);
        var played = "";
        for (int i = 0; i < 4; i++) { swapper.ChangeSong(); played += swapper.aSource.clip.name; }
        fixedSong.ChangeSong();
        Assert.Equal("0120", played);
        Assert.Equal(("2", true), (fixedSong.aSource.clip.name, fixedSong.aSource.isPlaying));
    }

    [Fact]
    public void ButtonLightOnOwnCopies()
    {
        var shared = new Material();
        shared.SetFloat("_NormalEmmisionAMT", 0.5f);
        var other = Paint(Make(), shared);
        var button = Make();
        var renderer = Paint(button, shared);
        button.AddComponent<ConicalButtonLightSwitcher>().StartOn = true;
        Run(1);
        Assert.Equal(1, renderer.material.GetFloat("_NormalEmmisionAMT"));
        button.GetComponent<ConicalButtonLightSwitcher>().TurnOff();
        Assert.Equal((0f, 0.5f), (renderer.material.GetFloat("_NormalEmmisionAMT"), other.material.GetFloat("_NormalEmmisionAMT")));
    }

    [Fact]
    public void LightProgressClampsAndLightsTitles()
    {
        var light = Make();
        var material = Paint(light).material;
        var animator = light.AddComponent<LightShaderAnimator>();
        animator.initialValue = 0.2f;
        animator.sectionTitles = new[] { Paint(Make()), Paint(Make()) };
        Run(1);
        animator.ChangeSpeed(10);
        animator.ChangeProgressIncrease(0.25f);
        animator.AnimateLightToPossition(0.6f);
        var steps = "";
        for (int i = 0; i < 3; i++) { Run(1); steps += material.GetFloat("_LightProgress") + " "; }
        Assert.Equal("0.45 0.6 0.6 ", steps);
        Assert.Equal(0, animator.sectionTitles[1].material.GetFloat("_ColorTransition"));
        animator.AnimateLightToPossition(0.7f);
        Run(2);
        Assert.All(animator.sectionTitles, t => Assert.Equal(1.05f, t.material.GetFloat("_ColorTransition")));
    }

    [Fact]
    public void ButtonCollisionsOnlyWhileTaggedAndAboveLimit()
    {
        var button = Make(0, 1);
        var behaviour = button.AddComponent<ConicalButtonBehaviour>();
        (behaviour.limit, behaviour.label) = (0.5f, Make().AddComponent<Text>());
        Sphere(button);
        var body = button.AddComponent<Rigidbody>();
        var crate = Make(0, 1, 5);
        crate.tag = "Conical Collision";
        Sphere(crate);
        var states = "";
        foreach (var (x, tag, y) in new[] { (5f, "Untagged", 1f), (0f, "Conical Collision", 1), (0, "Untagged", 1), (0, "Conical Collision", 1), (5, "Conical Collision", 1), (0, "Conical Collision", 0.5f) })
        {
            (crate.transform.position, crate.tag, button.transform.localPosition) = (new Vector3(0, y, x), tag, new Vector3(0, y, 0));
            Run(1);
            states += body.detectCollisions ? 1 : 0;
        }
        Assert.Equal("110100", states);
        Assert.Equal("0.5", behaviour.label.text);
    }

    [Fact]
    public void DriveDisabledAtStart()
    {
        var drawer = Make();
        var drive = drawer.AddComponent<DirectionalDriveFacade>();
        drawer.AddComponent<DirectionalDriveDisabler>();
        Run(1);
        Assert.False(drive.enabled);
    }
}

// The engine's part: builds the tour's scene in code, then runs one frame of 0.1 s for each line of
// standard input (the keys held, and optionally "mouse DX DY") and prints the scene after it.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VRTK.Prefabs.Interactions.Controllables;
using VRTK.Prefabs.Interactions.Interactables;
using VRTK.Prefabs.Interactions.Interactors;

GameObject Place(string name, float x, float y, float z, Transform parent = null)
{
    var o = new GameObject(name);
    (o.transform.parent, o.transform.localPosition) = (parent, new Vector3(x, y, z));
    return o;
}
void Sphere(GameObject o, float radius, bool trigger)
{
    var c = o.AddComponent<Collider>();
    (c.radius, c.isTrigger) = (radius, trigger);
}
AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
Renderer Paint(GameObject o)
{
    var r = o.AddComponent<Renderer>();
    r.sharedMaterials = new[] { new Material() };
    return r;
}

var player = Place("Player", 0, 1.6f, 0);
player.tag = "MainCamera";
var motion = player.AddComponent<PlayerMotionEngine>();
(motion.walkSpeed, motion.runSpeed, motion.headRSpeed) = (2, 4, 1);
player.AddComponent<PlayerInteractionEngine>();
player.AddComponent<InteractorFacade>();
player.AddComponent<Rigidbody>();
Sphere(player, 0.3f, true);

var crate = Place("Crate", 0, 0, 3);
var facade = crate.AddComponent<InteractableFacade>();
facade.Grabbed.AddListener(i => Console.WriteLine("grabbed by " + i.gameObject.name));
facade.Ungrabbed.AddListener(i => Console.WriteLine("released by " + i.gameObject.name));
var part = Place("Crate part", 0, 1.6f, 0, Place("Crate body", 0, 0, 0, crate.transform).transform);
part.tag = "Conical Collision";
Sphere(part, 0.3f, false);

var music = Place("Music", 0, 0, 0);
var musicSource = music.AddComponent<AudioSource>();
var swapper = music.AddComponent<MusicSwapper>();
(swapper.aSource, swapper.songs) = (musicSource, new[] { Clip("song 1", 60), Clip("song 2", 60), Clip("song 3", 60) });

var light = Paint(Place("Light", 0, 3, 0));
var lightAnimator = light.gameObject.AddComponent<LightShaderAnimator>();
lightAnimator.sectionTitles = new[] { Paint(Place("Title 1", 0, 3, 1)), Paint(Place("Title 2", 0, 3, 2)) };

var label = Place("Label", 1.5f, 2, 0).AddComponent<Text>();
var button = Place("Button", 1.5f, 1.6f, 0);
var buttonBehaviour = button.AddComponent<ConicalButtonBehaviour>();
(buttonBehaviour.limit, buttonBehaviour.label) = (1, label);
Sphere(button, 0.3f, false);
var buttonBody = button.AddComponent<Rigidbody>();
var buttonRenderer = Paint(button);
var buttonLight = button.AddComponent<ConicalButtonLightSwitcher>();

var drawer = Place("Drawer", -2, 1, 0);
var drive = drawer.AddComponent<DirectionalDriveFacade>();
drawer.AddComponent<DirectionalDriveDisabler>().directionalDrive = drawer.AddComponent<DirectionalDrive>();

var hall = Place("Hall", 0, 0, 0).AddComponent<ConicalEventSystem>();
var chime = Clip("chime", 0.3f);
var selector = Place("Selector", 0, 0, 0);
var selectorSource = selector.AddComponent<AudioSource>();
var audioSelector = selector.AddComponent<ConicalAudioSelector>();
var watcher = selector.AddComponent<ConicalAudioEventSystem>();
(watcher.aSource, watcher.aClip) = (selectorSource, chime);
watcher.animEvent.AddListener(hall.CallSecondaryEvent);

var narrator = Place("Narrator", 0, 0, 0);
var narratorSource = narrator.AddComponent<AudioSource>();
var introDone = new UnityEvent();
introDone.AddListener(hall.CallEvent);
introDone.AddListener(() => audioSelector.SelectAndPlayAudio(chime));
narrator.AddComponent<CustomEventHolder>().events = new[] {
    new CustomEventHolder.EventStruct { eventName = "intro done", trigerEvent = introDone } };
var handler = narrator.AddComponent<AudioHandler>();
handler.audioClips = new[] {
    new AudioHandler.AudioPart { audioName = "intro", audioClip = Clip("intro", 0.5f), fireEvent = true, eventName = "intro done" },
    new AudioHandler.AudioPart { audioName = "outro", audioClip = Clip("outro", 0.5f) } };

hall.animEvent.AddListener(() => lightAnimator.ChangeSpeed(10));
hall.animEvent.AddListener(() => lightAnimator.ChangeProgressIncrease(0.25f));
hall.animEvent.AddListener(() => lightAnimator.AnimateLightToPossition(0.5f));
hall.secondaryAnimEvent.AddListener(() => lightAnimator.AnimateLightToPossition(1));
hall.secondaryAnimEvent.AddListener(buttonLight.TurnOn);
hall.secondaryAnimEvent.AddListener(() => handler.SetAudioReady(true));

var teleport = Place("Teleport", 0, 1.6f, -3);
Sphere(teleport, 0.5f, true);
var fakeTeleport = teleport.AddComponent<FakeTeleportSystem>();
fakeTeleport.fakeTeleportation.AddListener(() => Console.WriteLine("teleported"));
fakeTeleport.fakeTeleportation.AddListener(() => handler.SetAudioReady(true));
fakeTeleport.fakeTeleportation.AddListener(swapper.ChangeSong);

string Playing(AudioSource s) => (s.clip?.name ?? "none") + (s.isPlaying ? " playing" : " stopped");
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int mouse = Array.FindIndex(words, w => w.Equals("mouse", StringComparison.OrdinalIgnoreCase));
    Input.axes["Input_Axis_Mouse_X"] = mouse < 0 ? 0 : float.Parse(words[mouse + 1]);
    Input.axes["Input_Axis_Mouse_Y"] = mouse < 0 ? 0 : float.Parse(words[mouse + 2]);
    Input.Hold(words.Take(mouse < 0 ? words.Length : mouse).Select(w => Enum.Parse<KeyCode>(w, true)).ToArray());
    Engine.Frame(0.1f);
    Console.WriteLine($"t={Time.time:0.0} player {player.transform.position} angles {player.transform.localEulerAngles}"
        + $" cursor {Cursor.lockState}{(Cursor.visible ? " shown" : " hidden")} crate {part.transform.position}"
        + $" | music {Playing(musicSource)}, narrator {Playing(narratorSource)}, selector {Playing(selectorSource)}"
        + $" | light {light.material.GetFloat("_LightProgress"):0.##}"
        + $" titles {string.Join("/", lightAnimator.sectionTitles.Select(t => t.material.GetFloat("_ColorTransition")))}"
        + $" | button {buttonRenderer.material.GetFloat("_NormalEmmisionAMT")} label {label.text} detectCollisions {buttonBody.detectCollisions}"
        + $" | drive {(drive.enabled ? "enabled" : "disabled")}");
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// The host's part: Unity would load the scripts from its scenes; this registers the four scenes,
// loads "Start" and plays the game through as a user would, printing what the screen shows whenever
// it changes, and the log lines as they come.
const float step = 0.1f;
string shown = null;
float yaw = 0;

Scenes.Register();
Application.LoadLevel("Start");
Play(step);
GameObject.Find("enter").GetComponent<StartLoad>().EnterNext();
Play(step);
GameObject.Find("intro").GetComponent<Intro>().StartLoad();
Play(step);
while (Application.loadedLevelName == "Ani") Play(step);
Play(1);
Console.WriteLine("-- into the show trigger, then the gaze on start");
GameObject.Find("camera").transform.position = Scenes.gazePoint;
Play(step);
Look(Scenes.StartYaw, 3.1f);
Play(20);
Console.WriteLine("-- hits: money and combos, as the hit logic would set them");
GameObject.Find("camera").GetComponent<Player>().money = 1200000;
GameObject.Find("GlobalScripts").GetComponent<GlobalScripts>().combos = 35;
Play(80);
Console.WriteLine("-- the gaze on shai, then on restart");
Look(Scenes.ShaiYaw, 3.1f);
Look(Scenes.RestartYaw, 3.1f);
Play(1);

// Turns the mouse to that yaw and holds the gaze there.
void Look(float target, float seconds)
{
    Input.axes["Mouse X"] = target - yaw;
    yaw = target;
    Play(step);
    Input.axes.Clear();
    Play(seconds - step);
}

// Plays that many seconds of frames; prints the screen each time it changes.
void Play(float seconds)
{
    for (float t = 0; t < seconds - step / 2; t += step)
    {
        Engine.Frame(step);
        Transform[] scene = Object.FindObjectsOfType<Transform>();
        string texts = string.Join(" ", Object.FindObjectsOfType<Text>().Where(x => x.text != "").Select(x => x.gameObject.name + "=\"" + x.text + "\""));
        string images = string.Join(" ", scene.Where(o => o.GetComponent<Image>() != null || o.gameObject.name.StartsWith("ending")).Select(o => o.gameObject.name));
        string reticles = string.Join(" ", GUI.drawn.Select(d => d.texture.name + "@(" + (d.rect.x + d.rect.width / 2) + "," + (d.rect.y + d.rect.height / 2) + ")"));
        string screen = "[" + Application.loadedLevelName + "] " + texts + " | shown: " + images + " | reticles: " + reticles;
        if (screen != shown) Console.WriteLine(screen + " | bullets: " + scene.Count(o => o.gameObject.name == "bullet(Clone)"));
        shown = screen;
    }
}

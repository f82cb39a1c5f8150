// The start: lays out the scene, runs frames of Scene.FrameTime and reads typed commands in place
// of the gamepads, one a line, until the end of input.
using System;
using System.Globalization;
using UnityEngine;

const string help = "commands: press BUTTON (A_1, A_2, B_1, B_2) | axis AXIS VALUE (L_XAxis_1 1) | wait SECONDS | gui | scene";
// Loader must be set before any frame runs, because a level load inside Host.Step clears the scene
// and calls Loader to lay it out again.
Host.Loader = Scene.Load;
Scene.Load();
Console.WriteLine(help);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    float value = 0;
    // The number is read from the last word, using the invariant culture so that "0.5" parses
    // under any locale. A failed parse gives false and leaves value at 0.
    bool number = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    // A press only marks the button for the next frame, so it takes effect at the next wait. A
    // wrong word count or a bad number falls through to the help text.
    if (words.Length == 0) continue;
    else if (words[0] == "press" && words.Length == 2) Host.Press(words[1]);
    else if (words[0] == "axis" && words.Length == 3 && number) Host.SetAxis(words[1], value);
    else if (words[0] == "wait" && words.Length == 2 && number) Scene.Run(value);
    else if (line.Trim() == "gui")
    {
        Console.WriteLine("state: " + GameObject.Find("ScriptObject").GetComponent<GameManager>().currentGamestate);
        // Drawn holds what OnGUI recorded during the last frame run, because the list is cleared
        // before each frame's OnGUI calls.
        foreach (string drawn in Host.Drawn) Console.WriteLine("  " + drawn);
    }
    else if (line.Trim() == "scene")
        foreach (GameObject o in Host.Scene)
        {
            PlayerController player = o.GetComponent<PlayerController>();
            // Players are listed even when inactive, as when dead, and are marked out of play;
            // other inactive objects are skipped.
            if (!o.activeInHierarchy && player == null) continue;
            string text = o.name + " " + o.transform.position + (o.activeInHierarchy ? "" : " (out of play)");
            GUITexture screen = o.GetComponent<GUITexture>();
            if (screen != null) text += string.Format(" texture {0} alpha {1:0.00}", screen.texture == null ? "none" : screen.texture.name, screen.color.a);
            if (o.renderer != null) text += " texture " + (o.renderer.material.mainTexture == null ? "none" : o.renderer.material.mainTexture.name);
            if (o.GetComponent<AudioSource>() != null) text += string.Format(" volume {0:0.00}", o.GetComponent<AudioSource>().volume);
            if (player != null) text += " isDead " + player.isDead;
            Console.WriteLine("  " + text);
        }
    else Console.WriteLine(help);
}

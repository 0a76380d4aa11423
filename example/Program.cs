using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

// The start: loads "Menu", then plays a line of standard input at a time (see README.md) and
// prints what a screen would show.
Scenes.Register();
Engine.Load("Menu");
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var frames = 1;
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        var axis = word.Split('=');
        if (axis.Length == 2)
        {
            Input.axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
        }
        else if (int.TryParse(word, out var count))
        {
            frames = count;
        }
        else
        {
            Input.buttonsDown.Add(word);
        }
    }
    for (var i = 0; i < frames && !Application.hasQuit; i++)
    {
        Engine.RunFrame();
    }
    Input.axes.Clear();
    Show();
}

static void Show()
{
    var player = UnityEngine.Object.FindObjectOfType<Player>();
    if (player == null)
    {
        Console.WriteLine($"frame {Time.frameCount} Menu");
        return;
    }
    var flags = new[] { "isGrounded", "isInWater", "isInCave", "isInPit", "isFlipped", "isProtected", "isSurfing", "isDead" }
        .Where(flag => (bool)typeof(Player).GetField(flag).GetValue(player));
    var shield = player.transform.FindChild("Shield").gameObject.activeSelf ? " Shield shown" : "";
    var monster = UnityEngine.Object.FindObjectOfType<Monster>().transform;
    var camera = UnityEngine.Object.FindObjectOfType<Camera>();
    Console.WriteLine($"frame {Time.frameCount} Main | player {player.transform.position} {string.Join(" ", flags)}{shield}");
    Console.WriteLine($"  monster {monster.position} angle {monster.rotation.angle:0} | camera {camera.transform.position}"
        + $" vignette {camera.GetComponent<VignetteAndChromaticAberration>().intensity:0.00}");
    foreach (var copy in Engine.objects.Where(o => o.name.EndsWith("(Clone)")))
    {
        var sound = copy.GetComponent<AudioSource>()?.isPlaying == true ? " sound playing" : "";
        var alpha = copy.GetComponent<SpriteRenderer>() is { } sprite ? $" alpha {sprite.color.a:0.00}" : "";
        Console.WriteLine($"  {copy.name} {copy.transform.position}{sound}{alpha}");
    }
    foreach (var rock in Engine.objects.Where(o => o.GetComponent<Rock>() != null))
    {
        Console.WriteLine($"  rock {rock.transform.position}");
    }
}

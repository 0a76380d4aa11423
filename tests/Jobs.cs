using UnityEngine;
using Xunit;

// The engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start's own scenes, presses buttons, runs frames and checks what a user sees.
public class Jobs
{
    private static void Load(string scene)
    {
        Scenes.Register();
        Input.axes.Clear();
        Application.hasQuit = false;
        Engine.Load(scene);
    }

    private static void Run(int frames, params string[] buttons)
    {
        Input.buttonsDown.UnionWith(buttons);
        for (var i = 0; i < frames; i++)
        {
            Engine.RunFrame();
        }
    }

    [Fact]
    public void StartMenuLoadsMainAsynchronouslyAndCancelQuits()
    {
        Load("Menu");
        Run(1, "Start");
        Assert.Null(Object.FindObjectOfType<Player>());
        Run(1);
        Assert.NotNull(Object.FindObjectOfType<Player>());

        Load("Menu");
        Run(1, "Cancel");
        Assert.True(Application.hasQuit);
    }
}

using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the start's own scenes, presses buttons, runs frames and checks what a user sees.
public class Jobs
{
    private Player _player;
    private Monster _monster;

    private Vector3 At => _player.transform.position;
    private Rigidbody2D Body => _player.GetComponent<Rigidbody2D>();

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

    // "Main" after its first frame, with the monster's chances at 0 until a test sets them.
    private void Main()
    {
        Load("Main");
        _player = Object.FindObjectOfType<Player>();
        _monster = Object.FindObjectOfType<Monster>();
        _monster.spittingProbability = 0f;
        _monster.thunderProbability = 0f;
        Run(1);
    }

    private void Put(float x, float y) => _player.transform.position = new Vector2(x, y);

    // The monster calls thunder on the player running in the water: a warning now, the bolt in 1 s.
    private void CallThunder()
    {
        Main();
        Put(11f, 0.5f);
        _monster.lastThunder = 6f;
        _monster.thunderProbability = 1f;
        Run(1);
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

    [Fact]
    public void PlayerRunsAndSurfingHalvesTheRunOnLand()
    {
        Main();
        var x = At.x;
        Run(10);
        Assert.Equal(x + 1f, At.x, 3);
        Run(1, "Surf");
        x = At.x;
        Run(10);
        Assert.Equal(x + 0.5f, At.x, 3);
    }

    [Fact]
    public void CameraFollowsThePlayerAtItsOffset()
    {
        Main();
        Run(10, "Jump");
        var camera = Object.FindObjectOfType<Camera>().transform.position;
        Assert.Equal((At.x + 1.5f, At.y, -10f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void JumpThenDoubleJumpThenNothingUntilLanding()
    {
        Main();
        Assert.True(_player.isGrounded);
        // Update keeps each press for the next physics step.
        Run(1, "Jump");
        Run(1, "Jump");
        Assert.Equal(0.7f * 60f * 0.02f / 0.1f - 9.81f * 0.02f, Body.velocity.y, 3);
        var velocity = Body.velocity.y;
        Run(1, "Jump");
        Assert.Equal(velocity + 0.5f * 60f * 0.02f / 0.1f - 9.81f * 0.02f, Body.velocity.y, 3);
        velocity = Body.velocity.y;
        Run(1);
        Assert.Equal(velocity - 9.81f * 0.02f, Body.velocity.y, 3);
        Run(200);
        Assert.True(_player.isGrounded);
        Assert.Equal(0.5f, At.y, 3);
    }

    [Fact]
    public void FlipFallsUpToTheCeilingWhereJumpPushesDownAndFlipAgainBringsItBack()
    {
        Main();
        Run(1, "Flip");
        Run(100);
        Assert.True(_player.isFlipped && _player.isGrounded);
        Assert.Equal(11.5f, At.y, 3);
        Run(1, "Jump");
        Run(1);
        Assert.True(Body.velocity.y < -8f);
        Run(1, "Flip");
        Run(150);
        Assert.False(_player.isFlipped);
        Assert.Equal(0.5f, At.y, 3);
    }

    [Fact]
    public void ShieldShowsAndProtectsForOneAndAHalfSeconds()
    {
        Main();
        var shield = _player.transform.FindChild("Shield").gameObject;
        Run(1, "Shield");
        Assert.True(_player.isProtected && shield.activeSelf);
        Run(74);
        Assert.True(_player.isProtected);
        Run(1);
        Assert.False(_player.isProtected || shield.activeSelf);
    }

    [Fact]
    public void ShotRemovesTheRockThatStopsThePlayerAndGoesTenUnitsOn()
    {
        Main();
        Put(28f, 0.5f);
        Run(20);
        Assert.Equal(29f, At.x, 3);
        Run(1, "FireTK");
        var shot = GameObject.FindWithTag("PlayerProjectile").transform;
        Assert.Equal(29f, shot.position.x, 3);
        Run(1);
        Assert.Equal(29.3f, shot.position.x, 3);
        Run(5);
        Assert.Null(GameObject.FindWithTag("Rock"));
        Run(5);
        Assert.True(At.x > 29.5f);
        Run(30);
        Assert.Null(GameObject.FindWithTag("PlayerProjectile"));
    }

    [Fact]
    public void WaterPullsDownUnlessSurfingPushesUpAndRightUntilLeft()
    {
        Main();
        Put(12f, 2f);
        Run(2);
        Assert.True(_player.isInWater);
        Assert.Equal(-2 * 9.81f * 0.02f - 4 * 4f * 0.02f / 0.1f, Body.velocity.y, 3);
        Run(1, "Surf");
        var velocity = Body.velocity;
        Run(1);
        Assert.Equal(velocity.x + 2f * 0.02f / 0.1f, Body.velocity.x, 3);
        Assert.Equal(velocity.y + 4f * 0.02f / 0.1f - 9.81f * 0.02f, Body.velocity.y, 3);
        Put(25f, 0.5f);
        Run(1);
        Assert.False(_player.isInWater);
    }

    [Fact]
    public void CaveFloatsThePlayerUnderControlCentresTheCameraAndLeavingRestoresFlippedGravity()
    {
        Main();
        Put(41f, 0.5f);
        Run(1);
        Assert.True(_player.isInCave);
        _monster.spittingProbability = 1f;
        Input.axes["Horizontal"] = 1f;
        Input.axes["Vertical"] = 1f;
        var start = At;
        Run(10, "Jump", "Flip");
        Input.axes.Clear();
        Assert.Equal(start.x + 0.8f, At.x, 3);
        Assert.Equal(start.y + 0.8f, At.y, 3);
        Assert.Null(GameObject.FindWithTag("MonsterProjectile"));
        var camera = Object.FindObjectOfType<Camera>();
        var vignette = camera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        Assert.Equal(At.x, camera.transform.position.x, 3);
        Assert.InRange(vignette.intensity, 0.2f, 0.7f);

        _monster.spittingProbability = 0f;
        Put(52f, At.y);
        Run(1);
        Assert.False(_player.isInCave);
        Assert.Equal(-1f, Body.gravityScale);
        Run(100);
        Assert.InRange(vignette.intensity, 0f, 0.01f);
        Assert.Equal((1.5f, 0f), (camera.offset.x, camera.offset.y));
    }

    [Fact]
    public void PitHalvesGravityAndDropsTheMonsterThenLeavingRestoresTheChase()
    {
        Main();
        Put(61f, 0.5f);
        Run(1);
        var monster = _monster.transform;
        Assert.True(_player.isInPit);
        Assert.Equal(0.5f, Body.gravityScale);
        Assert.Equal((At.x, At.y + 10f, -90f), (monster.position.x, monster.position.y, monster.rotation.angle));
        _monster.spittingProbability = 1f;
        Input.axes["Horizontal"] = 1f;
        var start = At;
        var fall = monster.position;
        Run(1);
        Input.axes.Clear();
        Assert.Equal(3f, Body.velocity.x, 3);
        Assert.Equal(start.x + 0.08f + 3f * 0.02f, At.x, 3);
        Assert.Equal(fall.x, monster.position.x, 3);
        Assert.Equal(fall.y - 0.08f, monster.position.y, 3);
        Assert.Null(GameObject.FindWithTag("MonsterProjectile"));

        _monster.spittingProbability = 0f;
        Put(72f, 0.5f);
        Run(1);
        Assert.False(_player.isInPit);
        Assert.Equal(1f, Body.gravityScale);
        var chase = monster.position.x;
        Run(1);
        Assert.Equal(chase + 0.1f, monster.position.x, 3);
        Assert.Equal(At.y, monster.position.y, 3);
    }

    [Fact]
    public void TouchingTheMonsterKillsAndMainLoadsAgainWhileSpitAndStartRestartAtOnce()
    {
        Main();
        _monster.transform.position = new Vector2(At.x - 1.45f, At.y);
        Run(1);
        var dead = _player;
        Assert.True(dead.isDead);
        Assert.False(_monster.spitProjectile.activeSelf || _monster.thunder.activeSelf);
        Assert.Same(dead, Object.FindObjectOfType<Player>());
        Run(1);
        Assert.NotSame(dead, Object.FindObjectOfType<Player>());

        Main();
        Object.Instantiate(_monster.spitProjectile, At, Quaternion.identity);
        Run(1, "Start");
        Assert.True(_player.isDead);
        Assert.NotSame(_player, Object.FindObjectOfType<Player>());
    }

    [Fact]
    public void MonsterChasesOnThePlayersHeightAndSpitsAlongItsTilt()
    {
        Main();
        var monster = _monster.transform;
        var x = monster.position.x;
        Put(At.x, 3f);
        Run(1);
        Assert.Equal((x + 0.1f, 3f), (monster.position.x, monster.position.y));
        _monster.spittingProbability = 1f;
        Run(1);
        _monster.spittingProbability = 0f;
        var spit = GameObject.FindWithTag("MonsterProjectile").transform;
        var start = spit.position;
        Assert.Equal((monster.position.x + 2f, monster.position.y), (start.x, start.y));
        Assert.InRange(spit.rotation.angle, -45f, 45f);
        var tilt = spit.rotation.angle * Math.PI / 180;
        Run(1);
        Assert.Equal(start.x + 0.3 * Math.Cos(tilt), spit.position.x, 3);
        Assert.Equal(start.y + 0.3 * Math.Sin(tilt), spit.position.y, 3);
        spit.position.x = start.x + 99.9f;
        Run(1);
        Assert.Null(GameObject.FindWithTag("MonsterProjectile"));
    }

    [Fact]
    public void ThunderWarnsAboveThePlayerThenABoltSoundsBelowItAndSlowsItInWater()
    {
        CallThunder();
        Run(1);
        var warning = Object.FindObjectOfType<ThunderWarning>();
        Assert.Equal((At.x, At.y + 3.5f), (warning.transform.position.x, warning.transform.position.y));
        Assert.Equal(0.55f, warning.GetComponent<SpriteRenderer>().color.a, 3);
        Run(48);
        Assert.Null(GameObject.FindWithTag("MonsterThunder"));
        Run(1);
        var bolt = GameObject.FindWithTag("MonsterThunder");
        Assert.Equal((At.x, At.y - 0.5f), (bolt.transform.position.x, bolt.transform.position.y));
        Assert.True(bolt.GetComponent<AudioSource>().isPlaying);
        Run(1);
        var x = At.x;
        Run(2);
        Assert.Equal(x + 2 * 0.0505f, At.x, 3);
        Assert.NotNull(Object.FindObjectOfType<ThunderWarning>());
        Run(50);
        Assert.Null(Object.FindObjectOfType<ThunderWarning>());
    }

    [Fact]
    public void ShieldRemovesTheWarningAtOnceAndTheBoltLeavesTheSpeedAlone()
    {
        CallThunder();
        Run(1, "Shield");
        Assert.Null(Object.FindObjectOfType<ThunderWarning>());
        Run(49);
        Assert.NotNull(GameObject.FindWithTag("MonsterThunder"));
        var x = At.x;
        Run(3);
        Assert.Equal(x + 0.3f, At.x, 3);
    }
}

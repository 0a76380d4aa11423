using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

// The host's part that Unity's scene files would play: the objects of "Menu" and "Main".
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Menu"] = () => new GameObject("Menu").AddComponent<StartMenu>();
        Engine.scenes["Main"] = BuildMain;
    }

    private static void BuildMain()
    {
        Console.WriteLine("-- scene Main loaded");
        new GameObject("Manager").AddComponent<Manager>();

        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().offset = new Vector2(1.5f, 0f);
        camera.AddComponent<VignetteAndChromaticAberration>();

        var player = Box(new GameObject("Player"), "Player", 0f, 0.5f, 1f, 1f);
        player.AddComponent<Rigidbody2D>().mass = 0.1f;
        var shot = Box(GameObject.Prefab("Shot"), "PlayerProjectile", 0f, 0f, 0.2f, 0.2f);
        shot.AddComponent<PlayerProjectile>();
        shot.AddComponent<Rigidbody2D>().gravityScale = 0f;
        player.AddComponent<Player>().projectile = shot;
        var shield = new GameObject("Shield");
        shield.transform.parent = player.transform;
        shield.SetActive(false);

        var monster = Box(new GameObject("Monster"), "Monster", -8f, 0.5f, 2f, 2f);
        monster.AddComponent<SpriteRenderer>().size = new Vector2(2f, 2f);
        var spit = Box(GameObject.Prefab("Spit"), "MonsterProjectile", 0f, 0f, 0.3f, 0.3f, true);
        spit.AddComponent<MonsterProjectile>();
        var thunder = Box(GameObject.Prefab("Thunder"), "MonsterThunder", 0f, 0f, 0.5f, 2f, true);
        thunder.AddComponent<AudioSource>();
        var flash = GameObject.Prefab("Warning");
        flash.AddComponent<SpriteRenderer>().color = new Color(1f, 1f, 0f, 0.5f);
        flash.AddComponent<ThunderWarning>();
        var monsterControl = monster.AddComponent<Monster>();
        monsterControl.spitProjectile = spit;
        monsterControl.thunder = thunder;
        monsterControl.flash = flash;

        // The floor's top is y = 0 and the ceiling's underside y = 12, from x = -50 to 350.
        Box(new GameObject("Floor"), "Ground", 150f, -0.5f, 400f, 1f);
        Box(new GameObject("Ceiling"), "Ground", 150f, 12.5f, 400f, 1f);
        Box(new GameObject("Water"), "ZoneWater", 15f, 1.5f, 10f, 3f, true);
        Box(new GameObject("Rock"), "Rock", 30f, 1f, 1f, 2f).AddComponent<Rock>();
        Box(new GameObject("Cave"), "ZoneCave", 45f, 6f, 10f, 12f, true);
        Box(new GameObject("Pit"), "ZonePit", 65f, 6f, 10f, 12f, true);
    }

    private static GameObject Box(GameObject box, string tag, float x, float y, float width, float height,
        bool isTrigger = false)
    {
        box.tag = tag;
        box.transform.position = new Vector2(x, y);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return box;
    }
}

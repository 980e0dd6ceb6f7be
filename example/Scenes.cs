// The game's scenes, built in code as Unity would load them: each object named as the scripts
// look it up, with the scripts and parts they use. No art: sprites, texts and sounds only keep
// what they would show. Boxes start off screen where the scripts put them when closed.
using UnityEngine;

/// <summary>
/// Registers one builder per scene name with Host, so that Host.Load can destroy every object of
/// the previous scene and call the builder for the new one. Builders create objects through Make,
/// Text, Item and Block, giving each the name, tag, position and components the scripts rely on.
/// The scripts' Start methods run only at the next Host.Frame, after the whole scene exists. Level
/// builds a map of three season maps with two road blocks each, then hands four off-screen prefabs
/// to every block's RoadControl. Describe turns one object into a single line for the show command.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Register("GameStart", GameStart);
        Host.Register("LevelSelect", () => Make("LevelSelect").AddComponent<LevelSelect>());
        Host.Register("Loading", Loading);
        // Level1 and Level2 share one builder, so both scenes get the same objects, and only
        // Host.loadedScene tells them apart.
        Host.Register("Level1", Level);
        Host.Register("Level2", Level);
        Host.Register("GameFail", GameFail);
    }

    /// <summary>
    /// Parent is set before localPosition because the parent setter keeps the world position, so
    /// the offsets given here end up relative to the parent. Set the other way round, a child given
    /// x 1280 under a parent at x 100 would keep world x 1280 and so sit at local 1180.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static tk2dTextMesh Text(string name, Transform parent = null) => Make(name, parent).AddComponent<tk2dTextMesh>();

    static void GameStart()
    {
        GameObject menu = Make("GameStart");
        menu.AddComponent<GameStart>();
        menu.AddComponent<test>();
        Make("Sound").AddComponent<AudioSource>();
        Make("SoundBtn").AddComponent<tk2dSprite>().SetSprite("btn_music_1");
        Make("Bar", null, -575, -178, 0);
        Make("OpenBar", null, -374, -191, -6);
        Make("About", null, 18, 450, -3);
        Text("HightestTextMesh", Make("Hightest", null, 18, 450, -3).transform);
        Text("StarCountTextMesh", Make("StarCount", null, 18, 450, -3).transform);
        GameObject setting = Make("SettingBox", null, 0, -800, -2);
        setting.AddComponent<Setting>();
        Make("MusicPlayItem", setting.transform).AddComponent<tk2dSprite>();
        Make("EffectPlayItem", setting.transform).AddComponent<tk2dSprite>();
        Make("ExitBox", null, 0, -800, -2).AddComponent<ExitConfirm>();
        GameObject ranking = Make("RankingListBox", null, 0, -800, -2);
        ranking.AddComponent<RankingList>();
        // Rank1TextMesh to Rank5TextMesh are children of the ranking box, so they move with it and
        // go inactive in hierarchy with it.
        for (int i = 1; i <= 5; i++)
            Text($"Rank{i}TextMesh", ranking.transform);
        Make("BG1", null, 0, 0, 10);
        Make("BG2", null, 800, 0, 10);
        Make("Background").AddComponent<BGControl>().m_moveSpeed = 100;
        Make("Title", null, 0, 150).AddComponent<setpos>();
    }

    static void Loading()
    {
        Make("Loading").AddComponent<LoadScene>();
        Text("LoadTextMesh");
        Make("Player", null, -422, 66);
    }

    static void Level()
    {
        // Map is made first, and Host.Frame walks objects in creation order, so MapChange is
        // started and updated before the other scripts of the level.
        Transform map = Make("Map").transform;
        map.gameObject.AddComponent<MapChange>();
        Make("SpringPlane", null, 0, 0, 10);
        Make("WinterPlane", null, 0, 0, 10);
        Make("DryLandPlane", null, 0, 0, 10);
        Make("tk2dCamera", null, 0, 0, -10);
        Make("Front", null, -1040, 0, -20);
        Text("SpeedMesh");
        Text("StarMesh");
        GameObject player = Make("Player", null, -290, 174, -1);
        player.AddComponent<Player>();
        player.AddComponent<tk2dSpriteAnimator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<BoxCollider>().size = new Vector3(60, 80, 1);
        player.AddComponent<MeshRenderer>();
        Make("PlayerEffect").AddComponent<tk2dSpriteAnimator>();
        Make("PlayerShadow", null, 0, -800, -1);
        GameObject sound = Make("Sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<GameSound>();
        Make("SoundJump", sound.transform).AddComponent<AudioSource>();
        Make("SoundStar", sound.transform).AddComponent<AudioSource>();
        Make("PauseBack", null, 0, 800, -2);
        Make("Restart", null, 0, -800, -2);
        Make("GoToMainPage", null, 0, -800, -2);
        GameObject lose = Make("LoseMenu", null, 0, -500, 0);
        lose.AddComponent<UIControl>();
        Text("AliveTimeDown", lose.transform);
        Text("LoseStarCountTextMesh", lose.transform);
        Item("BottomBoard", null, 0, -400);
        string[] seasons = { "MapSpring", "MapWinter", "MapDryLand" };
        Transform[] seasonMaps = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            seasonMaps[i] = Make(seasons[i], map).transform;
            seasonMaps[i].gameObject.AddComponent<MapControl>();
        }
        RoadControl[] roads = new RoadControl[6];
        // Six blocks, two per season: the name alternates Road1 and Road2, i / 2 picks the season
        // map and i % 2 the enemy action. For example, i = 3 gives Road2 in MapWinter with action
        // 1.
        for (int i = 0; i < 6; i++)
            roads[i] = Block("Road" + (i % 2 + 1), seasonMaps[i / 2], i % 2);
        // The prefabs, made after the map so that GameObject.Find meets the map's items first.
        Transform[] prefabs = { Item("Star", null, -1000, -1000).transform, Item("SpeedUp", null, -1000, -1000).transform,
            Item("JumpCon", null, -1000, -1000).transform, Item("Bigger", null, -1000, -1000).transform };
        // Every road gets the same four prefab objects, in the array's order Star, SpeedUp,
        // JumpCon, Bigger.
        foreach (RoadControl road in roads)
        {
            road.m_Star = prefabs[0];
            road.m_SpeedUp = prefabs[1];
            road.m_JumpCon = prefabs[2];
            road.m_Bigger = prefabs[3];
        }
    }

    static void GameFail()
    {
        GameObject result = Make("GameFail");
        result.AddComponent<GameResult>();
        result.AddComponent<GameOver>();
        Make("ResBack").AddComponent<tk2dSprite>().SetSprite("score");
        Text("ScoreTextMesh");
        Text("RoadLen");
    }

    /// <summary>
    /// Name and tag are the same word, and every item gets a box collider at z 0.
    /// </summary>
    static GameObject Item(string tag, Transform parent, float x, float y)
    {
        GameObject item = Make(tag, parent, x, y, 0, tag);
        item.AddComponent<BoxCollider>();
        return item;
    }

    // A road block: ground, and four levels down as RoadControl.RecordPosForStar walks them, its items.
    static RoadControl Block(string name, Transform season, int enemyAction)
    {
        GameObject block = Make(name, season);
        // Ground sits 1280 right of the block, and Layer and Items add no offset, so the star at
        // -900 ends up 380 right of the block.
        Transform ground = Item("Ground", block.transform, 1280, 0).transform;
        Transform items = Make("Items", Make("Layer", ground).transform).transform;
        GameObject star = Item("Star", items, -900, 200);
        star.AddComponent<star>();
        star.AddComponent<MeshRenderer>();
        Item("SpeedUp", items, -600, 200);
        Item("JumpCon", items, -300, 200);
        Item("Bigger", items, 0, 200);
        Item("Enemy", items, 300, 100).AddComponent<Enemy>().m_nActonType = enemyAction;
        // RoadControl is added last, after its items exist, and returned for the prefab wiring in
        // Level.
        return block.AddComponent<RoadControl>();
    }

    // What the object shows: position, whether it is active, text, sprite, clip, sound.
    public static string Describe(GameObject gameObject)
    {
        // Position is the world position, while scale is local; activeInHierarchy is false when
        // the object or any parent is switched off.
        string shown = $"{gameObject.name} at {gameObject.transform.position} scale {gameObject.transform.localScale} {(gameObject.activeInHierarchy ? "active" : "inactive")}";
        // Each part is added only when the object has that component, and GetComponent gives the
        // first of each type. For the level's player, for example, the line reads "Player at
        // (-290, 174, -1) scale (1, 1, 1) active shown clip" followed by its clip name.
        if (gameObject.GetComponent<MeshRenderer>() is MeshRenderer renderer)
            shown += renderer.enabled ? " shown" : " hidden";
        if (gameObject.GetComponent<tk2dTextMesh>() is tk2dTextMesh text)
            shown += $" text '{text.shownText}'";
        if (gameObject.GetComponent<tk2dSprite>() is tk2dSprite sprite)
            shown += $" sprite {sprite.spriteName}";
        if (gameObject.GetComponent<tk2dSpriteAnimator>() is tk2dSpriteAnimator animator)
            shown += $" clip {animator.clipName}";
        if (gameObject.GetComponent<AudioSource>() is AudioSource audio)
            shown += $" sound {(audio.isPlaying ? "playing" : "stopped")} volume {audio.volume}";
        return shown;
    }
}

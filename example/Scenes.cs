/*
 * Builds the game's three scenes as callbacks registered with the engine. Load resets the engine,
 * points PlayerPrefs at the given file, registers MainScene, EmptyScene and RogueLike under their
 * names, sets up the store with its catalogue and loads Main; Start then runs one frame. Each
 * scene method creates objects with Make and Sprite and wires the references between scripts by
 * hand. It then calls FillAll, which gives every remaining null public field of a supported type a
 * blank object. Objects that must start visible are switched on only after FillAll, because
 * FillAll creates GameObject fields hidden.
 */
using System;
using System.Linq;
using System.Reflection;
using Completed;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the scenes that the code loads ("Main", "Empty", "RogueLike"), built as an
/// editor would have laid them out. Plain objects are blank and named after their field.
/// </summary>
public static class Scenes
{
    /// <summary>A start of the app: Main loaded, and its first frame.</summary>
    public static void Start(string prefsFile)
    {
        Load(prefsFile);
        // This first frame runs Awake for anything new, then Start and Update for the enabled
        // scripts.
        Engine.Frame();
    }

    /// <summary>A fresh engine, the PlayerPrefs file, the store's catalogue, then Main, before its first frame.</summary>
    public static void Load(string prefsFile)
    {
        // Reset destroys every object and sets time back to 0, so a second Load in the same
        // process starts over. Registering again just overwrites the same three keys.
        Engine.Reset();
        PlayerPrefs.path = prefsFile;
        Engine.scenes["Main"] = MainScene;
        Engine.scenes["Empty"] = EmptyScene;
        Engine.scenes["RogueLike"] = RogueLike;
        // The store is initialized before LoadScene runs Main's Awake calls.
        SoomlaStore.Initialize(new StoreCthulhuAssets());
        // LoadScene builds the objects, runs Awake and flushes, but runs no frame.
        Engine.LoadScene("Main");
    }

    /// <summary>
    /// A null parent leaves the object at the root. The caller gets the added component, and
    /// reaches the object through its gameObject.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        return g.AddComponent<T>();
    }

    static GameObject Sprite(string name, Transform parent)
    {
        var g = Make<SpriteRenderer>(name, parent).gameObject;
        // The sprite takes the object's name, so Describe prints sprite=idle1 and the like.
        g.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return g;
    }

    static void MainScene()
    {
        Make<GoogleAnalyticsV4>("GoogleAnalyticsV4");
        var gameData = new GameObject("GameData");
        Make<Pet>("Pet", gameData.transform);
        gameData.AddComponent<GameData>();
        Make<AdsManager>("AdsManager");
        var container = new GameObject("VPContainer");
        new GameObject("VP").transform.parent = container.transform;
        // The VP child under VPContainer starts hidden, and the food grid is placed under it.
        container.transform.GetChild(0).gameObject.SetActive(false);
        var main = Make<MainGameManager>("MainGameManager");

        var petManager = Make<PetManager>("PetManager");
        var indicators = petManager.gameObject.AddComponent<IndicatorManager>();
        petManager.gameObject.AddComponent<ActionCoroutines>();
        petManager.mainGameManager = main;
        petManager.petSprite = new GameObject("petSprite");
        petManager.petSprite.transform.parent = petManager.transform;
        petManager.idle1 = Sprite("idle1", petManager.petSprite.transform);
        petManager.idle2 = Sprite("idle2", petManager.petSprite.transform);
        petManager.adolescentSprite = Sprite("adolescentSprite", petManager.transform);
        petManager.adultSprite = Sprite("adultSprite", petManager.transform);
        // All three pet forms start hidden. idle1 and idle2 are children of petSprite and are
        // hidden with it.
        foreach (var form in new[] { petManager.petSprite, petManager.adolescentSprite, petManager.adultSprite }) form.SetActive(false);
        // The IndicatorManager lives on PetManager's object, so the lamp light sprite is a child
        // of that object.
        indicators.lampLightSprite = Sprite("lampLightSprite", indicators.transform).GetComponent<SpriteRenderer>();

        var ui = Make<UIManager>("UIManager");
        var language = Make<LanguageManager>("LanguageManager");
        petManager.uiManager = ui;
        ui.language = language;
        ui.confirmButtonFoodWho = Make<WhoCallMe>("confirmButtonFoodWho", ui.transform);
        ui.confirmButtonActivityWho = Make<WhoCallMe>("confirmButtonActivityWho", ui.transform);
        language.socialUrl = Make<SocialMedia>("SocialMedia");
        language.socialUrl.urlStringLang = "https://example.org/help";
        // The WhoCallMe on Main's scene manager gets no value. FillAll never fills strings, so who
        // stays null here, unlike the RogueLike copy.
        Make<CthulhuSceneManager>("CthulhuSceneManager").gameObject.AddComponent<WhoCallMe>();
        Make<PetAndWorldAnimation>("PetAndWorldAnimation");
        Make<AnimationSound>("AnimationSound").gameObject.AddComponent<AudioSource>();

        // The food panel's items, laid out by an AutoGridLayout in three columns.
        var grid = new GameObject("foodGrid");
        // The grid has a fixed 300 by 120 rect for the layout pass to divide.
        grid.AddComponent<RectTransform>().size = new Rect(300f, 120f);
        grid.transform.parent = container.transform.GetChild(0);
        var layout = grid.AddComponent<AutoGridLayout>();
        // These private fields are set by reflection and must match AutoGridLayout's names
        // exactly; if a name is wrong, GetField returns null and SetValue throws. The two set the
        // grid to three columns.
        typeof(AutoGridLayout).GetField("m_IsColumn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(layout, true);
        typeof(AutoGridLayout).GetField("m_Column", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(layout, 3);
        // The three food items are plain children for the grid to lay out.
        foreach (var food in new[] { "triton", "fish", "men" }) new GameObject(food).transform.parent = grid.transform;

        // A coin burst that plays for 2 seconds and then goes.
        var effect = Make<ParticleSystem>("coinEffect");
        // The stop time is counted from the load: 2 after a fresh Load, since time starts at 0,
        // but later when Main is loaded again during play.
        effect.stopAt = Engine.time + 2;
        effect.gameObject.AddComponent<AutoDestroyParticleSystem>();

        FillAll();
        // These fields are null until FillAll creates them hidden. Switching them on earlier would
        // dereference null.
        foreach (var shown in new[] { language.startGamePanel, indicators.babyContainer, ui.shareButton, ui.editButton, ui.blackBackground })
            shown.SetActive(true);
    }

    static void EmptyScene()
    {
        // global:: is needed because this method has the same name as the EmptyScene script class.
        Make<global::EmptyScene>("EmptyScene");
        FillAll();
    }

    static void RogueLike()
    {
        var manager = Make<RogueLikeGameManager>("RogueLikeGameManager");
        var board = manager.gameObject.AddComponent<BoardManager>();

        var player = Make<Player>("Player");
        // The player is a solid, non-trigger collider, so the engine's contact check sends it
        // OnTriggerEnter2D on trigger cells.
        player.gameObject.AddComponent<Collider2D>();
        player.gameObject.AddComponent<Animator>();
        player.rogueLikeGameManager = manager;
        player.soundManager = Make<SoundManagerRoguelike>("SoundManager");

        var templates = new GameObject("Templates");
        GameObject Template(string name, string tag, bool trigger)
        {
            // Each template is a child of Templates with a collider, a tag and a trigger flag.
            var g = Make<Collider2D>(name, templates.transform).gameObject;
            g.tag = tag;
            g.GetComponent<Collider2D>().isTrigger = trigger;
            return g;
        }
        // Exit, Food and Soda are triggers the player steps onto. The walls and the enemy are
        // solid.
        board.exit = Template("Exit", "Exit", true);
        board.outerWallTile = Template("OuterWall", "Untagged", false);
        board.wallTile = Template("Wall", "Untagged", false);
        board.wallTile.AddComponent<Wall>();
        board.foodTile = Template("Food", "Food", true);
        board.sodaTile = Template("Soda", "Soda", true);
        board.enemyTile = Template("Enemy", "Enemy", false);
        var enemy = board.enemyTile.AddComponent<Enemy>();
        enemy.rogueLikeGameManager = manager;
        enemy.target = player.transform;
        // Hiding Templates keeps the templates out of the engine's active scripts and colliders,
        // so the Enemy template never runs Start or registers itself. BoardManager.Lay activates
        // each copy it makes.
        templates.SetActive(false);
        manager.language = Make<MiniGameLanguageManager>("MiniGameLanguageManager");

        // In this scene the scene manager's WhoCallMe holds "Main".
        Make<CthulhuSceneManager>("CthulhuSceneManager").gameObject.AddComponent<WhoCallMe>().who = "Main";
        FillAll();
        // controller and closeButton are created hidden by FillAll, so they are switched on only
        // after it.
        manager.controller.SetActive(true);
        manager.closeButton.SetActive(true);
    }

    /// <summary>
    /// Gives each empty plain field of the scene's scripts a blank object of its own, named after the
    /// field: GameObjects start hidden; a text goes under the panel whose name begins its own.
    /// </summary>
    static void FillAll()
    {
        // Only fields of these types get a blank object of their own. AudioClip and Sprite are
        // handled apart, below.
        var plain = new[] { typeof(GameObject), typeof(Text), typeof(Image), typeof(Toggle), typeof(InputField), typeof(Animator), typeof(AudioSource) };
        // The snapshot is needed because FillAll adds objects while it loops. Scripts on hidden
        // objects are filled as well.
        foreach (var script in Engine.objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
        {
            var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => f.GetValue(script) == null).OrderBy(f => f.FieldType != typeof(GameObject)).ToList();
            foreach (var f in fields)
            {
                if (f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite))
                {
                    // Clips and sprites get a bare instance named after the field, with no object
                    // of their own.
                    f.SetValue(script, Activator.CreateInstance(f.FieldType));
                    ((UnityEngine.Object)f.GetValue(script)).name = f.Name;
                    continue;
                }
                // Any other type, such as strings, numbers or other scripts, is left as it is.
                if (!plain.Contains(f.FieldType)) continue;
                // The parent is the GameObject field with the longest name that begins this
                // field's name: a noMoneyPanelText would go under noMoneyPanel. Only fields that
                // were null count, since GetValue reads the object created earlier in this loop; a
                // GameObject field set in the scene is never a panel.
                var panel = fields.Where(p => p.FieldType == typeof(GameObject) && p != f && f.Name.StartsWith(p.Name))
                    .OrderByDescending(p => p.Name.Length).Select(p => (GameObject)p.GetValue(script)).FirstOrDefault();
                var g = new GameObject(f.Name);
                // Without a matching panel, the object goes under the script's own object.
                g.transform.parent = (panel ?? script.gameObject).transform;
                if (f.FieldType == typeof(GameObject))
                {
                    g.SetActive(false);
                    f.SetValue(script, g);
                    continue;
                }
                var part = g.AddComponent((Type)f.FieldType);
                // Images start disabled, so Describe shows "highlighted" only after a script
                // enables one.
                if (part is Image image) image.enabled = false;
                f.SetValue(script, part);
            }
        }
    }
}

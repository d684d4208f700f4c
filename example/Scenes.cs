// The game's scenes as the host lays them out on the stand-in engine: the objects, components and
// inspector values that the scripts read. Scene files are not written; the art is blank placeholders
// (textures and sprites with a name and a size). The tests build their scenes through this code too.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Engine.Load calls these builders after destroying the previous scene's objects, so every load
/// makes fresh objects; Register has to run first, or Engine.Load finds no entry for the scene
/// name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Sets how many eye and tail sprites the main menu gets; SpriteChanger indexes them with
    /// GWBCurrentChar minus 1, so saved characters 1 to 5 map to eye1 to eye5.
    /// </summary>
    public const int Characters = 5;

    /// <summary>
    /// Names of public GWBGlobal fields that receive the ranking rows by index; solo fills all ten,
    /// team only the first three.
    /// </summary>
    static readonly string[] Rows = { "first", "second", "third", "four", "five", "six", "seven", "eight", "nine", "ten" };

    public static void Register()
    {
        Engine.Scenes["GWBMainMenu"] = MainMenu;
        // Both round scenes share one builder, and only the flag changes the layout.
        Engine.Scenes["SampleScene"] = () => Round(false);
        Engine.Scenes["TEAM"] = () => Round(true);
        Engine.Scenes["paoku"] = Runner;
    }

    /// <summary>
    /// The components are created together with the object; a null parent leaves it at the scene
    /// root.
    /// </summary>
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component => Obj(name, parent, typeof(T)).GetComponent<T>();

    /// <summary>A blank image on the screen, shown or hidden.</summary>
    static GameObject Panel(string name, Transform parent, bool active = true)
    {
        // A hidden panel stays in Engine.Objects, but it gets no Start or Update and Show skips
        // it, because activeInHierarchy is false.
        GameObject g = Obj(name, parent, typeof(Image));
        g.SetActive(active);
        return g;
    }

    static GameObject Prefab(GameObject g)
    {
        // Engine.Prefab takes the object and its current children out of the scene list, so the
        // object only serves as a template and never runs Start or Update itself.
        Engine.Prefab(g);
        return g;
    }

    static Texture2D Texture(string name) => new Texture2D(64, 64) { name = name };

    static Sprite Sprite(string name) => UnityEngine.Sprite.Create(Texture(name), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));

    static GameObject MainCamera(params Type[] components)
    {
        // Camera is appended last, so extra components such as Service_paoku come before it on the
        // object.
        GameObject cam = Obj("Main Camera", null, components.Append(typeof(Camera)).ToArray());
        cam.tag = "MainCamera";
        // Together with the position below, a fresh scene's show prints "camera at (0.00, 40.00,
        // 0.00) size 30.00", which is 40 units above the ground plane y = 0.
        cam.GetComponent<Camera>().orthographicSize = 30;
        cam.transform.position = new Vector3(0, 40, 0);
        return cam;
    }

    /// <summary>
    /// Service_GWB sits on the same object as GWBGlobal, and each menu or round load builds a new
    /// pair.
    /// </summary>
    static GWBGlobal Global() => Obj("GWBGlobal", null, typeof(GWBGlobal), typeof(Service_GWB)).GetComponent<GWBGlobal>();

    static void MainMenu()
    {
        GWBGlobal g = Global();
        Transform canvas = Obj("Canvas", null).transform;
        g.CoinShowText = Add<Text>("CoinText", canvas);
        g.LockText = Add<Text>("LockText", canvas);
        g.nameText = Add<Text>("NameText", canvas);
        g.FirstStart = Panel("FirstStart", canvas, false);
        g.Arrow = Panel("Arrow", canvas, false);
        g.GetAward = Panel("GetAward", canvas, false);
        g.OurCharacterNumber = Characters;
        for (int i = 1; i <= Characters; i++)
        {
            g.EyeOpened.Add(Sprite("eye" + i));
            g.Tail.Add(Sprite("tail" + i));
        }
        // SpriteChanger takes child 0 as the head, so MenuHead has to be added before the three
        // tail pieces.
        g.playermainmenu = Obj("MenuSnake", null, typeof(SpriteChanger));
        Add<SpriteRenderer>("MenuHead", g.playermainmenu.transform);
        for (int i = 1; i <= 3; i++)
        {
            Add<SpriteRenderer>("MenuTail" + i, g.playermainmenu.transform);
        }
        MainCamera();
    }

    /// <summary>The solo round (10 snakes, all ranked) or the team round (5 allies against 5 enemies).</summary>
    static void Round(bool team)
    {
        GWBGlobal g = Global();
        Transform canvas = Obj("Canvas", null, typeof(Animation)).transform;
        Transform hud = Obj("Hud", canvas).transform;
        g.timerText = Add<Text>("Timer", hud);
        g.Score = Add<Text>("Score", hud);
        // The field holds the GameObject rather than the Text, and it starts hidden.
        g.timeleftText = Add<Text>("TimeLeft", hud).gameObject;
        g.timeleftText.SetActive(false);
        g.timeLEFTIMAGE = Panel("TimeLeftImage", hud, false);
        g.mainmenu = Panel("Menu", canvas, false);
        g.EndWatch = Panel("EndWatch", canvas, false);
        g.DoubleCoins = Panel("DoubleCoins", canvas, false);
        // Three rows in team, ten in solo; the loop below writes one Rows field per row.
        g.RankingText = new GameObject[team ? 3 : 10];
        for (int i = 0; i < g.RankingText.Length; i++)
        {
            // Each row's GWBButtonEffect starts disabled so the row does not pulse until something
            // enables it.
            GameObject row = Obj("Rank" + (i + 1), canvas, typeof(RectTransform), typeof(GWBButtonEffect));
            row.GetComponent<GWBButtonEffect>().enabled = false;
            // Rows stack 40 units apart; for example, the third row (i = 2) sits at y = -80.
            row.transform.localPosition = new Vector3(0, -40 * i, 0);
            Add<Text>("Rank" + (i + 1) + "Name", row.transform);
            Add<Text>("Rank" + (i + 1) + "Score", row.transform);
            if (team)
            {
                Add<Image>("Rank" + (i + 1) + "Icon", row.transform);
            }
            typeof(GWBGlobal).GetField(Rows[i]).SetValue(g, row);
            g.RankingText[i] = row;
        }
        g.Fjoy = Panel("Joystick", canvas);
        g.ObjHand = Panel("Hand", canvas, false);
        g.ObjText1 = Panel("Tutorial", canvas, false);
        // The Food template carries the "Food" tag and a Collider, which
        // HeadBehaviour.OnTriggerEnter checks before counting a bite.
        g.Childs = Prefab(Obj("Food", null, typeof(Collider)));
        g.Childs.tag = "Food";
        g.StartingchildinSoloScene = 20;
        g.StartingchildinTeamScene = 20;
        // Ten snakes are always built; in team only the first five go into OurPlayers, and
        // HeadBehaviour counts bites by those five as Alliance and all others as Enemy.
        GameObject[] snakes = Enumerable.Range(0, 10).Select(i => Snake(i)).ToArray();
        g.OurPlayers = team ? snakes.Take(5).ToArray() : snakes;
        MainCamera();
    }

    /// <summary>Snake 0 is the player's; root → body (NavMeshAgent) → head (HeadBehaviour) → name (GWBNamePosition).</summary>
    static GameObject Snake(int i)
    {
        string id = i == 0 ? "Player" : "Bot" + i;
        GameObject root = Obj(id, null);
        // HeadBehaviour and GWBNamePosition both read this root tag to single out the player's
        // snake.
        root.tag = i == 0 ? "Player" : "Ai";
        // Spaces the snakes 8 units apart along x: snake 0 at -36, snake 9 at 36.
        root.transform.position = new Vector3(8 * i - 36, 0, 0);
        Transform body = Obj(id + "Body", root.transform, typeof(NavMeshAgent)).transform;
        Transform head = Obj(id + "Head", body, typeof(HeadBehaviour), typeof(Collider)).transform;
        // Bots keep names such as "Bot 3"; GWBNamePosition.Start replaces "Me" with the saved
        // GWBName.
        Obj(i == 0 ? "Me" : "Bot " + i, head, typeof(GWBNamePosition));
        return root;
    }

    static void Runner()
    {
        // The same fifteen textures, skin1 to skin15, go to both ShopMenus.
        Texture2D[] skins = Enumerable.Range(1, 15).Select(i => Texture("skin" + i)).ToArray();
        Transform canvas = Obj("Canvas", null).transform;
        GameObject video = Panel("VideoButton", canvas), video1 = Panel("VideoButton1", canvas);

        ShopMenu shop = Add<ShopMenu>("Shop", canvas);
        shop.skins = skins;
        shop.rewardVideo = video;
        shop.rewardVideo1 = video1;
        shop.rewardWindow = Panel("RewardWindow", canvas);
        shop.rewardInfo = Add<Text>("RewardInfo", shop.rewardWindow.transform);
        shop.rewardButton = Panel("RewardButton", canvas, false);
        shop.SkinName = Add<Text>("SkinName", shop.transform);
        shop.price = Add<Text>("Price", shop.transform);
        shop.buyBtn = Obj("BuyButton", shop.transform, typeof(Button), typeof(Image));
        shop.selectBtn = Obj("SelectButton", shop.transform, typeof(Button), typeof(Image));
        shop.selectButtonText = Add<Text>("SelectText", shop.selectBtn.transform);
        // The menu model sits at the scene root, outside the canvas.
        shop.PlayerMeshMenu = Add<Renderer>("MenuModel", null).gameObject;
        shop.krukMenu = Add<Renderer>("MenuKruk", shop.PlayerMeshMenu.transform).gameObject;
        shop.capMenu = Add<Renderer>("MenuCap", shop.PlayerMeshMenu.transform).gameObject;
        shop.spectMenu = Add<Renderer>("MenuSpectate", shop.PlayerMeshMenu.transform).gameObject;

        GameObject cam = MainCamera(typeof(Service_paoku));
        GameObject audio = Obj("Audio", null, typeof(AudioSource), typeof(AudiosManager));
        // AudiosManager.PlayingSound finds a clip by comparing its name with these strings.
        audio.GetComponent<AudiosManager>().clips = new[] { "Coin", "Power", "Item", "Life", "Push" }.Select(n => new AudioClip { name = n }).ToArray();

        // The runner carries a second ShopMenu with noMenu set; Dress gives it the same model
        // objects as the shop.
        GameObject runner = Obj("Runner", null, typeof(itemAbsorb), typeof(Controller), typeof(ShopMenu), typeof(Collider));
        ShopMenu inGame = runner.GetComponent<ShopMenu>();
        inGame.noMenu = true;
        inGame.skins = skins;
        Dress(runner.transform, shop, inGame);

        itemAbsorb absorb = runner.GetComponent<itemAbsorb>();
        // Every public Texture2D field of itemAbsorb gets a texture named after that field, so the
        // set follows the class's fields.
        foreach (var field in typeof(itemAbsorb).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
        {
            field.SetValue(absorb, Texture(field.Name));
        }
        absorb.prefCoinDie = Prefab(Obj("CoinEffect", null)).transform;
        absorb.preftapDie = Prefab(Obj("JumpEffect", null)).transform;
        absorb.prefdoubleDie = Prefab(Obj("DoubleEffect", null)).transform;
        absorb.prefmagnetDie = Prefab(Obj("MagnetEffect", null)).transform;
        absorb.pwEntry = Obj("PowerPanel", null);
        Add<Image>("Icon", absorb.pwEntry.transform);
        Add<Image>("Icon2", absorb.pwEntry.transform);
        // This runs after Icon and Icon2 are added, so both children leave the scene with the
        // template.
        Prefab(absorb.pwEntry);
        absorb.pwList = Obj("PowerList", canvas);
        absorb.itemEffectMaterial = new Material { name = "ItemEffect" };
        absorb.itemEffectObject = Prefab(Obj("ItemEffect", null, typeof(Renderer)));
        // The renderer shares the same Material instance that itemEffectMaterial holds.
        absorb.itemEffectObject.GetComponent<Renderer>().material = absorb.itemEffectMaterial;
        absorb.infoWindow = Panel("Achievement", canvas, false);
        absorb.infoImage = Add<Image>("AchievementImage", absorb.infoWindow.transform);
        absorb.infoText = Add<Text>("AchievementText", absorb.infoWindow.transform);
        absorb.P1 = Panel("P1", canvas, false);
        absorb.P2 = Panel("P2", canvas, false);
        // Points to the Service_paoku that was put on the main camera above.
        absorb.serivce = cam.GetComponent<Service_paoku>();
    }

    /// <summary>The runner's model with its accessories and sword, which both ShopMenus dress.</summary>
    static void Dress(Transform runner, params ShopMenu[] shops)
    {
        GameObject mesh = Add<Renderer>("RunnerMesh", runner).gameObject;
        GameObject kruk = Add<Renderer>("Kruk", mesh.transform).gameObject, cap = Add<Renderer>("Cap", mesh.transform).gameObject;
        GameObject spectate = Add<Renderer>("Spectate", mesh.transform).gameObject, hair = Add<Renderer>("Hair", mesh.transform).gameObject;
        // Unlike the other accessories, Sword has no Renderer.
        GameObject sword = Obj("Sword", mesh.transform);
        // Each shop gets references to the same objects, so one dressing shows on both.
        foreach (ShopMenu shop in shops)
        {
            shop.PlayerMesh = mesh;
            shop.kruk = kruk;
            shop.cap = cap;
            shop.spectate = spectate;
            shop.hair = hair;
            shop.sword = sword;
        }
    }
}

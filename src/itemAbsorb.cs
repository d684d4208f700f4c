/*
 * Handles what happens when this object's trigger collider touches a tagged pickup. Coins raise
 * GameControll.coin, power-ups switch on timed flags in Controller or the local double-coin flag,
 * and collectibles add one to a tally kept in ProtectedPrefs that may start an achievement popup.
 * OnTriggerEnter picks a branch by the other object's tag and destroys that object; for a power-up
 * that was not already running, it first calls mg, bt, kv or dc to add a progress panel under
 * pwList. Each frame, Update advances the double-coin timer, redraws each panel's fill from its
 * counter, and destroys the panel once its flag goes false. Start resets the static double-coin
 * state and publishes instance for other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class itemAbsorb : MonoBehaviour
{
    /// <summary>
    /// Static, so other scripts can read it. While true, each coin counts 2 and a gold pack counts
    /// 300. Start clears it, a Star pickup sets it, and Update clears it when cointimer reaches
    /// Controller.doubleCoinTime.
    /// </summary>
    public static bool doubleCoin = false;
    /// <summary>
    /// Seconds of double-coin time used so far. Update adds Time.deltaTime to it. A second Star
    /// pickup lowers it by a full doubleCoinTime, so the effect lasts longer. It can go negative.
    /// </summary>
    public static float cointimer = 0;

    /// <summary>
    /// Prefabs spawned at fixed offsets from this object when a coin, double-jump, double-coin or
    /// magnet pickup is taken. Nothing in this class destroys them.
    /// </summary>
    public Transform prefCoinDie, preftapDie, prefdoubleDie, prefmagnetDie;

    /// <summary>
    /// pwEntry is the prefab for one power-up panel, and pwList is the parent that panels are
    /// attached to. The prefab needs children named "Icon" and "Icon2", each with an Image.
    /// </summary>
    public GameObject pwEntry;
    public GameObject pwList;
    /// <summary>
    /// Textures for the static icon (Icon2) of the magnet, fly, double-jump and double-coin panels.
    /// Sprites are built from them when a panel is created.
    /// </summary>
    public Texture2D magnetIco;
    public Texture2D koverIco;
    public Texture2D botIco;
    public Texture2D starIco;
    /// <summary>
    /// Textures for the fill image (Icon) of each panel. Update sets that Image's fillAmount to
    /// show the time left.
    /// </summary>
    public Texture2D mLoad;
    public Texture2D kvLoad;
    public Texture2D bLoad;
    public Texture2D sLoad;
    /// <summary>
    /// Images inside the current panels. Update writes to mIco, kIco, bIco and sIco only while the
    /// matching power-up flag is set.
    /// </summary>
    private Image mIco, kIco, bIco, sIco;
    private Image mIco2, kIco2, bIco2, sIco2;

    /// <summary>
    /// The live panel for each power-up. Each holds a reference only; once Update destroys the
    /// panel, Unity's null check reports it as null, so it is not destroyed again.
    /// </summary>
    private GameObject mPanel;
    private GameObject kPanel;
    private GameObject bPanel;
    private GameObject sPanel;

    /// <summary>
    /// Scratch values used only within one pickup branch of OnTriggerEnter. The stored totals live
    /// in ProtectedPrefs.
    /// </summary>
    int bookCount;
    int emeraldCount;
    int korzCount;
    int pigCount;
    int potatoCount;
    int swordCount;

    /// <summary>
    /// Set to true when a Potato is picked up and never cleared here, so it stays set until
    /// something outside this class resets it.
    /// </summary>
    public static bool getPotato = false;

    /// <summary>
    /// The effect prefab spawned for each collectible, and the material whose mainTexture is
    /// swapped to that item's icon just before spawning.
    /// </summary>
    public GameObject itemEffectObject;
    public Material itemEffectMaterial;

    /// <summary>
    /// One icon per collectible. Each is used both as the effect texture on pickup and as the popup
    /// sprite in GetAchievement.
    /// </summary>
    public Texture2D bagGold, bookEffectIco, arbuzEffectIco, bombEffectIco, bowEffectIco, bultEffectIco, cakeEffectIco, cleaverEffectIco, duckEffectIco, eggEffectIco, emeraldEffectIco, firewoodEffectIco, keyEffectIco, kirkaEffectIco, korzEffectIco, lifeEffectIco, malletEffectIco, meatEffectIco, motykaEffectIco, pigEffectIco, rub1EffectIco, rub2EffectIco, rub3EffectIco, shovelEffectIco, swordEffectIco;

    /// <summary>
    /// The popup shown by GetAchievement, with its image and text. Every achievement shares it.
    /// </summary>
    public GameObject infoWindow;
    public Image infoImage;
    public Text infoText;

    /// <summary>
    /// Set in Start to the most recent instance, so only the last itemAbsorb to run Start is
    /// reachable here.
    /// </summary>
    public static itemAbsorb instance;

    /// <summary>
    /// Two objects shown or hidden at Start by GlobalValue_paoku.VideoAppear, and hidden when a Fly
    /// or Plane is picked up.
    /// </summary>
    public GameObject P1;
    public GameObject P2;

    public Service_paoku serivce;

    /// <summary>
    /// Clears the static double-coin state because static fields keep their values across scene
    /// loads, so a new run would otherwise start with the old timer.
    /// </summary>
    void Start()
    {
        instance = this;
        doubleCoin = false;
        cointimer = 0;
        // Only the values 1 and 0 are handled. Any other VideoAppear value leaves P1 and P2 as
        // they are in the scene.
        if (GlobalValue_paoku.VideoAppear == 1)
        {
            P1.SetActive(true);
            P2.SetActive(true);
        }
        else if (GlobalValue_paoku.VideoAppear == 0)
        {
            P1.SetActive(false);
            P2.SetActive(false);
        }
    }

    /// <summary>
    /// Both handlers only forward a fixed argument to serivce.CallVideo. This class does nothing
    /// with the result.
    /// </summary>
    public void FreePlane()
    {
        serivce.CallVideo(7);
    }
    public void FreeAirPlane()
    {
        serivce.CallVideo(8);
    }

    /// <summary>
    /// Runs once for each collider that enters this object's trigger. The Coin test stands alone,
    /// then the power-up chain, then the collectible chain; because each branch compares against a
    /// different tag, at most one branch does work for a given collider.
    /// </summary>
    void OnTriggerEnter(Collider items)
    {
        if (items.gameObject.tag == "Coin")
        {
            Instantiate(prefCoinDie, new Vector3(transform.position.x + 1.2f, transform.position.y + 4, transform.position.z + 7), transform.rotation);
            // Coin value depends on doubleCoin at the moment of pickup. For example, with
            // doubleCoin true, 5 coins add 10.
            if (!doubleCoin) GameControll.coin++; else GameControll.coin += 2;
            AudiosManager.instance.PlayingSound("Coin");
            Destroy(items.gameObject);
        }

        // The prefab is spawned before the flag test, so the pickup shows the same effect whether
        // the magnet was already active or not.
        if (items.gameObject.tag == "Magnet")
        {
            Instantiate(prefmagnetDie, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);

            // Update draws the fill as 1 - cM/(magnetTime - 0.3), so the bar drains as cM grows.
            // Lowering cM by magnetTime while the magnet is active pushes the bar back toward full
            // and adds that much time. A panel is created only on the first pickup, so there is
            // never more than one magnet panel.
            if (Controller.iMagnet) Controller.cM -= Controller.magnetTime;
            else
            {
                Controller.iMagnet = true;
                mg();
            }
            AudiosManager.instance.PlayingSound("Power");
            Destroy(items.gameObject);

        }
        else if (items.gameObject.tag == "Fly")
        {
            // Fly hides P1 and P2 and extends or starts the fly counter the same way the magnet
            // does, through cF and flyTime. It spawns no pickup prefab.
            P1.SetActive(false);
            P2.SetActive(false);
            if (Controller.iFly) Controller.cF -= Controller.flyTime;
            else
            {
                Controller.iFly = true;
                kv();
            }
            AudiosManager.instance.PlayingSound("Power");
            Destroy(items.gameObject);

        }
        else if (items.gameObject.tag == "Plane")
        {
            P1.SetActive(false);
            P2.SetActive(false);
            // Plane only sets the flag. It has no timer extension, panel or pickup prefab here, so
            // taking it twice is the same as taking it once.
            Controller.iPlane = true;
            AudiosManager.instance.PlayingSound("Power");
            Destroy(items.gameObject);
        }
        else if (items.gameObject.tag == "Bots")
        {
            // Double jump follows the same pattern as the magnet, using cJ and doubleJumpTime,
            // with bt creating its panel.
            Instantiate(preftapDie, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);

            if (Controller.doubleJump) Controller.cJ -= Controller.doubleJumpTime;
            else
            {
                Controller.doubleJump = true;
                bt();
            }
            AudiosManager.instance.PlayingSound("Power");
            Destroy(items.gameObject);

        }
        else if (items.gameObject.tag == "Star")
        {
            Instantiate(prefdoubleDie, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);

            // Extends the local timer. For example, with doubleCoinTime 10 and cointimer at 7, it
            // becomes -3, and Update needs 13 more seconds to reach 10.
            if (doubleCoin) cointimer -= Controller.doubleCoinTime;
            else
            {
                doubleCoin = true;
                dc();
            }
            AudiosManager.instance.PlayingSound("Power");
            Destroy(items.gameObject);

        }

        // Each collectible branch does the same steps: set the effect texture, spawn the effect
        // parented to this object, play a sound, add one to its ProtectedPrefs key, destroy the
        // pickup, and maybe start an achievement.
        if (items.gameObject.tag == "Sword")
        {
            // mainTexture is set on the material itself, so every renderer that shares
            // itemEffectMaterial, including effects spawned earlier that still exist, shows the
            // newest texture.
            itemEffectMaterial.mainTexture = swordEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            // Parenting makes the effect follow this object as it moves.
            itemEffect.transform.SetParent(transform);
            // Sword, Potato, Pig, Korz, Emerald and Book check HasKey and fall back to 0. The
            // later branches call GetInt directly and rely on whatever ProtectedPrefs returns for
            // a missing key.
            if (ProtectedPrefs.HasKey("Swords"))
            {
                swordCount = ProtectedPrefs.GetInt("Swords");
            }
            else
            {
                swordCount = 0;
            }
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Swords", swordCount + 1);
            Destroy(items.gameObject);
            // The test is an exact match, so it fires only on the pickup that makes the tally
            // exactly 100. It also needs the "sw" key to read 0. This class never writes "sw"; the
            // same holds for every two-letter key in the branches below.
            if (ProtectedPrefs.GetInt("Swords") == 100 && ProtectedPrefs.GetInt("sw") == 0)
            {
                StartCoroutine(GetAchievement(4));
            }


        }
        else if (items.gameObject.tag == "Potato")
        {
            itemEffectMaterial.mainTexture = lifeEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            if (ProtectedPrefs.HasKey("Potatos"))
            {
                potatoCount = ProtectedPrefs.GetInt("Potatos");
            }
            else
            {
                potatoCount = 0;
            }
            AudiosManager.instance.PlayingSound("Life");
            ProtectedPrefs.SetInt("Potatos", potatoCount + 1);
            Destroy(items.gameObject);
            // Potato has no achievement. It raises the "Potatos" tally, plays the "Life" sound and
            // sets the static getPotato flag.
            getPotato = true;
        }
        else if (items.gameObject.tag == "Pig")
        {
            itemEffectMaterial.mainTexture = pigEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            if (ProtectedPrefs.HasKey("Pigs"))
            {
                pigCount = ProtectedPrefs.GetInt("Pigs");
            }
            else
            {
                pigCount = 0;
            }
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Pigs", pigCount + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Pigs") == 35 && ProtectedPrefs.GetInt("pg") == 0)
            {
                StartCoroutine(GetAchievement(24));
            }
        }
        else if (items.gameObject.tag == "Korz")
        {
            itemEffectMaterial.mainTexture = korzEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            if (ProtectedPrefs.HasKey("Korzs"))
            {
                korzCount = ProtectedPrefs.GetInt("Korzs");
            }
            else
            {
                korzCount = 0;
            }
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Korzs", korzCount + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Korzs") == 40 && ProtectedPrefs.GetInt("kz") == 0)
            {
                StartCoroutine(GetAchievement(23));
            }
        }
        else if (items.gameObject.tag == "Emerald")
        {
            itemEffectMaterial.mainTexture = emeraldEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            if (ProtectedPrefs.HasKey("Emeralds"))
            {
                emeraldCount = ProtectedPrefs.GetInt("Emeralds");
            }
            else
            {
                emeraldCount = 0;
            }
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Emeralds", emeraldCount + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Emeralds") == 30 && ProtectedPrefs.GetInt("em") == 0)
            {
                StartCoroutine(GetAchievement(22));
            }
        }
        else if (items.gameObject.tag == "Book")
        {
            itemEffectMaterial.mainTexture = bookEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            if (ProtectedPrefs.HasKey("Books"))
            {
                bookCount = ProtectedPrefs.GetInt("Books");
            }
            else
            {
                bookCount = 0;
            }
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Books", bookCount + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Books") == 60 && ProtectedPrefs.GetInt("bk") == 0)
            {
                StartCoroutine(GetAchievement(21));
            }
        }
        else if (items.gameObject.tag == "Bomb")
        {
            itemEffectMaterial.mainTexture = bombEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            // Read, add one, write back. For example, a stored 49 becomes 50, and the check below
            // then starts achievement 2.
            ProtectedPrefs.SetInt("Bombs", ProtectedPrefs.GetInt("Bombs") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Bombs") == 50 && ProtectedPrefs.GetInt("bb") == 0)
            {
                StartCoroutine(GetAchievement(2));
            }
        }
        else if (items.gameObject.tag == "Bow")
        {
            itemEffectMaterial.mainTexture = bowEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Bows", ProtectedPrefs.GetInt("Bows") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Bows") == 80 && ProtectedPrefs.GetInt("bw") == 0)
            {
                StartCoroutine(GetAchievement(9));
            }
        }
        else if (items.gameObject.tag == "Butl")
        {
            itemEffectMaterial.mainTexture = bultEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Butls", ProtectedPrefs.GetInt("Butls") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Butls") == 90 && ProtectedPrefs.GetInt("bl") == 0)
            {
                StartCoroutine(GetAchievement(10));
            }
        }
        else if (items.gameObject.tag == "Cake")
        {
            itemEffectMaterial.mainTexture = cakeEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Cakes", ProtectedPrefs.GetInt("Cakes") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Cakes") == 120 && ProtectedPrefs.GetInt("ce") == 0)
            {
                StartCoroutine(GetAchievement(6));
            }
        }
        else if (items.gameObject.tag == "Cleaver")
        {
            itemEffectMaterial.mainTexture = cleaverEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Cleavers", ProtectedPrefs.GetInt("Cleavers") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Cleavers") == 70 && ProtectedPrefs.GetInt("cr") == 0)
            {
                StartCoroutine(GetAchievement(11));
            }
        }
        else if (items.gameObject.tag == "Duck")
        {
            itemEffectMaterial.mainTexture = duckEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Ducks", ProtectedPrefs.GetInt("Ducks") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Ducks") == 15 && ProtectedPrefs.GetInt("dk") == 0)
            {
                StartCoroutine(GetAchievement(7));
            }
        }
        else if (items.gameObject.tag == "Egg")
        {
            itemEffectMaterial.mainTexture = eggEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Eggs", ProtectedPrefs.GetInt("Eggs") + 1);
            // In this branch the achievement check runs before Destroy. Neither call depends on
            // the other, so the order changes nothing.
            if (ProtectedPrefs.GetInt("Eggs") == 40 && ProtectedPrefs.GetInt("eg") == 0)
            {
                StartCoroutine(GetAchievement(1));
            }
            Destroy(items.gameObject);
        }
        else if (items.gameObject.tag == "Firewood")
        {
            itemEffectMaterial.mainTexture = firewoodEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Firewoods", ProtectedPrefs.GetInt("Firewoods") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Firewoods") == 90 && ProtectedPrefs.GetInt("wd") == 0)
            {
                StartCoroutine(GetAchievement(12));
            }
        }
        else if (items.gameObject.tag == "Key")
        {
            itemEffectMaterial.mainTexture = keyEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Keys", ProtectedPrefs.GetInt("Keys") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Keys") == 80 && ProtectedPrefs.GetInt("ky") == 0)
            {
                StartCoroutine(GetAchievement(5));
            }
        }
        else if (items.gameObject.tag == "Kirpa")
        {
            itemEffectMaterial.mainTexture = kirkaEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Kirpas", ProtectedPrefs.GetInt("Kirpas") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Kirpas") == 85 && ProtectedPrefs.GetInt("ka") == 0)
            {
                StartCoroutine(GetAchievement(8));
            }
        }
        else if (items.gameObject.tag == "Mallet")
        {
            itemEffectMaterial.mainTexture = malletEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Mallets", ProtectedPrefs.GetInt("Mallets") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Mallets") == 85 && ProtectedPrefs.GetInt("mt") == 0)
            {
                StartCoroutine(GetAchievement(13));
            }
        }
        else if (items.gameObject.tag == "Meat")
        {
            itemEffectMaterial.mainTexture = meatEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Meats", ProtectedPrefs.GetInt("Meats") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Meats") == 20 && ProtectedPrefs.GetInt("mat") == 0)
            {
                StartCoroutine(GetAchievement(14));
            }
        }
        else if (items.gameObject.tag == "Motyka")
        {
            itemEffectMaterial.mainTexture = motykaEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Motykas", ProtectedPrefs.GetInt("Motykas") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Motykas") == 30 && ProtectedPrefs.GetInt("ma") == 0)
            {
                StartCoroutine(GetAchievement(15));
            }
        }
        else if (items.gameObject.tag == "Rub1")
        {
            itemEffectMaterial.mainTexture = rub1EffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Rub1s", ProtectedPrefs.GetInt("Rub1s") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Rub1s") == 100 && ProtectedPrefs.GetInt("r1") == 0)
            {
                StartCoroutine(GetAchievement(16));
            }
        }
        else if (items.gameObject.tag == "Rub2")
        {
            itemEffectMaterial.mainTexture = rub2EffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Rub2s", ProtectedPrefs.GetInt("Rub2s") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Rub2s") == 100 && ProtectedPrefs.GetInt("r2") == 0)
            {
                StartCoroutine(GetAchievement(17));
            }
        }
        else if (items.gameObject.tag == "Rub3")
        {
            itemEffectMaterial.mainTexture = rub3EffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Rub3s", ProtectedPrefs.GetInt("Rub3s") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Rub3s") == 100 && ProtectedPrefs.GetInt("r3") == 0)
            {
                StartCoroutine(GetAchievement(18));
            }
        }
        else if (items.gameObject.tag == "Shovel")
        {
            itemEffectMaterial.mainTexture = shovelEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Shovels", ProtectedPrefs.GetInt("Shovels") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Shovels") == 50 && ProtectedPrefs.GetInt("sl") == 0)
            {
                StartCoroutine(GetAchievement(19));
            }
        }
        else if (items.gameObject.tag == "Arbuz")
        {
            itemEffectMaterial.mainTexture = arbuzEffectIco;
            GameObject itemEffect = Instantiate(itemEffectObject, new Vector3(transform.position.x, transform.position.y + 3, transform.position.z + 2), transform.rotation);
            itemEffect.transform.SetParent(transform);
            AudiosManager.instance.PlayingSound("Item");
            ProtectedPrefs.SetInt("Arbuzs", ProtectedPrefs.GetInt("Arbuzs") + 1);
            Destroy(items.gameObject);
            if (ProtectedPrefs.GetInt("Arbuzs") == 70 && ProtectedPrefs.GetInt("az") == 0)
            {
                StartCoroutine(GetAchievement(3));
            }
        }
        else if (items.gameObject.tag == "GoldPack")
        {
            // A gold pack is worth 150, or 300 under double coin. It does not use a tally or the
            // Item sound.
            if (!doubleCoin) GameControll.coin += 150; else GameControll.coin += 300;
            Destroy(items.gameObject);
            // Starts popup 20 on every gold pack, with no threshold. Two packs within 5 seconds
            // show one popup, and it is hidden only when the second one's time ends.
            StartCoroutine(GetAchievement(20));
        }
    }

    /// <summary>
    /// The double-coin timer runs even while GameControll.pause is set. Only the panel redraw below
    /// is skipped during a pause.
    /// </summary>
    void Update()
    {
        if (doubleCoin)
        {
            // When the flag clears, the timer also resets to 0, so the next Star starts a full
            // period.
            cointimer += Time.deltaTime;
            if (cointimer >= Controller.doubleCoinTime)
            {
                doubleCoin = false;
                cointimer = 0;
            }
        }

        if (!GameControll.pause)
        {
            if (Controller.doubleJump)
            {
                // Fill is 1 minus the fraction of time used. For example, with doubleJumpTime 10
                // and cJ 4.85, the divisor is 9.7 and the fill is 0.5. Image.fillAmount is clamped
                // to 0 to 1, so a negative cJ after an extension shows a full bar.
                bIco.fillAmount = 1f - (Controller.cJ / (Controller.doubleJumpTime - 0.3f));
            }
            else if (bPanel != null)
            {
                // The panel is destroyed once, the first unpaused frame after the flag goes false.
                // After that, bPanel tests as null.
                Destroy(bPanel.gameObject);
            }

            if (Controller.iFly)
            {
                // The fly bar divides by flyTime + 2.7, not a time minus 0.3 like the others. For
                // example, with flyTime 10 and cF 6.35, the fill is 1 - 6.35/12.7 = 0.5.
                kIco.fillAmount = 1f - (Controller.cF / (Controller.flyTime + 2.7f));
            }
            else if (kPanel != null)
            {
                Destroy(kPanel.gameObject);
            }

            if (Controller.iMagnet)
            {
                mIco.fillAmount = 1f - (Controller.cM / (Controller.magnetTime - 0.3f));
            }
            else if (mPanel != null)
            {
                Destroy(mPanel.gameObject);
            }

            if (doubleCoin)
            {
                sIco.fillAmount = 1f - (cointimer / (Controller.doubleCoinTime - 0.3f));
            }
            else if (sPanel != null)
            {
                Destroy(sPanel.gameObject);
            }
        }
    }

    /// <summary>
    /// Builds the magnet panel. It is called only when iMagnet was false, so there is only one. The
    /// sprites use a bottom-left pivot and 128 pixels per unit, while bt, kv and dc use
    /// Sprite.Create's default.
    /// </summary>
    private void mg()
    {
        // SetParent keeps the world position by default, so pwList's layout, if it has one, is
        // what places the entry.
        mPanel = Instantiate(pwEntry);
        mPanel.transform.SetParent(pwList.transform);
        // The prefab must contain children named "Icon2" and "Icon" with Image components, or Find
        // or GetComponent returns null and the lines below throw.
        mIco2 = mPanel.transform.Find("Icon2").GetComponent<Image>();
        // Each call builds new Sprite objects from the textures. The full texture rectangle is
        // used.
        mIco2.sprite = Sprite.Create(magnetIco, new Rect(0f, 0f, magnetIco.width, magnetIco.height), new Vector2(0f, 0f), 128f);
        mIco = mPanel.transform.Find("Icon").GetComponent<Image>();
        mIco.sprite = Sprite.Create(mLoad, new Rect(0f, 0f, mLoad.width, mLoad.height), new Vector2(0f, 0f), 128f);

    }

    private void bt()
    {
        bPanel = Instantiate(pwEntry);
        bPanel.transform.SetParent(pwList.transform);
        bIco2 = bPanel.transform.Find("Icon2").GetComponent<Image>();
        // Builds the double-jump panel the same way as mg, with botIco for the icon and bLoad for
        // the fill.
        bIco2.sprite = Sprite.Create(botIco, new Rect(0, 0, botIco.width, botIco.height), new Vector2(0, 0));
        bIco = bPanel.transform.Find("Icon").GetComponent<Image>();
        bIco.sprite = Sprite.Create(bLoad, new Rect(0, 0, bLoad.width, bLoad.height), new Vector2(0, 0));
    }

    /// <summary>
    /// Builds the fly panel. Unlike mg, bt and dc it is public, so other scripts can call it; a
    /// second call replaces kPanel and kIco, and the older panel is then not tracked by Update.
    /// </summary>
    public void kv()
    {
        kPanel = Instantiate(pwEntry);
        kPanel.transform.SetParent(pwList.transform);
        kIco2 = kPanel.transform.Find("Icon2").GetComponent<Image>();
        kIco2.sprite = Sprite.Create(koverIco, new Rect(0f, 0f, koverIco.width, koverIco.height), new Vector2(0f, 0f));
        kIco = kPanel.transform.Find("Icon").GetComponent<Image>();
        kIco.sprite = Sprite.Create(kvLoad, new Rect(0, 0, kvLoad.width, kvLoad.height), new Vector2(0, 0));
    }

    /// <summary>
    /// Builds the double-coin panel that Update fills from cointimer and destroys when doubleCoin
    /// clears.
    /// </summary>
    private void dc()
    {
        sPanel = Instantiate(pwEntry);
        sPanel.transform.SetParent(pwList.transform);
        sIco2 = sPanel.transform.Find("Icon2").GetComponent<Image>();
        sIco2.sprite = Sprite.Create(starIco, new Rect(0f, 0f, starIco.width, starIco.height), new Vector2(0f, 0f));
        sIco = sPanel.transform.Find("Icon").GetComponent<Image>();
        sIco.sprite = Sprite.Create(sLoad, new Rect(0, 0, sLoad.width, sLoad.height), new Vector2(0, 0));
    }

    /// <summary>
    /// Fills the shared popup with the icon and text for achievement id, shows it for 5 seconds,
    /// then hides it. Ids 1 to 24 each match one collectible tally (20 is the gold pack). Any other
    /// id blanks the text and sprite but still shows the window. When two popups start within 5
    /// seconds, the later one overwrites the text and image, and only the later coroutine hides the
    /// window. Each popup's sprite is destroyed when its 5 seconds end.
    /// </summary>
    IEnumerator GetAchievement(int id)
    {
        // Each case sets the popup text and builds a centred sprite at 100 pixels per unit from
        // that item's icon. The text states a reward, but this coroutine changes no coin count or
        // stored key.
        switch (id)
        {
            case 1:
                infoText.text = "成就达成!\n 你获得奖励: 10000 金币.";
                infoImage.sprite = Sprite.Create(eggEffectIco, new Rect(0, 0, eggEffectIco.width, eggEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 2:
                infoText.text = "成就达成!\n 你获得奖励: 35000 金币.";
                infoImage.sprite = Sprite.Create(bombEffectIco, new Rect(0, 0, bombEffectIco.width, bombEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 3:
                infoText.text = "成就达成!\n 你获得奖励: 30000 金币.";
                infoImage.sprite = Sprite.Create(arbuzEffectIco, new Rect(0, 0, arbuzEffectIco.width, arbuzEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 4:
                infoText.text = "成就达成!\n 你获得奖励: 剑.";
                infoImage.sprite = Sprite.Create(swordEffectIco, new Rect(0, 0, swordEffectIco.width, swordEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 5:
                infoText.text = "成就达成!\n 你获得奖励: 50000 金币.";
                infoImage.sprite = Sprite.Create(keyEffectIco, new Rect(0, 0, keyEffectIco.width, keyEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 6:
                infoText.text = "成就达成!\n 你获得奖励: 70000 金币.";
                infoImage.sprite = Sprite.Create(cakeEffectIco, new Rect(0, 0, cakeEffectIco.width, cakeEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 7:
                infoText.text = "成就达成!\n 你获得奖励: 10000 金币.";
                infoImage.sprite = Sprite.Create(duckEffectIco, new Rect(0, 0, duckEffectIco.width, duckEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 8:
                infoText.text = "成就达成!\n 你获得奖励: 75000 金币.";
                infoImage.sprite = Sprite.Create(kirkaEffectIco, new Rect(0, 0, kirkaEffectIco.width, kirkaEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 9:
                infoText.text = "成就达成!\n 你获得奖励: 80000 金币.";
                infoImage.sprite = Sprite.Create(bowEffectIco, new Rect(0, 0, bowEffectIco.width, bowEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 10:
                infoText.text = "成就达成!\n 你获得奖励: 50000 金币.";
                infoImage.sprite = Sprite.Create(bultEffectIco, new Rect(0, 0, bultEffectIco.width, bultEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 11:
                infoText.text = "成就达成!\n 你获得奖励: 65000 金币.";
                infoImage.sprite = Sprite.Create(cleaverEffectIco, new Rect(0, 0, cleaverEffectIco.width, cleaverEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 12:
                infoText.text = "成就达成!\n 你获得奖励: 110000 金币.";
                infoImage.sprite = Sprite.Create(firewoodEffectIco, new Rect(0, 0, firewoodEffectIco.width, firewoodEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 13:
                infoText.text = "成就达成!\n 你获得奖励: 60000 金币.";
                infoImage.sprite = Sprite.Create(malletEffectIco, new Rect(0, 0, malletEffectIco.width, malletEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 14:
                infoText.text = "成就达成!\n 你获得奖励: 30000 金币.";
                infoImage.sprite = Sprite.Create(meatEffectIco, new Rect(0, 0, meatEffectIco.width, meatEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 15:
                infoText.text = "成就达成!\n 你获得奖励: 10000 金币.";
                infoImage.sprite = Sprite.Create(motykaEffectIco, new Rect(0, 0, motykaEffectIco.width, motykaEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 16:
                infoText.text = "成就达成!\n 你获得奖励: 100000 金币.";
                infoImage.sprite = Sprite.Create(rub1EffectIco, new Rect(0, 0, rub1EffectIco.width, rub1EffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 17:
                infoText.text = "成就达成!\n 你获得奖励: 100000 金币.";
                infoImage.sprite = Sprite.Create(rub2EffectIco, new Rect(0, 0, rub2EffectIco.width, rub2EffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 18:
                infoText.text = "成就达成!\n 你获得奖励: 100000 金币.";
                infoImage.sprite = Sprite.Create(rub3EffectIco, new Rect(0, 0, rub3EffectIco.width, rub3EffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 19:
                infoText.text = "成就达成!\n 你获得奖励: 45000 金币.";
                infoImage.sprite = Sprite.Create(shovelEffectIco, new Rect(0, 0, shovelEffectIco.width, shovelEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 20:
                infoText.text = "成就达成!\n +150 金币.";
                infoImage.sprite = Sprite.Create(bagGold, new Rect(0, 0, bagGold.width, bagGold.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 21:
                infoText.text = "成就达成!\n 你获得奖励: 50000 金币.";
                infoImage.sprite = Sprite.Create(bookEffectIco, new Rect(0, 0, bookEffectIco.width, bookEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 22:
                infoText.text = "成就达成!\n 你获得奖励: 18000 金币.";
                infoImage.sprite = Sprite.Create(emeraldEffectIco, new Rect(0, 0, emeraldEffectIco.width, emeraldEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 23:
                infoText.text = "成就达成!\n 你获得奖励: 50000 金币.";
                infoImage.sprite = Sprite.Create(korzEffectIco, new Rect(0, 0, korzEffectIco.width, korzEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            case 24:
                infoText.text = "成就达成!\n 你获得奖励: 20000 金币.";
                infoImage.sprite = Sprite.Create(pigEffectIco, new Rect(0, 0, pigEffectIco.width, pigEffectIco.height), new Vector2(0.5f, 0.5f), 100);
                break;
            // Unknown ids reach here and clear the popup, but the window still opens below.
            default:
                infoText.text = string.Empty;
                infoImage.sprite = null;
                break;
        }
        // The window is shown and the sound plays right after the content is set, inside the same
        // frame, before the first yield.
        infoWindow.SetActive(true);
        AudiosManager.instance.PlayingSound("Push");
        // The sprite built by this call is stored as a marker, so after the wait this coroutine
        // can tell whether a later call has put its own sprite in.
        Sprite shown = infoImage.sprite;
        yield return new WaitForSeconds(5f);
        // If a later popup replaced the sprite, this call leaves the window open so the later
        // coroutine can close it after its own 5 seconds. With the default case, both the marker
        // and the current sprite are null, so the test matches unless another popup has set a
        // sprite.
        if (infoImage.sprite == shown)
        {
            infoWindow.SetActive(false);
        }
        // Destroys the sprite this call created, even when a later popup has replaced it. This
        // frees the Sprite object but not the texture it came from.
        Destroy(shown);
    }
}

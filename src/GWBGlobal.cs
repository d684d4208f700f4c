/*
 * Runs the menu and match flow of a Unity game. In the main menu scene it shows coins, the chosen
 * character and its lock state, all read from PlayerPrefs, and its buttons cycle characters, buy a
 * character for 100 coins or load a match scene. In the solo and team match scenes, Start spawns
 * an initial batch of Childs prefabs on the NavMesh, then one more every half to one second, and
 * starts a one-second countdown coroutine from 115. The countdown refreshes the ranking rows on
 * even ticks and, at zero, runs gameend, which freezes AI agents, adds the player's MyTailSaved to
 * the Coin pref, tweens the camera out and shows the end menu. State is shared through static
 * fields (timer, gameStart, Alliance, Enemy, instance) and PlayerPrefs keys such as Coin,
 * GWBCurrentChar and CurrentCharlock<n>.
 */
using DG.Tweening;

using PixelPlay.OffScreenIndicator;

using System.Collections;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.AI;

using UnityEngine.SceneManagement;

using UnityEngine.UI;



public class GWBGlobal : MonoBehaviour

{

    /// <summary>
    /// Seconds left in the match, shared statically. Start sets it to 115 in both match scenes, so
    /// this initializer only matters before that.
    /// </summary>
    public static int timer = 5;





    public List<Sprite> EyeOpened = new List<Sprite>();

    public List<Sprite> EyeClosed = new List<Sprite>();

    public List<Sprite> EyeHappy = new List<Sprite>();

    public List<Sprite> Tail = new List<Sprite>();

    public List<GameObject> Space = new List<GameObject>();

    public GameObject EndWatch;

    public GameObject DoubleCoins;

    /// <summary>
    /// Mirrors the Coin pref. Each writer reads the pref, changes it and writes both back, so the
    /// pref stays the source of truth.
    /// </summary>
    public int _Coin;

    public Text nameText;



    public GameObject GetAward;

    public Text CoinShowText, LockText;

    public GameObject FirstStart;

    public GameObject Arrow;

    public GameObject Fjoy;

    public GameObject ObjHand;

    public GameObject ObjText1;



    public int CurrentScore;

    public int OurCharacterNumber;



    public Text timerText;

    public Text Score;



    /// <summary>
    /// Row objects indexed by rank minus one; gameend enables a GWBButtonEffect on the row of the
    /// player's rank.
    /// </summary>
    public GameObject[] RankingText;

    /// <summary>
    /// Fixed ranking rows, top to tenth. In each row, child 0 is the name-and-score label and child
    /// 1 an "X" count label. RankRefresh fills all ten rows, RankRefreshT only the first two.
    /// </summary>
    public GameObject first;

    public GameObject second;

    public GameObject third;

    public GameObject four;

    public GameObject five;

    public GameObject six;

    public GameObject seven;

    public GameObject eight;

    public GameObject nine;

    public GameObject ten;

    /// <summary>
    /// Every competitor root. The HeadBehaviour sits at child 0 of child 0, and the GWBNamePosition
    /// one level further down. RankRefresh sorts this array in place, so during a solo match its
    /// order changes.
    /// </summary>
    public GameObject[] OurPlayers;



    public GameObject mainmenu;

    public GameObject Childs,playermainmenu;

    /// <summary>
    /// Counts of Childs that Start spawns at once in the team and solo scenes.
    /// </summary>
    public int StartingchildinTeamScene, StartingchildinSoloScene;



    /// <summary>
    /// Cleared by gameend; while false, Update zooms the camera out.
    /// </summary>
    public static bool gameStart=true;

    /// <summary>
    /// Team totals compared by RankRefreshT and gameend; nothing in this class writes them.
    /// </summary>
    public static int Alliance, Enemy;

    public GameObject timeleftText;

    public GameObject timeLEFTIMAGE;



    /// <summary>
    /// Set in Start, so it is null until the first instance's Start has run.
    /// </summary>
    public static GWBGlobal instance;



    void Start()

    {

        gameStart = true;

        instance = this;

        Application.targetFrameRate = 60;





        // Menu branch. The award button shows only when VideoAppear is 1. The "100" price label
        // shows only when the selected character's lock pref is 0 and it is not character 1, which
        // counts as unlocked by default.
        if (SceneManager.GetActiveScene().name == "GWBMainMenu")

        {

            if (GlobalValue_GWB.VideoAppear == 1)

            {

                GetAward.SetActive(true);

            }

            else

            {

                GetAward.SetActive(false);



            }

            // For GWBCurrentChar 3 the key is CurrentCharlock3; a missing key reads as 0, meaning
            // locked.
            if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1), 0) == 0 && PlayerPrefs.GetInt("GWBCurrentChar", 1) != 1)

            {

                LockText.gameObject.SetActive(true);

                LockText.text = "100";

            }

            else

            {

                LockText.gameObject.SetActive(false);



            }

            _Coin = PlayerPrefs.GetInt("Coin", 0);

            CoinShowText.text = _Coin.ToString();

            // GWBFirstGame stays 0 until a solo match starts, so these tutorial widgets show on
            // every menu visit before then.
            if (PlayerPrefs.GetInt("GWBFirstGame", 0) == 0)

            {

                FirstStart.SetActive(true);

                Arrow.SetActive(true);

            }



            // An empty stored name, which is also what a missing key returns, is replaced by a
            // fixed default before it is shown.
            if (PlayerPrefs.GetString("GWBName") == string.Empty)

            {

                PlayerPrefs.SetString("GWBName", "小可爱");

            }

            nameText.text = PlayerPrefs.GetString("GWBName");

        }

        if (SceneManager.GetActiveScene().name == "SampleScene")

        {

            // First solo match: hides the joystick object and shows the hand and text hints. The
            // flag is set straight after, so later loads skip this.
            if (PlayerPrefs.GetInt("GWBFirstGame") == 0)

            {

                Fjoy.SetActive(false);

                ObjHand.SetActive(true);

                ObjText1.SetActive(true);



            }

            PlayerPrefs.SetInt("GWBFirstGame", 1);



            // 115 ticks of about one second each. This must be assigned before starttimer, since
            // the coroutine reads timer on every tick.
            timer = 115;

            starttimer();

            // Places StartingchildinSoloScene objects up front.
            for (int i = 0; i < StartingchildinSoloScene; i++)

            {

                Instantiate(Childs, GetRandomPoint(80f), Quaternion.identity);

            }



            // Begins the endless trickle of spawns on top of the initial batch.
            StartCoroutine("instantiateCHILD");





        }

        else if (SceneManager.GetActiveScene().name == "TEAM")

        {

            timer = 115;



            // Team countdown, which refreshes the two team rows instead of the ten solo rows.
            starttimert();



            // Same as the solo loop, with half the spread radius (40 instead of 80).
            for (int i = 0; i < StartingchildinTeamScene; i++)

            {

                Instantiate(Childs, GetRandomPoint(40f), Quaternion.identity);

            }



            StartCoroutine("instantiateCHILD");





        }

    }



    /// <summary>
    /// Button target that returns to the menu scene.
    /// </summary>
    public void manimen()

    {

        SceneManager.LoadScene("GWBMainMenu");



    }

    /// <summary>
    /// Starts the countdown by string name, the same name StartTimer uses to chain itself.
    /// </summary>
    public void starttimer()

    {

        StartCoroutine("StartTimer");

    }

    public void starttimert()

    {

        StartCoroutine("StartTimerTeam");

    }



    /// <summary>
    /// End-of-match sequence, run once when the countdown reaches 0. The order is: freeze AI, lay
    /// out team rows and add coins, clear gameStart, move players away, tween the camera, then in
    /// solo play the canvas animation and add coins for the player's rank, and finally show an ad
    /// and the end menu. Everything runs within one frame; the trailing yield only satisfies the
    /// iterator form.
    /// </summary>
    IEnumerator gameend()

    {





        // Each "Ai" object's first child must carry a NavMeshAgent. Velocity is zeroed before the
        // agent is disabled so the object stops where it is.
        foreach (GameObject child in GameObject.FindGameObjectsWithTag("Ai"))

        {

            child.transform.GetChild(0).GetComponent<NavMeshAgent>().velocity = Vector3.zero;

            child.transform.GetChild(0).GetComponent<NavMeshAgent>().enabled = false;





        }



        // Team only: re-anchors the top three rows to the top centre at x 0 and drops them 80
        // units to lay out the result.
        if (SceneManager.GetActiveScene().name == "TEAM")

        {

            first.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);

            first.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);

            second.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);

            second.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);

            third.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1);

            third.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1);



            first.GetComponent<RectTransform>().localPosition = new Vector3(0, first.GetComponent<RectTransform>().localPosition.y - 80, 0);

            second.GetComponent<RectTransform>().localPosition = new Vector3(0, second.GetComponent<RectTransform>().localPosition.y - 80, 0);

            third.GetComponent<RectTransform>().localPosition = new Vector3(0, third.GetComponent<RectTransform>().localPosition.y - 80, 0);







            // The row not holding the alliance loses children 1 and 2, since RankRefreshT writes
            // the player's count only into the alliance row's child 1. A tie (Enemy == Alliance)
            // counts as the alliance leading.
            if (Enemy > Alliance)

            {



                first.transform.GetChild(1).gameObject.SetActive(false);

                first.transform.GetChild(2).gameObject.SetActive(false);

            }

            else

            {



                second.transform.GetChild(1).gameObject.SetActive(false);

                second.transform.GetChild(2).gameObject.SetActive(false);

            }



            // Team scoring uses OurPlayers[0], which is not sorted in this mode. Example: Coin 40
            // and MyTailSaved 12 give 52.
            _Coin = PlayerPrefs.GetInt("Coin") + OurPlayers[0].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

            PlayerPrefs.SetInt("Coin", _Coin);



            GameObject.Find("Canvas").transform.GetChild(0).gameObject.SetActive(false);



        }

        // From here on, Update lerps the orthographic size toward 72.
        gameStart = false;



        for (int i = 0; i < OurPlayers.Length; i++)

        {

            // Moves each competitor's innermost tracked object to x 1000, out of the arena.
            OurPlayers[i].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).transform.position = new Vector3(1000, 0, 0);

        }



        // DOTween moves the main camera to (0,16,0) over three seconds while Update zooms it.
        Camera.main.transform.DOMove(new Vector3(0, 16, 0), 3f);





        if (SceneManager.GetActiveScene().name == "SampleScene")

        {

            GameObject.Find("Canvas").GetComponent<Animation>().Play();

        }



        if (SceneManager.GetActiveScene().name == "SampleScene")

        {



            // Walks ranks 1..Length. After RankRefresh's ascending sort, rank i is
            // OurPlayers[Length - i]. Example: with ten players and the "Player"-tagged one at
            // index 7, i is 3, so RankingText[2] gets its effect and that competitor's MyTailSaved
            // is added to Coin. Every entry tagged "Player" is counted this way.
            for (int i = 1; i <= OurPlayers.Length; i++)

            {

                if (OurPlayers[OurPlayers.Length - i].CompareTag("Player"))

                {

                    RankingText[i - 1].GetComponent<GWBButtonEffect>().enabled = true;

                    _Coin = PlayerPrefs.GetInt("Coin") + OurPlayers[OurPlayers.Length - i].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

                    PlayerPrefs.SetInt("Coin", _Coin);



                    // When the player ranks last (i == Length, index 0), row ten is rewritten from
                    // OurPlayers[Length - 10] with its current count.
                    if (i == OurPlayers.Length)

                    {

                        ten.transform.GetChild(0).GetComponent<Text>().text = "10: " + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

                        ten.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();



                    }





                }

            }

        }



        CallShowAds();



        mainmenu.SetActive(true);

        // The watch and double-coin buttons follow VideoAppear, the same as the menu's award
        // button.
        if (GlobalValue_GWB.VideoAppear == 1)

        {

            EndWatch.SetActive(true);

            DoubleCoins.SetActive(true);

        }

        else

        {

            EndWatch.SetActive(false);

            DoubleCoins.SetActive(false);

        }

        yield return null;

    }





    /// <summary>
    /// Reaches the current Android activity through UnityPlayer and calls its show_Inter_Ad method.
    /// Because it uses AndroidJavaClass, it only works in an Android player build.
    /// </summary>
    public void CallShowAds()

    {

        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");



        jo.Call("show_Inter_Ad");

    }





    /// <summary>
    /// Spawns one Childs within radius 40 in either match scene, waits 0.5 to 1 unscaled seconds,
    /// then starts a fresh copy of itself. Spawning therefore continues for the life of this
    /// behaviour: nothing in this class stops it, and timeScale does not slow it.
    /// </summary>
    IEnumerator instantiateCHILD()

    {

        if (SceneManager.GetActiveScene().name == "SampleScene")

        {

            Instantiate(Childs, GetRandomPoint(40f), Quaternion.identity);

        }

        else if (SceneManager.GetActiveScene().name == "TEAM")

        {

            Instantiate(Childs, GetRandomPoint(40f), Quaternion.identity);

        }

        yield return new WaitForSecondsRealtime(Random.Range(0.5f, 1f));

        StartCoroutine("instantiateCHILD");

    }



    /// <summary>
    /// Picks a random point inside a sphere of radius rad around the world origin and snaps it to
    /// the nearest NavMesh position within rad.
    /// </summary>
    public Vector3 GetRandomPoint(float rad)

    {

        Vector3 randomPoint = Random.insideUnitSphere * rad;

        NavMeshHit hit;

        NavMesh.SamplePosition(randomPoint, out hit, rad, NavMesh.AllAreas);

        return hit.position;

    }



    /// <summary>
    /// Loads the solo scene if the selected character is 1 or its CurrentCharlock pref is 1.
    /// Otherwise it shows an Android toast and, when VideoAppear is 1, asks Service_GWB on this
    /// object for video 13. The lock read has no explicit default, which still yields 0 for a
    /// missing key.
    /// </summary>
    public void startgame()

    {

        if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1)) == 1 || PlayerPrefs.GetInt("GWBCurrentChar", 1) == 1)

        {

            SceneManager.LoadScene("SampleScene");

        }

        else

        {

            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("showToast", "该皮肤未解锁");



            if (GlobalValue_GWB.VideoAppear == 1)

            {

                transform.GetComponent<Service_GWB>().CallVideo(13);

            }

        }

    }

    /// <summary>
    /// Same gate as startgame, but loads TEAM instead.
    /// </summary>
    public void startgameTeam()

    {

        if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1)) == 1 || PlayerPrefs.GetInt("GWBCurrentChar", 1) == 1)

        {

            SceneManager.LoadScene("TEAM");

        }

        else

        {

            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("showToast", "该皮肤未解锁");



            if (GlobalValue_GWB.VideoAppear == 1)

            {

                transform.GetComponent<Service_GWB>().CallVideo(13);

            }

        }

    }

    /// <summary>
    /// Buys the selected locked character for 100 coins. Example: Coin 250 becomes 150,
    /// CurrentCharlock&lt;n&gt; becomes 1 and the price label hides. With fewer than 100 coins
    /// nothing is spent; a toast shows and a video may be offered. Already unlocked characters and
    /// character 1 pass through untouched.
    /// </summary>
    public void UnLockSkin()

    {

        if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1)) == 0 && PlayerPrefs.GetInt("GWBCurrentChar", 1) != 1)

        {

            if (PlayerPrefs.GetInt("Coin") >= 100)

            {

                _Coin = PlayerPrefs.GetInt("Coin") - 100;

                PlayerPrefs.SetInt("Coin", _Coin);

                CoinShowText.text = _Coin.ToString();

                PlayerPrefs.SetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1), 1);

                LockText.gameObject.SetActive(false);



            }

            else

            {

                AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

                AndroidJavaObject jo = up.GetStatic<AndroidJavaObject>("currentActivity");

                jo.Call("showToast", "金币不足");



                if (GlobalValue_GWB.VideoAppear == 1)

                {

                    transform.GetComponent<Service_GWB>().CallVideo(13);

                }

            }

        }

    }

    /// <summary>
    /// Steps GWBCurrentChar forward, wrapping from OurCharacterNumber back to 1; with 5 characters,
    /// 5 goes to 1. SpriteChanger.CharChanged is called after the pref is written, so it can read
    /// the new index.
    /// </summary>
    public void RightButtonPlus()

    {



        if (PlayerPrefs.GetInt("GWBCurrentChar", 1) < OurCharacterNumber)

        {

            PlayerPrefs.SetInt("GWBCurrentChar", PlayerPrefs.GetInt("GWBCurrentChar", 1) + 1);

            playermainmenu.GetComponent<SpriteChanger>().CharChanged();

        }

        else

        {

            PlayerPrefs.SetInt("GWBCurrentChar", 1);

            playermainmenu.GetComponent<SpriteChanger>().CharChanged();

        }



        // Re-evaluates the price label for the new selection with the same rule as Start.
        if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1), 0) == 0 && PlayerPrefs.GetInt("GWBCurrentChar", 1) != 1)

        {

            LockText.gameObject.SetActive(true);

            LockText.text = "100";

        }

        else

        {

            LockText.gameObject.SetActive(false);



        }



    }

    /// <summary>
    /// Mirror of RightButtonPlus: 1 wraps to OurCharacterNumber, so with 5 characters, 1 goes to 5.
    /// </summary>
    public void LeftButtonMinus()

    {

        if (PlayerPrefs.GetInt("GWBCurrentChar", 1) > 1)

        {

            PlayerPrefs.SetInt("GWBCurrentChar", PlayerPrefs.GetInt("GWBCurrentChar", 1) - 1);

            playermainmenu.GetComponent<SpriteChanger>().CharChanged();



        }

        else

        {

            PlayerPrefs.SetInt("GWBCurrentChar", OurCharacterNumber);

            playermainmenu.GetComponent<SpriteChanger>().CharChanged();



        }



        if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1), 0) == 0 && PlayerPrefs.GetInt("GWBCurrentChar", 1) != 1)

        {

            LockText.gameObject.SetActive(true);

            LockText.text = "100";

        }

        else

        {

            LockText.gameObject.SetActive(false);



        }

    }

    /// <summary>
    /// Stores the entered name, substituting the fixed default for an empty string.
    /// </summary>
    public void GetInput(string name)

    {

        if (name == string.Empty)

        {

            PlayerPrefs.SetString("GWBName", "小可爱");

        }

        else

        {

            PlayerPrefs.SetString("GWBName", name);

        }

    }



    /// <summary>
    /// One team countdown tick. After one scaled second it refreshes the two team rows on even
    /// values. It then either counts down and starts a fresh copy of itself, or, at exactly 0,
    /// hides the last-seconds widgets and starts gameend. A negative timer does neither, which ends
    /// the chain.
    /// </summary>
    IEnumerator StartTimerTeam()

    {

        yield return new WaitForSeconds(1f);

        if (timer % 2 == 0)

        {

            RankRefreshT();

        }

        if (timer > 0)

        {

            // The last-seconds widgets appear when timer reads 11, before the decrement, so they
            // first show 0:10.
            if (timer == 11)

            {

                timeLEFTIMAGE.SetActive(true);

                timeleftText.SetActive(true);



            }

            timer--;



            // timer / 60 is integer division before Floor; for example 74 gives "1:14" and 9 gives
            // "0:09".
            timeleftText.GetComponent<Text>().text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");



            timerText.text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");

            StartCoroutine("StartTimerTeam");

        }

        else if (timer == 0)

        {

            timeLEFTIMAGE.SetActive(false);

            timeleftText.SetActive(false);

            StartCoroutine("gameend");



        }

    }



    /// <summary>
    /// Solo version of StartTimerTeam; identical except that even ticks call RankRefresh.
    /// </summary>
    IEnumerator StartTimer()

    {

        yield return new WaitForSeconds(1f);

        // Parity is checked before the decrement. Starting from 115, the refresh runs on the ticks
        // reading 114, 112 and so on down to 0, so the ranking is refreshed right before gameend.
        if (timer % 2 == 0)

        {

            RankRefresh();

        }

        if (timer > 0)

        {

            if (timer == 11)

            {

                timeLEFTIMAGE.SetActive(true);

                timeleftText.SetActive(true);



            }



            timer--;



            timeleftText.GetComponent<Text>().text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");



            timerText.text = Mathf.Floor(timer / 60).ToString("0") + ":" + (timer % 60).ToString("00");

            StartCoroutine("StartTimer");

        }

        else if (timer == 0)

        {

            timeLEFTIMAGE.SetActive(false);

            timeleftText.SetActive(false);

            StartCoroutine("gameend");



        }

    }

    /// <summary>
    /// Orders competitors by MyTailSaved ascending, with null entries placed before any object; for
    /// example, 3 against 7 gives -1.
    /// </summary>
    int killedcomparaison(GameObject a, GameObject b)

    {

        if (a == null)

        {

            return b == null ? 0 : -1;

        }

        if (b == null)

        {

            return 1;

        }

        int v1 = a.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

        int v2 = b.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

        return v1.CompareTo(v2);



    }



    /// <summary>
    /// Fills the top two rows with the team totals, the leading side first; a tie puts the alliance
    /// first. The player's own count, taken from OurPlayers[0], goes into child 1 of whichever row
    /// holds the alliance.
    /// </summary>
    public void RankRefreshT()

    {

        if (Enemy > Alliance)

        {

            first.transform.GetChild(0).GetComponent<Text>().text = "1: 敌军联盟 (" + Enemy.ToString() + ")";

            second.transform.GetChild(0).GetComponent<Text>().text = "2: 友军联盟 (" + Alliance.ToString() + ")";

            second.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[0].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        }

        else

        {

            first.transform.GetChild(0).GetComponent<Text>().text = "1: 友军联盟 (" + Alliance.ToString() + ")";

            second.transform.GetChild(0).GetComponent<Text>().text = "2: 敌军联盟 (" + Enemy.ToString() + ")";

            first.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[0].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();



        }

    }



    /// <summary>
    /// Shows CurrentScore in the Score label and saves it as MyLastScore.
    /// </summary>
    public void ScoreUpdate()

    {

        Score.text = "当前分数 : " + CurrentScore.ToString();

        PlayerPrefs.SetInt("MyLastScore", CurrentScore);





    }

    /// <summary>
    /// Same ordering as killedcomparaison; this is the comparer RankRefresh passes to Array.Sort.
    /// </summary>
    int killedcomparaisonT(GameObject a, GameObject b)

    {

        if (a == null)

        {

            return b == null ? 0 : -1;

        }

        if (b == null)

        {

            return 1;

        }

        int v1 = a.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

        int v2 = b.transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved;

        return v1.CompareTo(v2);

    }



    /// <summary>
    /// Sorts OurPlayers in place, ascending, so the last element leads, and row k shows
    /// OurPlayers[Length - k]. It needs at least ten entries, each with the expected child layout,
    /// or indexing throws. Example with 12 competitors: row 1 is index 11 and row 10 is index 2;
    /// indexes 0 and 1 are not shown.
    /// </summary>
    public void RankRefresh()

    {





        System.Array.Sort<GameObject>(OurPlayers, killedcomparaisonT);

        first.transform.GetChild(0).GetComponent<Text>().text = "1: " + OurPlayers[OurPlayers.Length - 1].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 1].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        second.transform.GetChild(0).GetComponent<Text>().text = "2: " + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        third.transform.GetChild(0).GetComponent<Text>().text = "3: " + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        four.transform.GetChild(0).GetComponent<Text>().text = "4: " + OurPlayers[OurPlayers.Length - 4].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 4].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        five.transform.GetChild(0).GetComponent<Text>().text = "5: " + OurPlayers[OurPlayers.Length - 5].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 5].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        six.transform.GetChild(0).GetComponent<Text>().text = "6: " + OurPlayers[OurPlayers.Length - 6].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 6].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        seven.transform.GetChild(0).GetComponent<Text>().text = "7: " + OurPlayers[OurPlayers.Length - 7].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 7].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        eight.transform.GetChild(0).GetComponent<Text>().text = "8: " + OurPlayers[OurPlayers.Length - 8].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 8].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        nine.transform.GetChild(0).GetComponent<Text>().text = "9: " + OurPlayers[OurPlayers.Length - 9].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 9].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";

        ten.transform.GetChild(0).GetComponent<Text>().text = "10: " + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<GWBNamePosition>().name + " (" + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString() + ")";





        // Child 1 of each row repeats the same count as "X" followed by the number.
        first.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 1].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        second.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 2].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        third.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 3].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        four.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 4].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        five.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 5].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        six.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 6].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        seven.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 7].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        eight.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 8].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        nine.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 9].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();

        ten.transform.GetChild(1).GetComponent<Text>().text = "X" + OurPlayers[OurPlayers.Length - 10].transform.GetChild(0).transform.GetChild(0).GetComponent<HeadBehaviour>().MyTailSaved.ToString();











    }





    /// <summary>
    /// Runs every frame in every scene.
    /// </summary>
    void Update()

    {

        if (!gameStart)

        {

            // Frame-rate-scaled lerp: each frame closes 3 times deltaTime of the gap to 72, about
            // 5% per frame at 60 fps.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, 72, 3f * Time.deltaTime);



        }



        // The menu re-reads the prefs every frame, so the price label and coin count follow any
        // pref change without an explicit refresh.
        if (SceneManager.GetActiveScene().name == "GWBMainMenu")

        {

            if (PlayerPrefs.GetInt("CurrentCharlock" + PlayerPrefs.GetInt("GWBCurrentChar", 1), 0) == 0 && PlayerPrefs.GetInt("GWBCurrentChar", 1) != 1)

            {

                LockText.gameObject.SetActive(true);

                LockText.text = "100";



            }

            else

            {

                LockText.gameObject.SetActive(false);



            }



            _Coin = PlayerPrefs.GetInt("Coin", 0);

            CoinShowText.text = _Coin.ToString();

        }

    }

}

/*
 * Holds the single persistent root object that gives static access to the game's managers and runs
 * the state machine. Awake records the instance, optionally wipes all PlayerPrefs, loads
 * preferences and marks the object to survive scene loads. Start then shows startup ads and loads
 * the menu level. The static accessors read through instance, so they depend on Awake having run.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour
{
    public bool resetPrefs;
    public SoundManager sound;
    public AdsManager adsManager;
    public GameManager game;
    public UIManager ui;
    public StoreManager store;
    public LeaderboardManager scores;
    public NotificationManager notifications;

    public static GameRoot instance { get; private set; }
    public StateBase currentState { get; private set; }

    void Awake()
    {
        Debug.Log("GameRoot > awake");

        instance = this;

        if (resetPrefs)
        {
            Debug.Log("GameRoot > reseting prefs");

            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
        }

        // загружаем префренции
        PlayerPrefsExt.LoadPrefs();

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        Ads.ShowStartupAds();
        Application.LoadLevel(Config.MenuLevelIndex);
    }

    /// <summary>
    /// Leaves the current state, clears the UI queue, then enters the new one. The UI is cleared
    /// before EnterState so panels shown by the new state are not wiped. A null argument fails at
    /// EnterState after the old state has already been left.
    /// </summary>
    public static void SetState(StateBase state)
    {
        Debug.Log("GameRoot > set new state: " + state);

        // выходим из прошлого состояния
        if (instance.currentState != null)
        {
            instance.currentState.LeaveState();
        }

        // очищаем очередь интерфейса
        instance.ui.Clear();

        // устанавливаем состояние
        instance.currentState = state;

        // входим в новое состояние
        state.EnterState();
    }

    public static SoundManager Sound
    {
        get
        {
            return instance.sound;
        }
    }

    public static Transform Player
    {
        get
        {
            return instance.game.playerRef.transform;
        }
    }

    public static AdsManager Ads
    {
        get
        {
            return instance.adsManager;
        }
    }

    public static GameManager Game
    {
        get
        {
            return instance.game;
        }
    }

    public static UIManager UI
    {
        get
        {
            return instance.ui;
        }
    }

    public static StoreManager Store
    {
        get
        {
            return instance.store;
        }
    }

    public static LeaderboardManager Scores
    {
        get
        {
            return instance.scores;
        }
    }

    public static NotificationManager Notifications
    {
        get
        {
            return instance.notifications;
        }
    }
}

/*
 * Persistent singleton that holds the player's coins, settings and pet, and carries them across
 * sessions through PlayerPrefs. Awake loads the saved state, replays the time the app was closed
 * on the pet in 10-second steps, and starts analytics. Pausing or quitting saves, and resuming
 * reloads and replays again. On save, a clone of the pet is simulated a day ahead. A counter of
 * notification ids, also kept in PlayerPrefs, lets every scheduled notification be cancelled
 * later. A deep-sleep flag in PlayerPrefs stops both the replay and the forward simulation.
 */
using UnityEngine;
using Area730.Notifications;
using System;

public class GameData : MonoBehaviour
{
    //Singleton
    public static GameData instance = null;        

    /// <summary>
    /// Compared with the saved version string on Load; a mismatch runs OldVersionsUpdates before
    /// the offline replay.
    /// </summary>
    public string version = "2.0.3";
    [HideInInspector]
    public GoogleAnalyticsV4 googleAnalytics;

    public Pet pet;
    public bool isFirstTime = false;
    /// <summary>
    /// When true, Save writes nothing, and Load deletes every preference and starts as a first-time
    /// player.
    /// </summary>
    public bool clearPref = false;
    public bool removeAdsWasPurchased = false;

    private int _logOffSeconds = 0;
    public DateTime currentDate;
    private DateTime _oldDate;
    /// <summary>
    /// Seconds between the last save and this Load; RecoveryCuroutineStates turns this into
    /// simulation steps.
    /// </summary>
    private double _totalSecond = 0;
    public string loadScene;
    public int areSoundsOn = 1;
    public int areNotificationsOn = 1;
    public int coins = 0;
    public bool inEditMode = false;
    public bool hasRecoveryModeEnded = true;
    /// <summary>
    /// The last id handed to a notification, saved as notiId so that ids 1 to notiId can still be
    /// cancelled after a restart.
    /// </summary>
    private int notiId = 0;

    /// <summary>
    /// Length in seconds of one simulated tick, used both for the offline replay and for the
    /// forward simulation.
    /// </summary>
    private int _secondsPerStep = 10;


    void Awake()
    {
        googleAnalytics = GoogleAnalyticsV4.instance;
        // The pet must be the first child of this object; PredictiveCoroutineStates clones that
        // same child.
        pet = transform.GetChild(0).gameObject.GetComponent<Pet>();

        //Check if instance already exists
        if (instance == null)
            //if not, set instance to this
            instance = this;

        //If instance already exists and it's not this:
        else if (instance != this)
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameData.
            Destroy(gameObject);

        //Sets this to not be destroyed when reloading scene
        DontDestroyOnLoad(gameObject);

        // Load runs before WakeUpDeepSleepMode, so its replay still sees an inDeepSleep flag left
        // by EnterDeepSleepMode and skips; the flag is cleared only afterwards.
        Load();
        WakeUpDeepSleepMode();

        // isFirstTime was just set by Load, so the pet's loop starts here only when saved data was
        // found.
        if (!isFirstTime)
        {
            pet.StartLiving();
        }

        StartGoogleAnalytics();
        SetGoogleAnalyticsScreen("Main Menu");
    }
    void Start()
    {
        if (!isFirstTime)
        {
            NotificationsInit();
        }
    }

    public void NotificationsInit()
    {
        ClearAllNotifications();
        CancelAllNotifications();
    }

    void OnApplicationQuit()
    {        
        // Nothing is saved until the isInitializeGame preference is 1, so quitting before then
        // leaves stored data as it was.
        if (PlayerPrefs.GetInt("isInitializeGame") == 1)
        {
            StopGoogleAnalytics();
            Save();
            pet.StopAllPetCoroutines();
        }
    }

    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Minimize, SmartPhon Standby.
            if (PlayerPrefs.GetInt("isInitializeGame") == 1)
            {
                Save();
                pet.StopAllPetCoroutines();
            }
        }
        else
        {
            if (!isFirstTime)
            {
                // Load recomputes the time spent paused and replays it on the pet before the pet's
                // loop restarts.
                Load();
                pet.StartLiving();
            }
        }
    }        

    public void Save()
    {
        if (!clearPref)
        {
            PlayerPrefs.DeleteKey("population");

            // General Data
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetInt("isFirstSacrifice", pet.isFirstSacrifice);            
            PlayerPrefs.SetInt("areSoundsOn", areSoundsOn);
            PlayerPrefs.SetInt("areNotificationsOn", areNotificationsOn);
            PlayerPrefs.SetString("version", version);

            // Species Data
            PlayerPrefs.SetString("namePet", pet.namePet);
            PlayerPrefs.SetFloat("levelBar", pet.levelBar);
            PlayerPrefs.SetInt("level", pet.level);
            PlayerPrefs.SetInt("hungerBar", pet.hungerBar);
            PlayerPrefs.SetInt("energyBar", pet.energyBar);
            PlayerPrefs.SetInt("healthBar", pet.healthBar);            
            PlayerPrefs.SetInt("happinessBar", pet.happinessBar);

            PlayerPrefs.SetInt("poopOnScreen", pet.poopOnScreen);
            PlayerPrefs.SetInt("stinkOnScreen", pet.stinkOnScreen);

            PlayerPrefs.SetInt("stage", (int)pet.stage);
            PlayerPrefs.SetInt("age", pet.age);

            PlayerPrefs.SetFloat("weight", pet.weight);
            PlayerPrefs.SetString("favoriteFood", pet.favoriteFood);

            PlayerPrefs.SetInt("sick", pet.sick);
            PlayerPrefs.SetInt("weightAlert", pet.weightAlert);

            PlayerPrefs.SetInt("logOffSeconds", _logOffSeconds);
            PlayerPrefs.SetInt("hungerTimeCounter", pet.hungerTimeCouter);
            PlayerPrefs.SetInt("healthTimeCounter", pet.healthTimeCounter);
            PlayerPrefs.SetInt("energyTimeCounter", pet.energyTimeCounter);
            PlayerPrefs.SetInt("happinessTimeCounter", pet.happinessTimeCounter);
            PlayerPrefs.SetInt("poopOnScreenTimeCounter", pet.poopOnScreenTimeCounter);
            PlayerPrefs.SetInt("stinkOnScreenTimeCounter", pet.stinkOnScreenTimeCounter);
            PlayerPrefs.SetInt("ageTimeCounter", pet.ageTimeCounter);

            // Witnesses
            PlayerPrefs.SetInt("eatWitnessCounter", pet.eatWitnessCounter);
            string witnessesName = string.Empty;
            // Joins the ten names with '#', and the Substring drops the trailing separator, giving
            // "A#B#...#J". Load splits on '#', so a name containing '#' would shift every later
            // entry.
            for(int i = 0; i < 10; i++)
            {
                witnessesName = witnessesName + pet.witness[i] + "#";
            }
            witnessesName = witnessesName.Substring(0, witnessesName.Length - 1);
            PlayerPrefs.SetString("witnessName", witnessesName);
            string witnessesStatus = string.Empty;
            for (int i = 0; i < 10; i++)
            {
                witnessesStatus = witnessesStatus + pet.witnessStatus[i] + "#";
            }
            witnessesStatus = witnessesStatus.Substring(0, witnessesStatus.Length - 1);
            PlayerPrefs.SetString("witnessStatusString", witnessesStatus);            

            // Only sleeping is kept across sessions; any other state is saved as idle.
            if (pet.state == Pet.enState.sleeping)
            {                
                PlayerPrefs.SetInt("state", (int)pet.state);
            }
            else
            {
                PlayerPrefs.SetInt("state", (int)Pet.enState.idle);
            }
            
            // The save time is stored as DateTime.ToBinary text. Load parses it back to measure
            // how long the app was closed, and its presence tells Load that saved data exists.
            PlayerPrefs.SetString("timeLapseOff", DateTime.Now.ToBinary().ToString());

            // If App Close or Minimize,
            // Set prediction which Coroutine should start, and when
            try
            {
                // Runs last, after every key is written, so an exception here is swallowed and the
                // save is still complete.
                PredictiveCoroutineStates();
            }
            catch(Exception) {}
        }
    }

    public void Load()
    {
        // Scheduled notifications are cancelled on every load, including the clearPref wipe.
        CancelAllNotifications();        

        // Clear All UserData, if request is positive.
        if (clearPref)
        {
            isFirstTime = true;
            // Returning here skips the VPContainer step below.
            PlayerPrefs.DeleteAll();            
            return;
        }

        // Load his UserData, in case he have some.
        else if (PlayerPrefs.GetString("timeLapseOff", string.Empty) != string.Empty)
        {
            // timeLapseOff is written only by Save, so finding it means this is a returning
            // player.
            _logOffSeconds = PlayerPrefs.GetInt("logOffSeconds");            
            currentDate = System.DateTime.Now;

            long dateBinary = Convert.ToInt64(PlayerPrefs.GetString("timeLapseOff"));
            DateTime prevDate = DateTime.FromBinary(dateBinary);

            TimeSpan diff = currentDate.Subtract(prevDate);
            // A save at 12:00:00 loaded at 12:01:35 gives 95 seconds, which the replay turns into
            // 9 steps.
            _totalSecond = diff.TotalSeconds;

            isFirstTime = false;            
            areSoundsOn = PlayerPrefs.GetInt("areSoundsOn", 1);
            areNotificationsOn = PlayerPrefs.GetInt("areNotificationsOn", 1);
            coins = PlayerPrefs.GetInt("coins");
            pet.isFirstSacrifice = PlayerPrefs.GetInt("isFirstSacrifice");

            // Character Basic Atributes
            pet.namePet = PlayerPrefs.GetString("namePet");
            pet.levelBar = PlayerPrefs.GetFloat("levelBar");
            pet.level = PlayerPrefs.GetInt("level");
            pet.hungerBar = PlayerPrefs.GetInt("hungerBar");
            pet.energyBar = PlayerPrefs.GetInt("energyBar");
            pet.healthBar = PlayerPrefs.GetInt("healthBar");            
            pet.weight = PlayerPrefs.GetFloat("weight");
            pet.age = PlayerPrefs.GetInt("age");
            pet.favoriteFood = PlayerPrefs.GetString("favoriteFood");
            pet.sick = PlayerPrefs.GetInt("sick");
            pet.weightAlert = PlayerPrefs.GetInt("weightAlert");
            pet.poopOnScreen = PlayerPrefs.GetInt("poopOnScreen");
            pet.stinkOnScreen = PlayerPrefs.GetInt("stinkOnScreen");
            pet.stage = (Pet.enStage)PlayerPrefs.GetInt("stage");
            pet.state = (Pet.enState)PlayerPrefs.GetInt("state");
            pet.hungerTimeCouter = PlayerPrefs.GetInt("hungerTimeCounter");
            pet.healthTimeCounter = PlayerPrefs.GetInt("healthTimeCounter");
            pet.energyTimeCounter = PlayerPrefs.GetInt("energyTimeCounter");
            pet.poopOnScreenTimeCounter = PlayerPrefs.GetInt("poopOnScreenTimeCounter");
            pet.stinkOnScreenTimeCounter = PlayerPrefs.GetInt("stinkOnScreenTimeCounter");
            pet.ageTimeCounter = PlayerPrefs.GetInt("ageTimeCounter");
            pet.eatWitnessCounter = PlayerPrefs.GetInt("eatWitnessCounter");

            // Happiness
            if (!PlayerPrefs.HasKey("happinessBar") && !PlayerPrefs.HasKey("happinessTimeCounter"))
            {

                // A save missing both happiness keys starts at 60 happiness with a zero counter.
                pet.happinessBar = 60;
                pet.happinessTimeCounter = 0;
            }
            else
            {
                pet.happinessBar = PlayerPrefs.GetInt("happinessBar");
                pet.happinessTimeCounter = PlayerPrefs.GetInt("happinessTimeCounter");                
            }

            // Witnesses
            if (!PlayerPrefs.HasKey("witnessName"))
            {
                // A save with no witness data is credited 100 coins. The next Save writes
                // witnessName, so this credit happens once.
                AddCoins(100);
            }

            if (PlayerPrefs.HasKey("witnessName"))
            {
                string witnessesName = PlayerPrefs.GetString("witnessName");
                pet.witness = witnessesName.Split('#');
                string witnessesStatusString = PlayerPrefs.GetString("witnessStatusString");
                string[] witnessesStatus = witnessesStatusString.Split('#');
                for (int i = 0; i < 10; i++)
                {
                    // The status string must hold at least ten '#'-separated integers, or the
                    // index or int.Parse throws.
                    pet.witnessStatus[i] = int.Parse(witnessesStatus[i]);
                }
            }
            // Runs whether or not witness data was loaded, so the alive count matches the arrays
            // now in place.
            pet.UpdateWitnessAliveCounter();

            // A save written by another version is brought up to this one before the replay.
            if (PlayerPrefs.GetString("version") != version)
            {
                OldVersionsUpdates();
            }

            // Recovery All Coroutines State
            RecoveryCuroutineStates();
        }      

        // If is first time, set some important data
        else
        {
            // No save exists, so the flags take their defaults and no replay happens.
            isFirstTime = true;            
            areSoundsOn = 1;
            areNotificationsOn = 1;
        }
        
        // Show VPContainer, where the scene holds one (the dungeon has none).
        GameObject vpContainer = GameObject.Find("VPContainer");
        if (vpContainer != null)
            vpContainer.transform.GetChild(0).gameObject.SetActive(true);
    }

    public void AddCoins(int value)
    {
        if (value > 0)
        {
            coins = coins + value;
        }
        else
        {
            // Spending clamps at zero: 30 coins with -50 gives -20, so coins becomes 0. A value of
            // 0 also takes this path and leaves coins unchanged.
            coins = coins + value <= 0 ? 0 : coins + value;
        }
    }

    public void CreateNotification(string alertAction, string message, int seconds)
    {
        // Any scheduling error is swallowed, even though the id counter has already advanced and
        // been saved.
        try
        {
            // Ids start at 1 and are saved at once, so CancelAllNotifications can later cancel
            // every id up to this one.
            notiId++;
            PlayerPrefs.SetInt("notiId", notiId);
            // The builder's delay is in milliseconds, hence seconds * 1000.
            var builder = new NotificationBuilder(notiId, alertAction, message)
                .setTicker(alertAction)
                .setAlertOnlyOnce(true)
                .setDelay(seconds * 1000)
                .setRepeating(false)
                .setAutoCancel(false)
                .setSound("noti")
                .setInterval(0)
                .setColor("#85bc71");
            AndroidNotifications.scheduleNotification(builder.build());
        }
        catch(Exception)
        {}
    }

    public void ClearAllNotifications()
    {
        AndroidNotifications.clearAll();
    }

    public void CancelAllNotifications()
    {
        // Reads the saved counter rather than the field, so ids from a previous session are
        // cancelled too. Resetting it to 0 restarts numbering at 1.
        notiId = PlayerPrefs.GetInt("notiId");
        if (notiId > 0)
        {
            for (int i = 1; i <= notiId; i++)
            {
                AndroidNotifications.cancelNotification(i);
            }
            PlayerPrefs.SetInt("notiId", 0);
            notiId = 0;
        }
    }

    // GOOGLE ANALYTICS

    public void StartGoogleAnalytics()
    {
        // This and the two analytics methods below swallow every exception, so a missing or
        // failing tracker does not stop the caller.
        try
        {
            googleAnalytics.StartSession();
        }
        catch(Exception) {}
    }

    public void StopGoogleAnalytics()
    {
        try
        {
            googleAnalytics.StopSession();
        }
        catch(Exception) {}
    }

    public void SetGoogleAnalyticsScreen(string screen)
    {
        try
        {
            googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(screen));
        }
        catch(Exception) {}
    }

    //////////////////

    public void EnterDeepSleepMode()
    {
        // Clears notifications, sets the deep-sleep flag and quits. OnApplicationQuit's Save then
        // reaches PredictiveCoroutineStates, which returns at the flag, and the next Load skips
        // the replay.
        ClearAllNotifications();
        CancelAllNotifications();
        PlayerPrefs.SetInt("inDeepSleep", 1);
        Application.Quit();
    }

    public void WakeUpDeepSleepMode()
    {
        // Awake calls this only after Load, so the flag has already taken effect for this launch.
        PlayerPrefs.SetInt("inDeepSleep", 0);
    }

    public void RecoveryCuroutineStates()
    {
        if (PlayerPrefs.GetInt("inDeepSleep") == 1)
        {
            return;
        }

        // Replay the time spent closed
        var total = (int)(_totalSecond / _secondsPerStep);
        for (var i = 0; i < total; i++)
        {
            pet.LivingLogics(_secondsPerStep, 0);

            // Caps the replay at 4321 steps (i from 0 to 4320), about 12 hours of offline time;
            // longer gaps are cut short.
            if (i >= 4320)
            {
                break;
            }
        }

        hasRecoveryModeEnded = true;
    }
    
    public void PredictiveCoroutineStates()
    {
        // Old notifications are cancelled first, even when the deep-sleep or notifications-off
        // checks below return early.
        CancelAllNotifications();


        if (PlayerPrefs.GetInt("inDeepSleep") == 1)
        {
            return;
        }

        if (areNotificationsOn == 0)
        {
            return;
        }

        // Works on a clone of the pet child, so the simulation does not change the real pet's
        // state.
        GameObject tempGameObject     = Instantiate(transform.GetChild(0).gameObject) as GameObject;                                    
        Pet        tempPet            = tempGameObject.GetComponent<Pet>();

        // The bound is inclusive: 8641 steps, with the second argument running as an offset from 0
        // to 86400 seconds, a full day ahead.
        for (int i = 0; i <= 360*24; i++)
        {
            tempPet.LivingLogics(_secondsPerStep, i * _secondsPerStep);
        }

        // Destroy pet copy
        Destroy(tempGameObject);        
    }

    /// <summary>
    /// Brings a save from another version up to date. Happiness, witness alert, level progress and
    /// the age counter are reset, and the witnesses are restarted. Stage and level are then derived
    /// from age.
    /// </summary>
    public void OldVersionsUpdates()
    {
        // Logical Updates
        pet.happinessBar = 60;
        pet.witnessAlert = 0;

        // Age and Stage Updates
        pet.level = 0;
        pet.levelBar = 0f;
        pet.ageTimeCounter = 0;

        // Witnesses Updates
        pet.RestartWitness();
        pet.UpdateWitnessAliveCounter();

        // Ages up to 5 keep the loaded stage with level 0; 6 to 10 give Adolescence and level 1,
        // 11 to 15 give Prime and level 2, and above 15 gives Elder and level 3. For example, age
        // 12 gives Prime and level 2.
        if (pet.age > 5 && pet.age <= 10)
        {
            pet.stage = Pet.enStage.Adolescence;
            pet.level = 1;
        }
        else if (pet.age > 10 && pet.age <= 15)
        {
            pet.stage = Pet.enStage.Prime;
            pet.level = 2;
        }
        else if (pet.age > 15)
        {
            pet.stage = Pet.enStage.Elder;
            pet.level = 3;
        }
    }
}

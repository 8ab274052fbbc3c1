/*
 * Runs one race as a per-frame state machine over GameDate.gameStatus. It waits, counts down once
 * per second, then during play drives the nitro boost and the timed invincible and magnet pickups,
 * and on game over it stores scores. Awake sets the static inter instance and takes the player's
 * chosen car from ObjectPool. getCarContainer, DoInvincible and DoMagnet reach instance state
 * through inter. Each pickup's start time lives on this instance, while the flags that end it live
 * on the car (invincible) and on Props.isMagnet.
 */
using UnityEngine;

/// <summary>
/// 游戏管理器
/// </summary>
public class GameManger : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; getCarContainer, DoInvincible and DoMagnet read instance fields through it, so
    /// they need Awake to have run.
    /// </summary>
    public static GameManger inter;

    public CarContainer carContainer;
    /// <summary>
    /// 玩家选择的车子
    /// </summary>
    public static Car selectCar;
    /// <summary>
    /// Backing field for getCurCar; being static, LoadScene and Props reach the player's car
    /// without holding a reference to this component.
    /// </summary>
    static Car curCar;

    /// <summary>
    /// Time.time of the last countdown tick; it starts at 0, so the first tick comes as soon as
    /// Time.time reaches one second.
    /// </summary>
    float time;

    public static CarContainer getCarContainer
    {
        get
        {
            return inter.carContainer;
        }
    }

    /// <summary>
    /// 获取当前的车子
    /// </summary>
    public static Car getCurCar
    {
        get { return curCar; }
        set { curCar = value; }
    }   

    void Awake()
    {       
        inter = this;
        AudionManger.inter.Play("GameMusice", true);
        // getCurCar is set here in Awake; LoadScene.AddCar and Props read the car's position
        // through it.
        getCurCar = ObjectPool.AddCar(selectCar, Vector3.zero);

        // Statics outlive scene loads, so the magnet flag is cleared here or it would carry over
        // from an earlier race.
        Props.isMagnet = false;
    }

    CarEffects carEffects;
    void Start()
    {
        // Resets race data, then loads saved gold and best score; ObjectPool.AddCar has already
        // called the car's Init once, and it runs again here.
        GameDate.Init();
        PlayerDate.Load();
        getCurCar.Init();
        carEffects = getCurCar.GetComponent<CarEffects>();
    }

    /// <summary>
    /// Latch for nitro: cleared when the tank runs low and set again only on a frame where the car
    /// is not using nitro, so boost cannot resume until it is released.
    /// </summary>
    bool canAccelerate = true;
    void Update()
    {
        // GameOver does nothing here; LoadScene also stops its updates in that state.
        switch (GameDate.gameStatus)
        {
            case GameStatus.WaitStart:
                WaitStart();
                break;
            case GameStatus.Countdown:
                Countdown();
                break;
            case GameStatus.Gaming:
                PlayerAccelerate();
                PropsManger();
                break;
            case GameStatus.GameOver:              
                break;
        }
    }

    void WaitStart()
    {
        // WaitStart lasts a single frame and moves straight to the countdown.
        GameDate.gameStatus = GameStatus.Countdown;
    }

    void Countdown()
    {
        // Ticks at most once per second. If countdown starts at 3 it logs 3, 2, 1, 0 over four
        // ticks; the fourth leaves it at -1, which starts play and swaps the waiting UI for the
        // game UI.
        if (Time.time - time >= 1.0f)
        {
            time = Time.time;
            Debug.Log("Countdown:" + GameDate.countdown);
            GameDate.countdown -= 1;
            if (GameDate.countdown < 0)
            {
                GameDate.gameStatus = GameStatus.Gaming;
                WaitUI.Hide();
                GameUI.Show();
            }
        }
    }

    void PlayerAccelerate()
    {
        if (getCurCar.isUseN2O)
        {
            // Doubles speed while more than 2 units remain, draining 20 per second; a tank at
            // GameSetting.car_maxN2O of 300 lasts (300 - 2) / 20 ≈ 14.9 seconds.
            if (getCurCar.N2O > 2 && canAccelerate)
            {
                GameDate.speedMultiple = 2.0f;
                getCurCar.N2O -= 20 * Time.deltaTime;
            }
            else
            {
                // Reached when the tank is at 2 or below or the latch is off: speed returns to
                // normal and the car is told to stop using nitro.
                GameDate.speedMultiple = 1;
                canAccelerate = false;
                getCurCar.UseN2O(false);
                Debug.Log("Accelerated!");
            }
        }
        else
        {
            canAccelerate = true;
            GameDate.speedMultiple = 1;
        }
    }

    #region
    /// <summary>
    /// Restarts invincibility from now. If the effect has a flash animation it is stopped and the
    /// ModelObj child turned back on, so a pickup during the end flash shows the effect again for a
    /// full period.
    /// </summary>
    public static void DoInvincible()
    {
        inter.invincibleTime = Time.time;
        getCurCar.Invincible();

        if (inter.carEffects.invincibleObj.animation != null)
        {
            inter.carEffects.invincibleObj.animation.Stop();
            inter.carEffects.invincibleObj.transform.Find("ModelObj").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Same pattern as DoInvincible for the magnet, whose on state is the static Props.isMagnet
    /// that gold coins read.
    /// </summary>
    public static void DoMagnet()
    {
        inter.magnetTime = Time.time;
        Props.isMagnet = true;

        if (inter.carEffects.magnetObj.animation != null)
        {
            inter.carEffects.magnetObj.animation.Stop();
            inter.carEffects.magnetObj.transform.Find("ModelObj").gameObject.SetActive(true);
        }
    }
    float invincibleTime;
    bool invincibleFlash;
    float magnetTime;
    bool magnetFlash;
    /// <summary>
    /// Ends each effect in two phases once its GameSetting duration has passed: first it starts the
    /// effect's flash animation once, then, when that animation has stopped playing, it clears the
    /// effect and the flash flag. Without an animation the effect ends at once. With the 10-second
    /// settings, an effect picked up at 30 s starts flashing at 40 s.
    /// </summary>
    void PropsManger()
    {
        if (getCurCar.invincible && Time.time - invincibleTime >= GameSetting.invincibleTime)
        {
            if (carEffects.invincibleObj.animation != null)
            {
                if (!invincibleFlash)
                {
                    if (!carEffects.invincibleObj.animation.isPlaying)
                    {
                        carEffects.invincibleObj.animation.Play();
                        invincibleFlash = true;
                    }
                }
                else
                {
                    if (!carEffects.invincibleObj.animation.isPlaying)
                    {
                        getCurCar.invincible = false;
                        invincibleFlash = false;

                    }
                }
            }
            else
            {
                getCurCar.invincible = false;
            }
        }

        if (Props.isMagnet && Time.time - magnetTime >= GameSetting.MagnetTime)
        {
            if (carEffects.magnetObj.animation != null)
            {
                if (!magnetFlash)
                {
                    if (!carEffects.magnetObj.animation.isPlaying)
                    {
                        carEffects.magnetObj.animation.Play();
                        magnetFlash = true;
                    }
                }
                else
                {
                    if (!carEffects.magnetObj.animation.isPlaying)
                    {
                        Props.isMagnet = false;
                        magnetFlash = false;
                    }
                }
            }
            else
            {
                Props.isMagnet = false;
            }
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public static void GameOver()
    {
        // The best score is raised before PlayerDate.Save writes it, and the rating counter is
        // bumped last, after the score has been reported or stored.
        AudionManger.inter.StopMusice();
        GameDate.gameStatus = GameStatus.GameOver;
        if (GameDate.gameScore > PlayerDate.bestScore)
        {
            PlayerDate.bestScore = GameDate.gameScore;
        }
        PlayerDate.Save();
        GameOverUI.Show();
        // With Game Center on, the score goes to NativeManger and the local top-five list is left
        // untouched.
        if (GameSetting.isGameCenter)
        {
            NativeManger.ReportScore(GameDate.gameScore);
        }
        else
        {
            SaveTopScore();
        }
        RateManger.AddNumber();
    }

    static void SaveTopScore()
    {
        // Inserts the score into a five-entry list kept highest first, walking up from the bottom
        // and copying each higher entry down one slot. For [50,40,30,20,10] and 35: slots 4, 3 and
        // 2 take 20, 30 and 40, then 40 at slot 1 is higher, so 35 goes into slot 2, giving
        // [50,40,35,30,20].
        int[] scores = GetTopScore();
        for (int i = 4; i >= 0; i--)
        {
            if (GameDate.gameScore > scores[i])
            {
                if (i > 0)
                {
                    scores[i] = scores[i - 1];
                }
                else
                {
                    scores[i] = GameDate.gameScore;
                }
            }
            else if (GameDate.gameScore < scores[i])
            {
                // The score is lower than this slot, so it takes the slot below, which the step
                // before has already copied down; at slot 4 it is below every entry and nothing
                // changes.
                if (i < 4)
                {
                    scores[i + 1] = GameDate.gameScore;
                }
                break;
            }
            else
            {
                // On a tie the slot below already holds an equal value from the copy, so no write
                // is needed; a tie at slot 4 leaves the list as it was.
                break;
            }
        }

        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("TopScoreNO." + i.ToString(), scores[i]);
        }

    }

    /// <summary>
    /// A slot never saved reads as 0, so a fresh list is five zeros and any positive score enters
    /// it.
    /// </summary>
    public static int[] GetTopScore()
    {
        int[] scores = new int[5];
        for (int i = 0; i < 5; i++)
        {
            scores[i] = PlayerPrefs.GetInt("TopScoreNO." + i.ToString());
        }
        return scores;
    }
    #endregion
}

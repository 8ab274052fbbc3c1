/*
 * Drives the game through the Host frame loop and checks the results. A static constructor builds
 * the example's scenes and prefabs once and records how many objects the pool holds. Each test
 * instance then resets PlayerPrefs, host settings, the random seed and console capture, and boots.
 * Helpers start a round, run frames at 30 per second and place props just ahead of the player's
 * car. Tests read the results from statics such as GameDate and PlayerDate, from PlayerPrefs and
 * from the captured console text, and they call Boot, NewRound and the frames in that order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// A test for each thing the game does, then the rules they rest on, on the example's scenes and prefabs.
/// </summary>
public class GameTests
{
    /// <summary>
    /// One temp file serves every test. Each constructor points Host.prefsFile back at it and
    /// DeleteAll empties it, so a test that switches to another file or leaves scores behind does
    /// not affect the next test.
    /// </summary>
    static readonly string prefs = Path.GetTempFileName();
    /// <summary>
    /// Read once, before any test adds or hides pool objects, so PoolPreloads... compares it
    /// against the pool's count right after the first hide.
    /// </summary>
    static readonly int pooledAtFirstHide;
    /// <summary>
    /// Log returns everything written to the console since this instance redirected it, so
    /// assertions only see text from the current test.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    static GameTests()
    {
        Example.Build();
        // Adding one gold and hiding it puts it under the pool root, so its parent's child count
        // shows what the pool holds at that moment.
        GameObject gold = ObjectPool.AddObject(ObjectType.Props, Prefab("Gold"));
        ObjectPool.HideObject(ObjectType.Props, gold);
        pooledAtFirstHide = gold.transform.parent.childCount;
    }

    public GameTests()
    {
        Host.prefsFile = prefs;
        PlayerPrefs.DeleteAll();
        // Windows with isGameCenter off boots without Google Play sign-in. aiShiftOff on keeps
        // traffic in its lanes until a test turns it off. Seed 1 makes random placement repeat
        // from run to run.
        Host.platform = RuntimePlatform.WindowsPlayer;
        Host.language = SystemLanguage.English;
        Host.rateButton = MNDialogResult.REMIND;
        GameSetting.isGameCenter = false;
        GameSetting.aiShiftOff = true;
        UnityEngine.Random.seed = 1;
        System.Console.SetOut(output);
        Example.Boot();
    }

    string Log()
    {
        return output.ToString();
    }

    static void Run(float seconds)
    {
        // Steps until the summed time reaches seconds. Run(0.1f) gives three or four frames,
        // depending on float rounding, and Run(5) about 150.
        for (float time = 0; time < seconds; time += 1f / 30) Host.Frame(1f / 30);
    }

    /// <summary>A round past its countdown, the car driving between two lanes.</summary>
    static Car Gaming()
    {
        // Five seconds is past the three-step countdown set by GameDate.Init. After two seconds
        // the round is still in Countdown.
        Example.NewRound();
        Run(5);
        return GameManger.getCurCar;
    }

    static GameObject Prefab(string props)
    {
        return Resources.Load("Props/" + props, typeof(GameObject)) as GameObject;
    }

    static GameObject PutAhead(string props, Car car)
    {
        // The prop sits two units ahead in z. Host.Frame runs triggers after Update, so the next
        // frame's trigger pass reaches it.
        return ObjectPool.AddObject(ObjectType.Props, Prefab(props), Ahead(car));
    }

    static Vector3 Ahead(Car car)
    {
        return car.transform.position + new Vector3(0, 0, 2);
    }

    [Fact]
    public void BootStartsTheServicesAndLoadsTheMenu()
    {
        // Gold stored before a second Boot shows that Boot loads PlayerDate. Android with
        // isGameCenter on makes it sign in to Google Play.
        PlayerPrefs.SetInt("PlayerGold", 7);
        Host.platform = RuntimePlatform.Android;
        GameSetting.isGameCenter = true;
        Example.Boot();
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Equal(7, PlayerDate.playerGold);
        Assert.Contains("ZYCrossPromotion.setDefaultBannerAdId(YOUR_ADMOB_BANNER_ID)", Log());
        Assert.Contains("AdMob started", Log());
        Assert.Contains("UMeng analytics started", Log());
        Assert.Contains("Google Play: signed in", Log());
    }

    [Fact]
    public void ARoundCountsDownThenDrivesWithCameraRoadsTrafficPropsAndScore()
    {
        Example.NewRound();
        Assert.True(AudionManger.inter.GetComponent<AudioSource>().isPlaying);
        Run(2);
        Assert.Equal(GameStatus.Countdown, GameDate.gameStatus);
        Run(8);
        Car car = GameManger.getCurCar;
        float z = car.transform.position.z;
        Assert.Contains("Countdown:3", Log());
        Assert.Contains("Countdown:0", Log());
        // After ten seconds the car is over 500 units along, and the score is its z cut to an int.
        Assert.True(z > 500);
        Assert.Equal((int)z, GameDate.gameScore);
        // The camera trails 12 units behind the car, checked to one decimal place.
        Assert.Equal(z - 12, Camera.main.transform.position.z, 1);
        Assert.Equal(1f, ((Dashboard)Object.FindObjectsOfType(typeof(Dashboard))[0]).value);
        Object[] roads = Object.FindObjectsOfType(typeof(Road));
        // Four roads are live, each ending ahead of the car. Traffic is never more than 25 units
        // behind it, and the last car is over 100 units ahead.
        Assert.Equal(4, roads.Length);
        Assert.All(roads, road => Assert.True(((Road)road).endPoint.position.z > z));
        List<Car> traffic = LoadScene.inter.getSceneCar;
        Assert.All(traffic, other => Assert.True(other.transform.position.z > z - 25));
        Assert.True(traffic[traffic.Count - 1].transform.position.z > z + 100);
        Assert.Contains(Object.FindObjectsOfType(typeof(Props)), props => ((Props)props).transform.position.z > z + 200);
    }

    [Fact]
    public void TrafficWithACarJustAheadMovesToANeighbouringLaneUnlessShiftIsOff()
    {
        Car car = Gaming();
        Car behind = LoadScene.inter.getSceneCar[0], ahead = LoadScene.inter.getSceneCar[1];
        behind.SetTrackNumber(1);
        ahead.SetTrackNumber(1);
        // Both cars share the lane at x = -3.25, five units apart. With shift off, the car behind
        // keeps its x exactly. One frame after turning shift on, it has moved.
        behind.transform.position = new Vector3(-3.25f, 0, car.transform.position.z + 60);
        ahead.transform.position = new Vector3(-3.25f, 0, car.transform.position.z + 65);
        Host.Frame(1f / 30);
        Assert.Equal(-3.25f, behind.transform.position.x);
        GameSetting.aiShiftOff = false;
        Host.Frame(1f / 30);
        Assert.NotEqual(-3.25f, behind.transform.position.x);
    }

    [Fact]
    public void GoldIsCountedFliesToTheTopLeftAndGoesBackToThePool()
    {
        Car car = Gaming();
        int gold = PlayerDate.playerGold;
        GameObject coin = PutAhead("Gold", car);
        // About three frames are enough to count the coin. It is reparented to the camera with a
        // negative local x and a positive local y. Half a second later it is inactive and back
        // under the pool root.
        Run(0.1f);
        Assert.Equal(gold + 1, PlayerDate.playerGold);
        Assert.Same(Camera.main.transform, coin.transform.parent);
        Assert.True(coin.transform.localPosition.x < 0 && coin.transform.localPosition.y > 0);
        Run(0.5f);
        Assert.False(coin.activeSelf);
        Assert.Equal("ObjectPool", coin.transform.parent.name);
    }

    [Fact]
    public void N2OAddsAHundredNeverAboveTheMaximum()
    {
        Car car = Gaming();
        // 150 + 100 gives 250. A second N2O would give 350, which is held at car_maxN2O.
        car.N2O = 150;
        PutAhead("N2O", car);
        Host.Frame(1f / 30);
        Assert.Equal(250, car.N2O);
        PutAhead("N2O", car);
        Host.Frame(1f / 30);
        Assert.Equal(GameSetting.car_maxN2O, car.N2O);
    }

    [Fact]
    public void InvincibleShowsItsEffectFlashesAtTheEndThenGoesOff()
    {
        Car car = Gaming();
        GameObject effect = car.GetComponent<CarEffects>().invincibleObj;
        PutAhead("Invincible", car);
        // The effect follows car.invincible, since CarEffects copies that flag every Update. After
        // 0.5 + invincibleTime seconds the car is still invincible and the effect's animation is
        // playing. One more second ends both.
        Run(0.5f);
        Assert.True(car.invincible);
        Assert.True(effect.activeSelf);
        Run(GameSetting.invincibleTime);
        Assert.True(effect.animation.isPlaying);
        Assert.True(car.invincible);
        Run(1);
        Assert.False(car.invincible);
        Assert.False(effect.activeSelf);
    }

    [Fact]
    public void MagnetPullsInGoldJustAhead()
    {
        Car car = Gaming();
        PutAhead("Magnet", car);
        Run(0.1f);
        Assert.True(Props.isMagnet);
        Assert.True(car.GetComponent<CarEffects>().magnetObj.activeSelf);
        // This coin is 3 units to the side and 10 ahead, yet within 0.2 s, about six frames, it is
        // already on the camera.
        GameObject coin = ObjectPool.AddObject(ObjectType.Props, Prefab("Gold"), car.transform.position + new Vector3(3, 0, 10));
        Run(0.2f);
        Assert.Same(Camera.main.transform, coin.transform.parent);
    }

    [Fact]
    public void NitroDoublesTheSpeedWhileThereIsN2OThenTurnsItselfOff()
    {
        Car car = Gaming();
        car.N2O = 100;
        // Host.Frame clears input after each frame, so Fire1 is down for one frame only. The nitro
        // then stays on by itself.
        Host.Press("Fire1");
        Run(0.5f);
        Assert.True(car.isUseN2O);
        Assert.Equal(2f, GameDate.speedMultiple);
        // About 15 frames take 100 down to between 85 and 95, which allows roughly 10 to 30 N2O
        // per second.
        Assert.InRange(car.N2O, 85, 95);
        float z = car.transform.position.z;
        Host.Frame(1f / 30);
        // Over one frame the car moves speed × 2 / 30, checked to three decimal places.
        Assert.Equal(car.speed * 2 / 30, car.transform.position.z - z, 3);
        Run(5);
        Assert.False(car.isUseN2O);
        Assert.Equal(1f, GameDate.speedMultiple);
        Assert.True(car.N2O <= 2);
    }

    [Fact]
    public void HittingTrafficEndsTheRoundUnlessInvincible()
    {
        Car car = Gaming();
        Car knocked = LoadScene.inter.getSceneCar[0];
        // Hitting traffic while invincible makes that car physical (gravity on, no longer a
        // trigger) and the round goes on. A second hit without invincibility ends the round, stops
        // the music and stores the score as the best and as the top entry.
        car.Invincible();
        knocked.transform.position = Ahead(car);
        Host.Frame(1f / 30);
        Assert.True(knocked.rigidbody.useGravity);
        Assert.False(knocked.collider.isTrigger);
        Assert.Equal(GameStatus.Gaming, GameDate.gameStatus);
        car.invincible = false;
        LoadScene.inter.getSceneCar[1].transform.position = Ahead(car);
        Host.Frame(1f / 30);
        int score = GameDate.gameScore;
        Assert.Equal(GameStatus.GameOver, GameDate.gameStatus);
        Assert.False(AudionManger.inter.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(score, PlayerPrefs.GetInt("PlayerBestScore"));
        Assert.Equal(score, GameManger.GetTopScore()[0]);
        // The summary line appears one frame after GameOver. Gold is 0 because the constructor's
        // DeleteAll and Boot left no gold.
        Host.Frame(1f / 30);
        Assert.Contains("Game over! Score: " + score + " Best: " + score + " Gold: 0 Top five: " + score + " 0 0 0 0", Log());
    }

    [Fact]
    public void TopFiveTakesANewScoreInItsPlaceAndDropsTheLowest()
    {
        Example.NewRound();
        int[] scores = { 50, 40, 30, 20, 10 };
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("TopScoreNO." + i, scores[i]);
        // Traced: 35 goes after 40 and 10 drops out. An equal 50 takes the place after 50 and 20
        // drops. 5 is below all five and changes nothing. 60 goes first and pushes 30 out.
        int[][] expected = { new[] { 50, 40, 35, 30, 20 }, new[] { 50, 50, 40, 35, 30 }, new[] { 50, 50, 40, 35, 30 }, new[] { 60, 50, 50, 40, 35 } };
        int[] newScores = { 35, 50, 5, 60 };
        for (int i = 0; i < newScores.Length; i++)
        {
            GameDate.gameScore = newScores[i];
            GameManger.GameOver();
            Assert.Equal(expected[i], GameManger.GetTopScore());
        }
    }

    [Fact]
    public void GooglePlayLeaderboardGetsTheScoreInsteadOfTheTopFive()
    {
        // With Game Center on, a second Boot signs in. The score then goes to the leaderboard,
        // which keeps its best, and the local top five stays 0.
        GameSetting.isGameCenter = true;
        Example.Boot();
        Example.NewRound();
        GameDate.gameScore = 12345;
        GameManger.GameOver();
        NativeManger.ShowLeaderBoard();
        Assert.Contains("Google Play leaderboard YOUR_ANDROID_LEADERBOARD_ID: 12345", Log());
        Assert.Equal(0, GameManger.GetTopScore()[0]);
    }

    [Fact]
    public void RatePopupFromTheThirdGameOverAgainAfterLaterNeverOnceRated()
    {
        // No popup for the first two game-overs, then one on the third, in English. After REMIND
        // it comes back on the third game-over after that, now in Chinese. Once RATED, "Rated" is
        // saved as "True" and three more game-overs show none, so the log holds exactly two
        // popups.
        Example.NewRound();
        GameManger.GameOver();
        GameManger.GameOver();
        Assert.DoesNotContain("Rate popup", Log());
        GameManger.GameOver();
        Assert.Contains("Rate popup: Like this game?", Log());
        Host.language = SystemLanguage.Chinese;
        Host.rateButton = MNDialogResult.RATED;
        GameManger.GameOver();
        GameManger.GameOver();
        Assert.DoesNotContain("喜欢这个游戏吗？", Log());
        GameManger.GameOver();
        Assert.Contains("Rate popup: 喜欢这个游戏吗？", Log());
        Assert.Equal("True", PlayerPrefs.GetString("Rated"));
        for (int i = 0; i < 3; i++) GameManger.GameOver();
        Assert.Equal(2, Log().Split("Rate popup").Length - 1);
    }

    [Fact]
    public void PlayerDataIsThereInTheNextRun()
    {
        PlayerDate.playerGold = 12;
        PlayerDate.bestScore = 345;
        // PlayerPrefs belongs to its file. A fresh temp file loads 0 gold, and pointing back at
        // prefs restores 12 and 345.
        PlayerDate.Save();
        Host.prefsFile = Path.GetTempFileName();
        PlayerDate.Load();
        Assert.Equal(0, PlayerDate.playerGold);
        Host.prefsFile = prefs;
        PlayerDate.Load();
        Assert.Equal(12, PlayerDate.playerGold);
        Assert.Equal(345, PlayerDate.bestScore);
    }

    [Fact]
    public void PoolPreloadsPropsKeepsHiddenOnesUnderItsRootAndReusesThemByName()
    {
        // The test expects 40 + 4 + 4 + 4 = 52 children.
        Assert.Equal(40 + 4 + 4 + 4, pooledAtFirstHide);
        GameObject gold = ObjectPool.AddObject(ObjectType.Props, Prefab("Gold"));
        ObjectPool.HideObject(ObjectType.Props, gold);
        Transform root = gold.transform.parent;
        Assert.Equal("ObjectPool", root.name);
        Assert.False(gold.activeSelf);
        int hidden = root.childCount;
        // Asking for the same prefab takes one hidden child back. The root loses one child, and
        // the object is active, has no parent and stands at the given position.
        GameObject reused = ObjectPool.AddObject(ObjectType.Props, Prefab("Gold"), new Vector3(1, 2, 3));
        Assert.Equal(hidden - 1, root.childCount);
        Assert.True(reused.activeSelf);
        Assert.Null(reused.transform.parent);
        Assert.Equal(3f, reused.transform.position.z);
    }

    [Fact]
    public void RoadLinksAddWithoutDuplicatesAddLoadableRangeRemoveAndClear()
    {
        Road road = new GameObject().AddComponent<Road>(), a = new GameObject().AddComponent<Road>();
        Road b = new GameObject().AddComponent<Road>(), unloadable = new GameObject().AddComponent<Road>();
        unloadable.canLoad = false;
        road.AddConnectRoad(a);
        road.AddConnectRoad(a);
        // The second Add of a is ignored as a duplicate, and AddRange skips a road with canLoad
        // off. That leaves [a, b], so index 2 returns null.
        road.AddRangeConnectRoads(new List<Road> { a, b, unloadable });
        Assert.Equal(new[] { a, b }, road.connectRoads);
        Assert.Same(b, road.GetConnectRoad(1));
        Assert.Null(road.GetConnectRoad(2));
        Assert.Contains(road.GetRandomConnectRoad(), road.connectRoads);
        road.RemoveConnectRoad(a);
        Assert.Equal(new[] { b }, road.connectRoads);
        road.ClearConnectRoads();
        Assert.Empty(road.connectRoads);
    }

    [Fact]
    public void SmallBehavioursSpinStepTheSpriteSheetAndTurnThePointer()
    {
        GameObject spinner = new GameObject();
        spinner.AddComponent<RotateObject>().rotateDir = new Vector3(0, 30, 0);
        GameObject sheet = new GameObject();
        sheet.AddComponent<Renderer>();
        sheet.AddComponent<UVAnimationScript>().scrollSpeed = 0;
        Dashboard dashboard = new GameObject().AddComponent<Dashboard>();
        dashboard.pointer = new GameObject().transform;
        dashboard.value = 0.5f;
        // Five 0.1 s frames add up to 0.5 s. At 30 degrees per second the spinner turns 15
        // degrees. The sheet shows a quarter of the texture at offset (0.25, 0.25). A dashboard
        // value of 0.5 puts the pointer at 106.5 degrees.
        for (int i = 0; i < 5; i++) Host.Frame(0.1f);
        Assert.Equal(15f, spinner.transform.localEulerAngles.y, 3);
        Assert.Equal(0.25f, sheet.renderer.material.mainTextureScale.x);
        Assert.Equal(new Vector2(0.25f, 0.25f), sheet.renderer.material.mainTextureOffset);
        Assert.Equal(106.5f, dashboard.pointer.localEulerAngles.z);
    }
}

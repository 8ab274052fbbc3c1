// The start: the host's part and no more. It builds the blank placeholder prefabs, resources and scenes that
// the Unity editor would hold, starts InitGame as Unity's first scene would, and plays rounds with the
// player's hands scripted: steer into a lane, press nitro once there is N2O.
using System.Collections.Generic;
using UnityEngine;

public static class Example
{
    /// <summary>
    /// Set inside the delegate given to Host.Prefabs; Build uses it as its done-once flag and
    /// NewRound hands it to GameManger.selectCar.
    /// </summary>
    public static Car playerCar;
    /// <summary>
    /// Two placeholder roads, each added as the other's connection; the first is the start road of
    /// every Game scene.
    /// </summary>
    public static Road[] roads;
    /// <summary>
    /// The same three traffic cars become CarContainer.enemyCars each time the Game scene is built.
    /// </summary>
    static List<Car> trafficCars;

    /// <summary>The editor's part: placeholder prefabs, resources and scenes.</summary>
    public static void Build()
    {
        // Returns at once when a player car exists, so calling Boot again does not register the
        // prefabs, resources and scenes twice.
        if (playerCar != null) return;
        Host.Prefabs(delegate
        {
            // One prop per type, stored under its enum name, for example Props/Gold, with a
            // trigger box so the player's car, which has a Rigidbody, can pick it up.
            foreach (PropsType type in new[] { PropsType.Gold, PropsType.N2O, PropsType.Invincible, PropsType.Magnet })
            {
                GameObject prop = new GameObject(type.ToString());
                Props props = prop.AddComponent<Props>();
                props.propsType = type;
                prop.AddComponent<BoxCollider>().isTrigger = true;
                props.modelObj = Child(prop, "ModelObj");
                props.modelObj.AddComponent<RotateObject>().rotateDir = new Vector3(0, 180, 0);
                Host.Resource("Props/" + type, prop);
            }
            // The names AudionManger.Play asks for, spelled as they stand, each stored under
            // Audio/ plus the name.
            foreach (string clip in new[] { "GameMusice", "N2O", "Gold" })
            {
                AudioClip audioClip = new AudioClip();
                audioClip.name = clip;
                Host.Resource("Audio/" + clip, audioClip);
            }
            roads = new[] { NewRoad("RoadA"), NewRoad("RoadB") };
            roads[0].AddConnectRoad(roads[1]);
            roads[1].AddConnectRoad(roads[0]);
            // CarEffects.Update calls SetActive on both invincibleObj and magnetObj every frame,
            // so the player car needs both set here.
            playerCar = NewCar("PlayerCar");
            CarEffects effects = playerCar.gameObject.AddComponent<CarEffects>();
            effects.invincibleObj = NewEffect(playerCar.gameObject, "InvincibleEffect");
            effects.invincibleObj.AddComponent<Renderer>();
            effects.invincibleObj.AddComponent<UVAnimationScript>().scrollSpeed = 0.1f;
            effects.magnetObj = NewEffect(playerCar.gameObject, "MagnetEffect");
            trafficCars = new List<Car> { NewCar("Taxi"), NewCar("Bus"), NewCar("Truck") };
        });
        Host.Scene("Init", delegate { new GameObject("InitGame").AddComponent<InitGame>(); });
        Host.Scene("Start", delegate { new GameObject("Menu"); });
        Host.Scene("Game", delegate
        {
            GameObject camera = new GameObject("Main Camera");
            camera.transform.position = new Vector3(0, 6, -12);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraFllow>();
            GameObject manager = new GameObject("GameManger");
            // The manager and its CarContainer share one object, and the container then receives
            // the traffic list.
            manager.AddComponent<GameManger>().carContainer = manager.AddComponent<CarContainer>();
            manager.GetComponent<CarContainer>().enemyCars = trafficCars;
            new GameObject("LoadScene").AddComponent<LoadScene>().startRoad = roads[0];
            new GameObject("WaitUI").AddComponent<WaitUI>();
            GameObject gameUI = new GameObject("GameUI");
            // GameUI.Update writes dashboard.value every frame, so the dashboard with its Pointer
            // child must be set on GameUI.
            Dashboard dashboard = Child(gameUI, "Dashboard").AddComponent<Dashboard>();
            dashboard.pointer = Child(dashboard.gameObject, "Pointer").transform;
            gameUI.AddComponent<GameUI>().dashboard = dashboard;
            new GameObject("GameOverUI").AddComponent<GameOverUI>();
        });
    }

    /// <summary>Unity starts the first scene, the one holding InitGame.</summary>
    public static void Boot()
    {
        Build();
        // Loading Init destroys whatever is not kept, builds that scene and awakens its InitGame.
        Application.LoadLevel("Init");
    }

    /// <summary>The player chooses the car in the menu and presses Play: the Game scene is loaded.</summary>
    public static void NewRound()
    {
        // Stands for the menu choice: the player car becomes GameManger.selectCar before Game
        // loads.
        GameManger.selectCar = playerCar;
        Application.LoadLevel("Game");
    }

    /// <summary>Frames at 30 a second, with the player's hands, until game over or the time is up.</summary>
    public static void Drive(float seconds, float lane)
    {
        // Steps by 1/30 second, so 120 seconds is at most about 3600 frames; the current car is
        // fetched again each frame.
        for (float time = 0; time < seconds; time += 1f / 30)
        {
            Car car = GameManger.getCurCar;
            // Steers toward the lane with half the x offset, clamped to ±1: at x = 3.25 aiming for
            // -3.25 this gives clamp(-3.25) = -1, full left, and at x = -2.25 it gives -0.5,
            // easing in.
            Host.SetAxis("Horizontal", Mathf.Clamp((lane - car.transform.position.x) * 0.5f, -1, 1));
            // Presses nitro whenever the car holds more than 2 units of N2O and is not already
            // using it.
            if (car.N2O > 2 && !car.isUseN2O) Host.Press("Fire1");
            Host.Frame(1f / 30);
            // Ends the round as soon as the game is over instead of running out the time.
            if (GameDate.gameStatus == GameStatus.GameOver) break;
        }
        // One more frame after the loop, so a UI activated on the last frame, such as GameOverUI
        // whose Start logs the result, gets its first frame.
        Host.Frame(1f / 30);
    }

    static void Main()
    {
        // Application.platform reports Android for the rest of the run.
        Host.platform = RuntimePlatform.Android;
        Boot();
        // Three rounds: each loads Game, drives up to 120 seconds, logs the results and returns to
        // the Start scene, which clears the Game scene's objects that are not kept.
        for (int round = 1; round <= 3; round++)
        {
            NewRound();
            // -3.25 is the centre of track 1: (1 - 2) * 6.5 + 3.25 in Car.trackPosX.
            Drive(120, -3.25f);
            string top = "";
            foreach (int score in GameManger.GetTopScore()) top += " " + score;
            Debug.Log("Round " + round + ": score " + GameDate.gameScore + ", gold " + PlayerDate.playerGold
                + ", best score " + PlayerDate.bestScore + ", top five" + top);
            Application.LoadLevel("Start");
        }
    }

    /// <summary>
    /// Setting Transform.parent keeps the world position, so a new child made at the origin stays
    /// at the world origin wherever its parent is.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// endPoint is set by local position, 150 units ahead along z, so it moves with its road.
    /// </summary>
    static Road NewRoad(string name)
    {
        Road road = new GameObject(name).AddComponent<Road>();
        road.endPoint = Child(road.gameObject, "endPoint").transform;
        road.endPoint.localPosition = new Vector3(0, 0, 150);
        return road;
    }

    /// <summary>
    /// A 2 by 1.5 by 5 box with a Rigidbody, so the trigger check counts each car as the moving
    /// side of a pair; Car.Update sets its position directly.
    /// </summary>
    static Car NewCar(string name)
    {
        GameObject car = new GameObject(name);
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 5);
        car.AddComponent<Rigidbody>();
        return car.AddComponent<Car>();
    }

    /// <summary>
    /// An effect object under the car, with a ModelObj child and an Animation, so it follows the
    /// car's position.
    /// </summary>
    static GameObject NewEffect(GameObject car, string name)
    {
        GameObject effect = Child(car, name);
        Child(effect, "ModelObj");
        effect.AddComponent<Animation>();
        return effect;
    }
}

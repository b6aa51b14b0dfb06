/*
 * Drives the player's car from the on-screen pedals and tilt or keyboard steering, and draws the
 * package bar. Start sets the centre of mass for the chosen car and moves the car to the level's
 * spawn spot. Each Update derives engine RPM from the front wheels, shifts gears, sends the engine
 * pitch to the music manager and applies torque and steering. OnGUI turns the pedal flags into
 * speedFactor, which the next Update uses for torque. Statics share the control lock, the bar
 * width and the hurdle count with other scripts.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public float[] GearRatio;
    public int CurrentGear;
    public float EngineTorque = 600;
    public float MaxEngineRPM = 3000;
    public float MinEngineRPM = 1000;
    public float speedFactor;
    private float EngineRPM;
    [NonSerialized] public static bool disableControls;
    /// <summary>
    /// This is the full bar width in the 1024 by 768 GUI space. Lost packages lower it, and the
    /// pause menu resets it to 315.
    /// </summary>
    [NonSerialized] public static int packageBarWidth = 315;
    /// <summary>
    /// Lowered by one for each collision with an object tagged Hurdle.
    /// </summary>
    [NonSerialized] public static int countHurdleCollision = 25;

    private ManagerMusic myMusicManager;

    private float originalWidth = 1024;
    private float originalHeight = 768;
    private Vector3 scale;

    public GUISkin mainSkin;
    public Texture packageBarBGFrame;
    public Texture bgPackageBarTexture;
    public Texture packageBarTexture;

    public virtual void Start()
    {
        HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.show(string.Empty);


        // Update sends the engine pitch to this manager every frame, so one has to be present when
        // the car starts.
        myMusicManager = (ManagerMusic) FindObjectOfType(typeof (ManagerMusic));

        var carNo = SettingsGame.GetSelectedCarNum();
        // Cars 1 and 3 share a lowered centre of mass, and cars 2 and 4 one offset along x only.
        // Any other number leaves the rigidbody's own.
        if (carNo == 1)
            rigidbody.centerOfMass = new Vector3(-0.02f, -0.5f, 0);
        else if (carNo == 2)
            rigidbody.centerOfMass = new Vector3(-.125f, 0, 0);
        else if (carNo == 3)
            rigidbody.centerOfMass = new Vector3(-0.02f, -0.5f, 0);
        else if (carNo == 4)
            rigidbody.centerOfMass = new Vector3(-.125f, 0, 0);
        else
            print("----- PlayerCar_Script - should not run -----");
        SetCarPositionForLevel();
    }

    public virtual void Update()
    {
        Debug.Log("width >>>>>>>  " + packageBarWidth);
        // Drag grows with speed: at a speed of 50 it is 0.2.
        rigidbody.drag = rigidbody.velocity.magnitude/250;
        // Averages the front wheels' rpm and multiplies by the current ratio: wheels at 100 and
        // 120 rpm with ratio 4 give 440.
        EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm)/2*GearRatio[CurrentGear];

        ShiftGears();
        // Pitch is 1 at rest and rises with RPM up to a cap of 2. The same value drives the
        // music's volume and pitch through ChangeBgMusicVolume.
        audio.pitch = Mathf.Abs(EngineRPM/MaxEngineRPM) + 1;

        if (audio.pitch > 2) audio.pitch = 2;
        myMusicManager.SendMessage("ChangeBgMusicVolume", audio.pitch);

        // A higher ratio gives less torque, and speedFactor from OnGUI sets the sign. Torque 600
        // with ratio 4 gives 150 forward, 0 when coasting or braking, and -150 in reverse.
        FrontLeftWheel.motorTorque = EngineTorque/GearRatio[CurrentGear]*speedFactor;
        FrontRightWheel.motorTorque = EngineTorque/GearRatio[CurrentGear]*speedFactor;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On Android and iPhone the angle is 25 times the sideways tilt. Elsewhere it is 10
            // times the horizontal axis.
            FrontLeftWheel.steerAngle = 25*Input.acceleration.x;
            FrontRightWheel.steerAngle = 25*Input.acceleration.x;
        }
        else
        {
            FrontLeftWheel.steerAngle = 10*Input.GetAxis("Horizontal");
            FrontRightWheel.steerAngle = 10*Input.GetAxis("Horizontal");
        }
    }

    public virtual void ShiftGears()
    {
        // When RPM reaches the maximum, takes the first gear from index 0 whose ratio keeps
        // left-wheel rpm times ratio below the maximum. If none does, the gear stays.
        if (EngineRPM >= MaxEngineRPM)
        {
            var AppropriateGear = CurrentGear;

            for (var i = 0; i < GearRatio.Length; i++)
                if (FrontLeftWheel.rpm*GearRatio[i] < MaxEngineRPM)
                {
                    AppropriateGear = i;
                    break;
                }

            CurrentGear = AppropriateGear;
        }

        // When RPM drops to the minimum, searches from the last gear down for one that lifts
        // left-wheel rpm times ratio above the minimum. If none does, the gear stays.
        if (EngineRPM <= MinEngineRPM)
        {
            var AppropriateGear = CurrentGear;

            for (var j = GearRatio.Length - 1; j >= 0; j--)
                if (FrontLeftWheel.rpm*GearRatio[j] > MinEngineRPM)
                {
                    AppropriateGear = j;
                    break;
                }

            CurrentGear = AppropriateGear;
        }
    }

    public virtual void OnGUI()
    {
        GUI.skin = mainSkin;
        GUI.skin.button.fontSize = Screen.width/25;

        scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // calculate vert scale
        scale.z = 1;

        var oldMat = GUI.matrix; // save current matrix                


        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);


        // Pedal flags are only turned into driving force while the game has started and controls
        // are enabled.
        if (GameStart_Script.startGame && !disableControls)
        {
            // The brakes cancel the race pedal. Reverse is checked last and overrides both, so
            // holding race and reverse together gives -1.
            if (PCRace.raceApplied && !PCBrakes.brakesApplied) speedFactor = 1;

            else speedFactor = 0;

            // Update recomputes drag from speed every frame, so this braking drag is set again on
            // each OnGUI call while the pedal is held.
            if (PCBrakes.brakesApplied) rigidbody.drag = 4;

            if (PCReverse.reverseApplied) speedFactor = -1;
            //Empty Temp Rect Frame
            GUI.DrawTexture(new Rect(0, 78, 356, 100), packageBarBGFrame);
            //packageBarBG
            GUI.DrawTexture(new Rect(22, 140, 315, 26), bgPackageBarTexture);
            //package Bar
            GUI.DrawTexture(new Rect(22, 140, packageBarWidth, 26), packageBarTexture);
        }

        GUI.matrix = oldMat;
    }

    public virtual void SetCarPositionForLevel()
    {
        // Six spawn spots cycle with the level: level 2 gives spot 1, level 6 gives spot 5, and
        // level 7 wraps to 0.
        var spotForLevel = SettingsGame.GetGameLevel()%6 == 0 ? 5 : SettingsGame.GetGameLevel()%6 - 1;
        print("--------- PC For Level: " + SettingsGame.GetGameLevel() + "   Spot: " + spotForLevel);

        switch (spotForLevel)
        {
            // Spot 0 keeps the position the car has in the scene.
            case 0:
                return;
            case 1:
                // Spots 1 to 4 set fixed x and z and a yaw, keeping the current height and the
                // other rotation angles.
                gameObject.transform.position = new Vector3(1313.83f, gameObject.transform.position.y,
                    820.957f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(gameObject.transform.eulerAngles.x, 109f,
                    gameObject.transform.eulerAngles.z));
                break;
            case 2:
                gameObject.transform.position = new Vector3(212.2064f, gameObject.transform.position.y, 349.0016f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(gameObject.transform.eulerAngles.x, 105.29f,
                    gameObject.transform.eulerAngles.z));
                break;
            case 3:
                gameObject.transform.position = new Vector3(1202.724f, gameObject.transform.position.y, 361.8909f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(gameObject.transform.eulerAngles.x, 147.91f,
                    gameObject.transform.eulerAngles.z));
                break;
            case 4:
                gameObject.transform.position = new Vector3(872.7815f, gameObject.transform.position.y, 783.1175f);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(gameObject.transform.eulerAngles.x,
                    228.9475f, gameObject.transform.eulerAngles.z));
                break;
            case 5:
                // Spot 5 moves the car 25 units back along z from its scene position and turns it
                // to yaw 180.
                var posZ = gameObject.transform.position.z - 25;
                gameObject.transform.position = new Vector3(gameObject.transform.position.x,
                    gameObject.transform.position.y, posZ);
                gameObject.transform.rotation = Quaternion.Euler(new Vector3(gameObject.transform.eulerAngles.x, 180f,
                    gameObject.transform.eulerAngles.z));
                break;
            default:
                print("----- PlayerCar_Script - should not run -----");
                break;
        }
    }

    public virtual void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.tag == "Hurdle")
        {
            countHurdleCollision--;
        }
    }
}

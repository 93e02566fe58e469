/*
 * Static, scene-wide game state and tuning values that other scripts read and write without
 * needing an instance reference. None of the members shown here use the MonoBehaviour base.
 */
using UnityEngine;

public class Globals : MonoBehaviour {

    public static int speed = 0;
    public static float accelerometerForwardSpeed;
    public static Vector3 accelDirection;
    public static float boostAcceleration = 10f;
    public static float boostAccelerationDuration = 5f;
    public static float boostPower = 15f;
    public static float explotionMagnitude = 0.5f;
    public static float buildNewRoadWhenReachDistance = 1400f;
    public static float buildNewRoadAtOffset = 3461.245f;

    public enum SpaceShips {
        Submachiner = 1,
        Protecter = 2,
        Bomber = 3,
        Eagle = 4,
        Meteor = 5,
    }

    public enum GameStatus {
        Playing,
        Crashing,
        Pause,
        GameOver,
        FinishLine,
    }

    public static GameStatus gameStatus;
    /// <summary>
    /// Set by RoadCreator when the object named "Player" enters its trigger, as a signal to build
    /// the next road piece.
    /// </summary>
    public static bool createNewRoadNotification;
}

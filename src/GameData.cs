/*
 * Holds game-wide tuning values as compile-time constants, plus a few static arrays and vectors
 * that other code reads directly.
 */
using UnityEngine;

public class GameData
{
    #region Const
    public const int INTER_ADS_SHOW_INTERVAL = 300;//插屏广告间隔(秒)

    public const int SHARE_REWARD_COINS = 300;

    public const int RATE_REWARD_COINS = 100;

    //自动解锁可选车的次数(0-不自动解锁)
    public const int TEMP_UNLOCK_RATE = 3;

    //自动解锁所有场景
    public const bool AUTO_UNLOCK_FREE_MAP = true;

    /// <summary>
    /// Same value as VEHICLE_PRICE, 1500.
    /// </summary>
    public const int TEMP_UNLOCK_VEHICLE_THRESHOLD = 1500;

    //player force by finger 
    public const float PLAYER_FORCE_COEF = 1f;

    public const float PLAYER_EJECT_COEF = 1f;

    public const int FREE_COINS_NUMBER = 100;

    public const int ORIGION_COINS = 100;

    //结算条件倍率 
    public const float GAME_END_JUDGEMENT_MAGNITUDE = 2.5f;

    //每局游戏最多500金币
    public const int PER_GAME_COINS_MAX = 500;


    public const int ORIGION_UNLOCK_VEHICLE = 0;

    public const int ORIGION_UNLOCK_POSTURE = 0;

    public const int VEHICLES_NUMBER = 11;

    public const int POSTURE_NUMBER = 98;

    public const int VEHICLE_PRICE = 1500;

    //iphone x
    public const float IPHONEX_OFFSET_DISTANCE_H = 90f;
    public const float IPHONEX_OFFSET_DISTANCE_V = 45f;
    #endregion

    #region Static
    /// <summary>
    /// Index 0 holds string.Empty, so the eleven names sit at indices 1 to 11, the same count as
    /// VEHICLES_NUMBER.
    /// </summary>
    public static string[] VEHICLES_NAME_ARRAY = new string[] { string.Empty, "SUPER CART", "POWER SEAT", "KID SCOOTER", "HOSPITAL BED", "HOVERBOARD", "MOTOR BIKE", "JEEP SUVS", "SPORT BIKE", "ROADSTER", "JEEP BOMBS", "BULLDOZERS" };

    /// <summary>
    /// Both entries also appear in VEHICLES_NAME_ARRAY, at indices 4 and 5.
    /// </summary>
    public static string[] PRIORITY_VEHICLES_ARRAY = new string[] { "HOSPITAL BED", "HOVERBOARD" };

    //player force direction 

    public static Vector2 PLAYER_FORCE_DIRECTION = new Vector2(0.8f, 0.3f);

    /// <summary>
    /// Unlike the constants, these static fields are not readonly and can be reassigned at runtime.
    /// This one is a unit vector straight up, while PLAYER_FORCE_DIRECTION (0.8, 0.3) has a length
    /// of about 0.85.
    /// </summary>
    public static Vector2 PLAYER_EJECT_DIRECTION = new Vector2(0, 1f);
    #endregion

}

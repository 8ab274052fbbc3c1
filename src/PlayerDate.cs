/*
 * Holds the player's gold and best score as statics, read from and written to PlayerPrefs; keys
 * never saved load as 0.
 */
using UnityEngine;

public class PlayerDate
{
    public static int playerGold;
    public static int bestScore;


    public static void Load()
    {
        playerGold = PlayerPrefs.GetInt("PlayerGold");
        bestScore = PlayerPrefs.GetInt("PlayerBestScore");
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("PlayerGold", playerGold);
        PlayerPrefs.SetInt("PlayerBestScore", bestScore);
    }
}

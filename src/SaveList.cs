/*
 * PlayerPrefs key names; the first two match the literals PlayerDate uses.
 */
using UnityEngine;

public class SaveList {

	public const string playerGold="PlayerGold";
	public const string playerBestScore="PlayerBestScore";
	public const string buyCar="BuyCar";

}

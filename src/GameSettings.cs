/*
 * Keeps a Pro flag, true only when stored as 1, and a running SaveMe count in PlayerPrefs; both
 * setters save at once.
 */
using UnityEngine;

public class GameSettings {

	public static GameSettings Instance = new GameSettings();

	public void SetPro()
	{
		PlayerPrefs.SetInt("Pro", 1);
		PlayerPrefs.Save();
	}

	public bool Pro()
	{
		return PlayerPrefs.GetInt("Pro") == 1;
	}

	public void AddSaveMe(int count)
	{
		PlayerPrefs.SetInt("SaveMe", SaveMe() + count);
		PlayerPrefs.Save();
	}

	public int SaveMe()
	{
		return PlayerPrefs.GetInt("SaveMe");
	}
}

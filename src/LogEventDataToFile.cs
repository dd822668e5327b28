using System;
using System.IO;
using UnityEngine;

public class LogEventDataToFile : MonoBehaviour
{
    public static LogEventDataToFile reference;

	string fileAddress;

	string fileNameTemplate = "Log_";
	string tokenSeparator = ", ";
	string tokenBreak = "\n";

	public float timeLastStart;
	public float timeLastDeath;

	private void Awake()
	{
        reference = this;

		InitialiseFile();

	}

	/// <summary>
	/// Create the directory if needed, and then find and open/create the text file.
	/// </summary>
	void InitialiseFile()
	{
		string dirAddress = Application.dataPath + "/Special_Event_Logs/";
		string fileName = fileNameTemplate + DateTime.Now.Year + "_" + DateTime.Now.Month + "_" + DateTime.Now.Day + ".txt";

		//If the directory file doesn't exist, we'll make it
		CreateFolderIfNonExistent(dirAddress);

		fileAddress = dirAddress + fileName;
		
		File.AppendAllText(fileAddress, "SWITCH 'N' SHOOT - App started at " + DateTime.Now + tokenSeparator + "NAME" + tokenSeparator + "SCORE" + tokenSeparator
							+ "SECTOR" + tokenSeparator + "SURVIVED" + tokenSeparator + "GAP" + tokenBreak);

		Debug.Log ("Writing to file: " + fileAddress);

		timeLastStart = Time.time;
	}

	/// <summary>
	/// Create a new Directory folder, if it doesn't already exist. Works with editor and build
	/// </summary>
	void CreateFolderIfNonExistent(string directoryPath)
	{
		if (Directory.Exists (directoryPath))
		{
			//All good
		} else {
			Debug.Log ("Directory doesn't exist. Creating...");
			Directory.CreateDirectory (directoryPath);
		}
	}

	public void LogPlayerData(int score, int sector, string randomName, float runDuration)
	{
		float gamesPlayedGap = timeLastStart - timeLastDeath;
		File.AppendAllText(fileAddress, DateTime.Now + tokenSeparator + randomName + tokenSeparator + score + tokenSeparator + sector
							+ tokenSeparator + runDuration + tokenSeparator + gamesPlayedGap + tokenBreak);
	}

	public void PlayerStartedGame()
	{
		timeLastStart = Time.time;
	}

	public void PlayerDied(int score, int sector, string randomName)
	{
		float duration = Time.time - timeLastStart;

		LogPlayerData(score, sector, randomName, duration);

		timeLastDeath = Time.time;
	}

	

}

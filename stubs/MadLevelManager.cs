// Plain stand-in for Mad Level Manager: level loading goes through Application, and the profile is kept in PlayerPrefs (ints 0/1).
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public static string currentLevelName
		{
			get { return Application.loadedLevelName; }
		}

		public static void LoadLevelByName(string levelName)
		{
			Application.LoadLevel(levelName);
		}
	}

	public static class MadLevelProfile
	{
		const string Prefix = "madlevel_";

		public static bool GetProfileBoolean(string key, bool defaultValue)
		{
			return Get(Prefix + "profile_" + key, defaultValue);
		}

		public static void SetProfileBoolean(string key, bool value)
		{
			Set(Prefix + "profile_" + key, value);
		}

		public static bool IsLocked(string levelName)
		{
			return Get(Prefix + "locked_" + levelName, false);
		}

		public static void SetLocked(string levelName, bool locked)
		{
			Set(Prefix + "locked_" + levelName, locked);
		}

		public static bool GetLevelBoolean(string levelName, string property, bool defaultValue)
		{
			return Get(Prefix + "level_" + levelName + "_" + property, defaultValue);
		}

		public static void SetLevelBoolean(string levelName, string property, bool value)
		{
			Set(Prefix + "level_" + levelName + "_" + property, value);
		}

		static bool Get(string key, bool defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
		}

		static void Set(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}
	}
}

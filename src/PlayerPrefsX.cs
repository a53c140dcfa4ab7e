/*
 * Extends PlayerPrefs to arrays by joining values into one string. Ints, floats and bools use '|',
 * strings use a chosen separator ('\n' by default), and a Vector3 is stored as three floats. Each
 * Set returns false for an empty array, leaving the key unchanged, or when SetString throws. Each
 * Get splits the stored string and converts each piece, returning an empty array for an absent
 * key. The default overloads fill defaultSize copies of the default only when the key is missing.
 */
using System;
using UnityEngine;
using System.Text;

public static class PlayerPrefsX
{
	public static bool SetVector3(string key, Vector3 vector)
	{
		return SetFloatArray(key,
		  new float[] { vector.x, vector.y, vector.z });
	}

	public static Vector3 GetVector3(string key)
	{
		float[] floatVector = GetFloatArray(key);

		// An absent key gives an empty array, so a never-saved vector reads as zero.
		if (floatVector.Length < 3)
		{
			return Vector3.zero;
		}
		else
		{
			return new Vector3(floatVector[0], floatVector[1], floatVector[2]);
		}
	}

	#region BoolArray
	public static bool SetBoolArray(string key, params bool[] boolArray)
	{
		if (boolArray.Length == 0)
		{
			return false;
		}

		var valueBuilder = new StringBuilder();

		// The last element is appended after the loop, so no trailing separator is written. For
		// example, true, false, true becomes True|False|True, which Convert.ToBoolean reads back.
		for (var i = 0; i < boolArray.Length - 1; i++)
		{
			valueBuilder.Append(boolArray[i]).Append('|');
		}

		valueBuilder.Append(boolArray[boolArray.Length - 1]);

		try
		{
			PlayerPrefs.SetString(key, valueBuilder.ToString());
		}
		catch (Exception exception)
		{
			return false;
		}

		return true;
	}

	public static bool[] GetBoolArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			var stringArray = PlayerPrefs.GetString(key).Split('|');
			var boolArray = new bool[stringArray.Length];

			for (var i = 0; i < stringArray.Length; i++)
			{
				boolArray[i] = Convert.ToBoolean(stringArray[i]);
			}

			return boolArray;
		}

		return new bool[] { };
	}

	public static bool[] GetBoolArray(
	  string key, bool defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefsX.GetBoolArray(key);
		}

		var newArray = new bool[defaultSize];

		for (var i = 0; i < defaultSize; i++)
		{
			newArray[i] = defaultValue;
		}

		return newArray;
	}
	#endregion



	#region IntArray
	public static bool SetIntArray(string key, params int[] intArray)
	{
		if (intArray.Length == 0)
		{
			return false;
		}

		var valueBuilder = new StringBuilder();

		// For example, 3, 7, 12 is stored as 3|7|12.
		for (var i = 0; i < intArray.Length - 1; i++)
		{
			valueBuilder.Append(intArray[i]).Append('|');
		}

		valueBuilder.Append(intArray[intArray.Length - 1]);

		try
		{
			PlayerPrefs.SetString(key, valueBuilder.ToString());
		}
		catch (Exception exception)
		{
			return false;
		}

		return true;
	}

	public static int[] GetIntArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			var stringArray = PlayerPrefs.GetString(key).Split('|');
			var intArray = new int[stringArray.Length];

			for (var i = 0; i < stringArray.Length; i++)
			{
				intArray[i] = Convert.ToInt32(stringArray[i]);
			}

			return intArray;
		}

		return new int[] { };
	}

	public static int[] GetIntArray(
	  string key, int defaultValue, int defaultSize)
	{
		// A stored array comes back at its saved length, whatever defaultSize is.
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefsX.GetIntArray(key);
		}

		var newArray = new int[defaultSize];

		for (var i = 0; i < defaultSize; i++)
		{
			newArray[i] = defaultValue;
		}

		return newArray;
	}
	#endregion

	#region FloatArray
	public static bool SetFloatArray(string key, params float[] floatArray)
	{
		if (floatArray.Length == 0)
		{
			return false;
		}

		var valueBuilder = new StringBuilder();

		for (var i = 0; i < floatArray.Length - 1; i++)
		{
			valueBuilder.Append(floatArray[i]).Append('|');
		}

		valueBuilder.Append(floatArray[floatArray.Length - 1]);

		try
		{
			PlayerPrefs.SetString(key, valueBuilder.ToString());
		}
		catch (Exception exception)
		{
			return false;
		}

		return true;
	}

	public static float[] GetFloatArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			var stringArray = PlayerPrefs.GetString(key).Split('|');
			var floatArray = new float[stringArray.Length];

			for (var i = 0; i < stringArray.Length; i++)
			{
				// Append writes the floats and Convert.ToSingle reads them, and both use the
				// current culture's number format.
				floatArray[i] = Convert.ToSingle(stringArray[i]);
			}

			return floatArray;
		}

		return new float[] { };
	}

	public static float[] GetFloatArray(
	  string key, float defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefsX.GetFloatArray(key);
		}

		var newArray = new float[defaultSize];

		for (var i = 0; i < defaultSize; i++)
		{
			newArray[i] = defaultValue;
		}

		return newArray;
	}
	#endregion

	#region StringArray
	public static bool SetStringArray(
	  string key, char separator, params string[] stringArray)
	{
		// An element containing the separator comes back split into extra pieces on read.
		if (stringArray.Length == 0)
		{
			return false;
		}

		try
		{
			PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
		}
		catch (Exception exception)
		{
			return false;
		}

		return true;
	}

	// Default separator is '\n'.
	public static bool SetStringArray(string key, params string[] stringArray)
	{
		if (!SetStringArray(key, '\n', stringArray))
		{
			return false;
		}

		return true;
	}

	public static string[] GetStringArray(string key, char separator)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}

		return new string[] { };
	}

	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split('\n');
		}

		return new string[] { };
	}

	public static string[] GetStringArray(
	  string key, char separator, string defaultValue, int defaultSize)
	{
		if (PlayerPrefs.HasKey(key))
		{
			return PlayerPrefs.GetString(key).Split(separator);
		}

		var newArray = new string[defaultSize];

		for (var i = 0; i < defaultSize; i++)
		{
			newArray[i] = defaultValue;
		}

		return newArray;
	}

	// Default separator is '\n'.
	public static string[] GetStringArray(
	  string key, string defaultValue, int defaultSize)
	{
		// Uses the same '\n' separator as the two-argument SetStringArray, so values saved that
		// way read back here.
		return PlayerPrefsX.GetStringArray(key, '\n', defaultValue, defaultSize);
	}
	#endregion
}

using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class InitialGameSetup : MonoBehaviour {

	public List<Color> playerColorValues; 

	// Use this for initialization
	void Start () {
		// this class is just for initial scene setup.
		for (int i = 0; i < playerColorValues.Count; i++)
		{
			string colorAsString = playerColorValues[i].ToString();
			
			PlayerPrefs.SetString("playerColor" + i.ToString(), colorAsString);
		}
	}

	/// <summary>
	/// playerIndex is 0-based. Color.ToString gives text like "RGBA(1.000, 0.000, 0.000, 1.000)";
	/// the wrapper is stripped and the four channels are parsed in r, g, b, a order.
	/// </summary>
	public static Color getColor(int playerIndex)
	{
		string returnColor = PlayerPrefs.GetString("playerColor" + playerIndex);
		returnColor = returnColor.Replace("RGBA(", string.Empty);
		returnColor = returnColor.Replace(")", string.Empty);

		// ","[0] is just the comma character, used for the char overload of Split.
		string[] colorChannels = returnColor.Split(","[0]);

		Color col = Color.black;

		for (int i = 0; i < 4; i++)
		{
			col[i] = float.Parse(colorChannels[i], CultureInfo.InvariantCulture);
		}

		return col;
	}
}

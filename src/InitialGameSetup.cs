/*
 * Stores the inspector's player colours in PlayerPrefs when the setup scene starts, and reads them
 * back as Colors. getColor can be called from any scene afterwards through its static entry point.
 */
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
			// Unity writes a Color as text like "RGBA(1.000, 0.000, 0.000, 1.000)", which is what
			// getColor parses.
			string colorAsString = playerColorValues[i].ToString();
			
			PlayerPrefs.SetString("playerColor" + i.ToString(), colorAsString);
		}
	}

	public static Color getColor(int playerIndex)
	{
		string colorAsString = PlayerPrefs.GetString("playerColor" + playerIndex);
		// Removing the wrapper leaves four comma-separated numbers; float.Parse accepts the
		// leading spaces after each comma.
		colorAsString = colorAsString.Replace("RGBA(", string.Empty);
		colorAsString = colorAsString.Replace(")", string.Empty);

		string[] colorChannels = colorAsString.Split(',');

		Color col = Color.black;

		// The Color indexer maps 0 to 3 onto r, g, b and a, so the stored channel order is
		// preserved; precision is limited to the digits ToString wrote.
		for (int i = 0; i < 4; i++)
		{
			col[i] = float.Parse(colorChannels[i], CultureInfo.InvariantCulture);
		}

		return col;
	}
}

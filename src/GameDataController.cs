using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's data: the shop lists (text keys and prices), the theme tags and the dark and light
/// palettes. Every palette has one colour per tag in listThemeTags, in the same order.
/// </summary>
public class GameDataController : MonoBehaviour {

	public enum LANGUAGE_TYPE
	{
		TYPE_ENGLISH = 0,
		TYPE_CHINESE_SIMPLE = 1
	};

	public enum COLOR_TYPE
	{
		BG_LIGHT = 1
	};

	//=========================== Shop ===========================
	// Skins are the themes: entry 0 is the dark theme, entry 1 the light one.
	public List<string> SkinNameList = new List<string> { "SkinDark", "SkinLight" };
	public List<int> SkinUnLockList = new List<int> { 0, 3000 };

	public List<string> MusicNameList = new List<string> { "Music0", "Music1", "Music2", "Music3" };
	public List<int> MusicCostList = new List<int> { 0, 500, 1000, 1500 };

	public List<string> SoundNameList = new List<string> { "Sound0", "Sound1", "Sound2", "Sound3" };
	public List<string> SoundUnLockList = new List<string> { "SoundUnlock0", "SoundUnlock1", "SoundUnlock2", "SoundUnlock3" };

	public List<int> BallList = new List<int> { 0, 100, 200, 300, 400, 500, 600, 800, 1000, 1200, 1500, 2000 };
	public List<int> SightCostList = new List<int> { 0, 500 };

	//=========================== Theme ===========================
	public List<string> listThemeTags = new List<string> {
		"theme_color_0", "theme_color_1", "theme_color_2", "theme_color_3", "theme_color_4",
		"theme_color_5", "theme_color_6", "theme_color_7", "theme_color_8", "theme_color_9",
		"theme_color_10", "theme_color_11", "theme_color_12", "theme_color_13", "theme_color_14"
	};

	// Slots: 0 background, 1 its light companion, 2 reflect blocks, 3 the accent (ball, end point,
	// sight), 5 and 7 saw colliders and switches, 12-14 the saw colour types.
	public List<Color> themeColor1 = new List<Color> {
		new Color(0.10f, 0.12f, 0.18f), new Color(0.22f, 0.26f, 0.36f), new Color(0.62f, 0.70f, 0.82f),
		new Color(1.00f, 0.80f, 0.20f), new Color(0.16f, 0.19f, 0.27f), new Color(0.93f, 0.36f, 0.36f),
		new Color(0.30f, 0.34f, 0.45f), new Color(0.36f, 0.85f, 0.60f), new Color(0.80f, 0.84f, 0.90f),
		new Color(0.55f, 0.60f, 0.70f), new Color(0.40f, 0.45f, 0.56f), new Color(0.95f, 0.95f, 0.97f),
		new Color(0.96f, 0.52f, 0.22f), new Color(0.40f, 0.70f, 1.00f), new Color(0.82f, 0.45f, 0.95f)
	};

	public List<Color> themeColor2 = new List<Color> {
		new Color(0.15f, 0.09f, 0.17f), new Color(0.32f, 0.20f, 0.35f), new Color(0.78f, 0.66f, 0.80f),
		new Color(0.35f, 0.92f, 0.85f), new Color(0.22f, 0.13f, 0.25f), new Color(1.00f, 0.42f, 0.45f),
		new Color(0.42f, 0.28f, 0.45f), new Color(0.60f, 0.90f, 0.35f), new Color(0.88f, 0.82f, 0.90f),
		new Color(0.66f, 0.56f, 0.70f), new Color(0.50f, 0.38f, 0.54f), new Color(0.97f, 0.95f, 0.97f),
		new Color(1.00f, 0.70f, 0.25f), new Color(0.45f, 0.75f, 1.00f), new Color(0.95f, 0.55f, 0.80f)
	};

	public List<Color> lightColor1 = new List<Color> {
		new Color(0.96f, 0.94f, 0.89f), new Color(0.88f, 0.84f, 0.76f), new Color(0.35f, 0.33f, 0.40f),
		new Color(0.90f, 0.35f, 0.25f), new Color(0.92f, 0.89f, 0.82f), new Color(0.75f, 0.20f, 0.25f),
		new Color(0.80f, 0.76f, 0.68f), new Color(0.15f, 0.55f, 0.40f), new Color(0.30f, 0.28f, 0.26f),
		new Color(0.55f, 0.52f, 0.48f), new Color(0.68f, 0.64f, 0.58f), new Color(0.20f, 0.19f, 0.18f),
		new Color(0.85f, 0.45f, 0.10f), new Color(0.15f, 0.40f, 0.75f), new Color(0.55f, 0.25f, 0.65f)
	};

	public List<Color> lightColor2 = new List<Color> {
		new Color(0.90f, 0.95f, 0.98f), new Color(0.78f, 0.87f, 0.94f), new Color(0.25f, 0.33f, 0.42f),
		new Color(0.10f, 0.45f, 0.85f), new Color(0.84f, 0.91f, 0.96f), new Color(0.85f, 0.25f, 0.30f),
		new Color(0.68f, 0.78f, 0.86f), new Color(0.15f, 0.60f, 0.35f), new Color(0.20f, 0.26f, 0.32f),
		new Color(0.45f, 0.54f, 0.62f), new Color(0.58f, 0.67f, 0.75f), new Color(0.12f, 0.16f, 0.20f),
		new Color(0.90f, 0.50f, 0.10f), new Color(0.40f, 0.30f, 0.80f), new Color(0.75f, 0.20f, 0.55f)
	};

	public List<List<Color>> darkColors = new List<List<Color>>();
	public List<List<Color>> lightColors = new List<List<Color>>();
	public List<List<Color>> themeColors = new List<List<Color>>();

	private static GameDataController s_instance;

	public static GameDataController Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<GameDataController>();
			}
			return s_instance;
		}
	}

	void Awake()
	{
		AddList();
	}

	/// <summary>
	/// Fills the palette lists with the palette objects themselves, so an edit of themeColor1 shows
	/// in darkColors[0] and themeColors[0]. Calling it again gives the same lists.
	/// </summary>
	public void AddList()
	{
		darkColors.Clear();
		darkColors.Add(themeColor1);
		darkColors.Add(themeColor2);

		lightColors.Clear();
		lightColors.Add(lightColor1);
		lightColors.Add(lightColor2);

		themeColors.Clear();
		themeColors.Add(themeColor1);
		themeColors.Add(lightColor1);
	}

	/// <summary>
	/// The colour at colorIndex in the palette the player is using: THEME_TYPE 0 is dark, 1 is
	/// light, and any other value falls back to the first dark palette.
	/// </summary>
	public Color GetCurrThemeColor(int colorIndex)
	{
		if (darkColors.Count == 0)
		{
			AddList();
		}

		if (GameManager.THEME_TYPE == 0)
		{
			return darkColors[GameManager.THEME_TYPE_DARK][colorIndex];
		}
		else if (GameManager.THEME_TYPE == 1)
		{
			return lightColors[GameManager.THEME_TYPE_LIGHT][colorIndex];
		}
		return darkColors[0][colorIndex];
	}

	/// <summary>
	/// Picks a new palette of the current theme type and saves it; the callers repaint.
	/// </summary>
	public void RandCurrThemeIndex()
	{
		if (darkColors.Count == 0)
		{
			AddList();
		}

		if (GameManager.THEME_TYPE == 0)
		{
			GameManager.THEME_TYPE_DARK = Random.Range(0, darkColors.Count);
			PlayerPrefs.SetInt("DarkTheme", GameManager.THEME_TYPE_DARK);
		}
		else if (GameManager.THEME_TYPE == 1)
		{
			GameManager.THEME_TYPE_LIGHT = Random.Range(0, lightColors.Count);
			PlayerPrefs.SetInt("LightTheme", GameManager.THEME_TYPE_LIGHT);
		}
	}
}

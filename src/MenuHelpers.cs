/*
 * Static helpers shared by menus. They quit the application and draw the options panel, which
 * reads and writes the GlobalOptions singleton directly and must be called inside an OnGUI pass.
 * ShowOptions returns true only on the pass its Back button is clicked, after saving the options
 * to preferences.
 */
using UnityEngine;

public class MenuHelpers : ScriptableObject
{
	public static int AllTops = 250;
	static int optionsWidth = 224;
	static int optionsHeight = 400;
	public static void ExitApplication()
	{
		Application.Quit();
	}

	public static bool ShowOptions(GUISkin defaultSkin)
	{
		bool goBack = false;

		// Centered like the menu screens: with optionsWidth 224 on a 1024-pixel-wide screen the
		// left edge is 512 - 112 = 400.
		GUILayout.BeginArea(new Rect((Screen.width / 2) - (optionsWidth / 2), AllTops, optionsWidth, optionsHeight));
		GUILayout.BeginVertical();

		// Volume Controls
		GUILayout.Label("Music Volume", defaultSkin.customStyles[(int)Style.Heading]);
		// Greys out the slider while music is disabled. GUI.enabled is restored before the toggle
		// so the toggle itself stays usable.
		GUI.enabled = GlobalOptions.singleton.enableMusic;
		GlobalOptions.singleton.musicVolume = GUILayout.HorizontalSlider(GlobalOptions.singleton.musicVolume, 0.0f, GlobalOptions.maxMusicVolume);
		GUI.enabled = true;
		bool enableMusic = GUILayout.Toggle(GlobalOptions.singleton.enableMusic, "Enable Music (F5)");
		// ToggleEnableMusic is called only when the checkbox changed this pass, rather than
		// assigning the new value directly.
		if(enableMusic != GlobalOptions.singleton.enableMusic)
		{
			GlobalOptions.singleton.ToggleEnableMusic();
		}

		GUILayout.Label(string.Empty);

		GUILayout.Label("Sound Fx Volume", defaultSkin.customStyles[(int)Style.Heading]);
		GUI.enabled = GlobalOptions.singleton.enableSound;
		GlobalOptions.singleton.soundFxVolume = GUILayout.HorizontalSlider(GlobalOptions.singleton.soundFxVolume, 0.0f, GlobalOptions.maxSoundFxVolume);
		GUI.enabled = true;
		bool enableSound = GUILayout.Toggle(GlobalOptions.singleton.enableSound, "Enable Sound Fx (F6)");
		if(enableSound != GlobalOptions.singleton.enableSound)
		{
			GlobalOptions.singleton.ToggleEnableSound();
		}

		GUILayout.Label(string.Empty);

		if (MyUI.UnexpandedCenteredButton("Back"))
		{
			goBack = true;
			GlobalOptions.singleton.SaveToPreferences();
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();

		return goBack;
	}
}

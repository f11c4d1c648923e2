/*
 * Draws the pause panel and routes clicks to Restart, Level, Home, Options or Close. Button rects
 * are offsets in 1024x768 design units from the centred panel. Each enable saves the player's ammo
 * to PlayerPrefs. While the OptionScreen is enabled this script neither draws nor reacts, leaving
 * that screen in charge.
 */
using UnityEngine;
using AIS;
public class PauseScreen : MonoBehaviour 
{
  public OptionScreen optionscr;
	Pause pause;
	Rect Main_BG,Level,Restart,Home,Option,Close;
	public Texture2D Tex_BG;

	// Use this for initialization
	void Start () 
	{
		pause = GetComponent<Pause>();
		float xFactor = Screen.width / 1024f;
		float yFactor = Screen.height / 768f;
		Main_BG = new Rect
										(
											(Screen.width - Tex_BG.width * xFactor) / 2.0f,
											(Screen.height - Tex_BG.height * yFactor) / 2.0f,
											Tex_BG.width * xFactor,
											Tex_BG.height * yFactor
										);

		float startX = (Screen.width - Tex_BG.width * xFactor) / 2.0f;
		float startY = (Screen.height - Tex_BG.height * yFactor) / 2.0f;	
		Level = new Rect(startX + 88.0f * xFactor,startY + 23.0f * yFactor,284 * xFactor,85 * yFactor);
		Restart = new Rect(startX + 88.0f * xFactor,startY + 116.0f * yFactor,284 * xFactor,85 * yFactor);

		Home = new Rect(250 * xFactor + startX,startY + 225.0f * yFactor,182 * xFactor,86 * yFactor);
		Option = new Rect(47 * xFactor + startX,startY + 225.0f * yFactor,182 * xFactor,86 * yFactor);

		Close = new Rect(441 * xFactor + startX,startY + 7.0f * yFactor,63 * xFactor,56 * yFactor);
	}



  void SaveAmmoData()
  {
    // Inventory may be unset, so saving is skipped rather than iterating nothing.
    if (Constants.plrWpnInvntry)
    {
      foreach (var item in Constants.plrWpnInvntry.WeaponsInventory)
      {
        WeaponID w = item.GetComponent<WeaponID>();
        CustomDebug.Log(item.name);
        PlayerPrefs.SetInt("WEAPON_AMMO" + w.Name.ToUpper(),w.NumberOfAmmo);

        PlayerPrefs.Save();

        CustomDebug.Log("Weapon name :: " + w.Name.ToUpper() + " || Ammo :: " + w.NumberOfAmmo);
      }
    }
  }
  void OnEnable()
  {
    SaveAmmoData();
  }
	// Update is called once per frame
	void Update () 
	{
		// Clicks meant for the open options panel would otherwise also hit these rects underneath
		// it.
		if(InputX.GetMouseButtonDown(0) && !optionscr.enabled)
		{
			Vector2 pos = InputX.mousePosition;
			pos.y = Screen.height - pos.y;
			if(Restart.Contains(pos))
			{
				// Pause left timeScale at 0 and the value survives a scene load, so each exit
				// restores it first.
				Time.timeScale = 1f;
				LoadingScreen.SceneName = "RevivePart2";
				Application.LoadLevel ("LoadingScene");
			}
			else if(Level.Contains(pos))
			{
				Time.timeScale = 1f;
				SetupMenu.RedirectToScreen = SetupMenu.MenuType.LevelScreen;
				LoadingScreen.SceneName = "StartingMenuScreen";
				Application.LoadLevel ("LoadingScene");
			}
			else if(Home.Contains(pos))
			{
				Time.timeScale = 1f;
				SetupMenu.RedirectToScreen = SetupMenu.MenuType.MainMenu;
				LoadingScreen.SceneName = "StartingMenuScreen";
				Application.LoadLevel ("LoadingScene");
			}
			else if(Option.Contains(pos))
			{
				optionscr.enabled = true;		
			}
			else if(Close.Contains(pos))
			{
				// Close undoes exactly what Pause did: it restores time, the joystick and the
				// Pause listener.
				Time.timeScale = 1f;
        pause.customJtstk.enabled = true;
				pause.enabled = true;
				this.enabled 	 = false;
			}
		}
	}

  void OnGUI()
  {
    if (!optionscr.enabled)
      GUI.DrawTexture(Main_BG,Tex_BG);
  }
}

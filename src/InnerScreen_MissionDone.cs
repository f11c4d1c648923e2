/*
 * Builds the post-mission screen on the Camera_PostMission camera with GUIPlanes and keeps it
 * hidden until ShowMissionCompletedScreen or ShowMissionFailedScreen shows it. Both backgrounds
 * share one group, and the show methods toggle which one is visible. Clicks are hit-tested against
 * the buttons' scaled rects, and progress, ammo, dollars and scores are written to PlayerPrefs.
 */
using UnityEngine;
using AIS;
public class InnerScreen_MissionDone : MonoBehaviour 
{

  GUIPlanes BG_MC,PlayAgain_MC, LevelScreen_MC,HomeMC,BG_MF ;
  public Texture2D[] Tex_MissionCompleted_Failed = new Texture2D[2];
  public static float CurrentLevelScore = 0;
  CustomJoyStick customjstk;
  public GameObject TextPrefab;
  public TextMesh Mesh_Dollar;
  void SetMissionCompleted()
  {
    // A 1x1 transparent texture makes the button planes invisible, so only their rects matter, for
    // hit-testing against art in the background texture.
    Texture2D clearTexture                      = new Texture2D(1,1);
    clearTexture.SetPixel(0,0,Color.clear);  
    clearTexture.Apply();
    //          name, rect, tex, z, isStatic
    BG_MC = new GUIPlanes("BG_MC",new Rect(0f,0f,1024f,768f),Tex_MissionCompleted_Failed[0],50,true);
    PlayAgain_MC         = new GUIPlanes("PlayAgain",new Rect(705f,386f,268f,91f),clearTexture,40,true);
    LevelScreen_MC       = new GUIPlanes("LevelScreen_MC",new Rect(636,498f,337f,91f),clearTexture,40,true);
    HomeMC        = new GUIPlanes("HomeMC",new Rect(819f,609f,154f,91f),clearTexture,40,true);
    customjstk          = GameObject.Find("CameraFollowPoint").GetComponent<CustomJoyStick>();
  }
  void SaveAmmoData()
  {
    foreach (var item in Constants.plrWpnInvntry.WeaponsInventory)
    {
      WeaponID w = item.GetComponent<WeaponID>();
      // One key per weapon, built from WEAPON_AMMO plus the uppercased weapon name; each write is
      // saved at once.
      PlayerPrefs.SetInt("WEAPON_AMMO" + w.Name.ToUpper(),w.NumberOfAmmo);
      PlayerPrefs.Save();
    }

  }
  void SetMissionFailed()
  {
    //          name, rect, tex, z, isStatic
    BG_MF = new GUIPlanes("BG_MF",new Rect(0f,0f,1024f,768f),Tex_MissionCompleted_Failed[1],50,true);
  }
	void Start () 
	{
    CurrentLevelScore                              = 0f;
    // This must be set before PackAndCompress, which reads it when creating the packer.
    GUIPlanes.MaxSizeOfSpriteSheet                 = 3048;
    // Set has to come before any plane or the text mesh is built, because they need its group,
    // camera and scale factors; PackAndCompress must come after all of them so their rects are
    // remapped.
    GUIPlanes.Set(GameObject.Find("Camera_PostMission").GetComponent<Camera>(),"Camera_PostMission");
    SetMissionCompleted();
    SetMissionFailed();
    SetScoreTextMesh();
    GUIPlanes.PackAndCompress();
    Constants.innrMsnCmptFld                       = this;
    // The group stays hidden until one of the Show methods reactivates it, and Update ignores
    // clicks while it is hidden.
    GUIPlanes.GetGUIGroup("Camera_PostMission").SetActive(false);
    Resources.UnloadUnusedAssets();
	}
  public void ShowMissionCompletedScreen()
  {
    GUIPlanes.GetGUIGroup("Camera_PostMission").SetActive(true);
    BG_MF.SetActive(false);
    BG_MC.SetActive(true);
    customjstk.enabled = false;

    PlayerPrefs.SetInt("LEVEL_" + LevelManager.level,1);
    PlayerPrefs.Save();
    SaveAmmoData();
    float timeTaken  = Time.time - PlayerController.TimeGameStarted;
    // Level adds a fixed bonus: 250 level points on level 2 give 2250.
    float CurrentScore = CurrentLevelScore  + 1000.0f * LevelManager.level;
    // GetInt returns 0 for a level never scored, so any positive first score counts as a new high
    // score.
    float HighScore    = PlayerPrefs.GetInt("Score_" + LevelManager.level);
    int roundedScore   = Mathf.RoundToInt(CurrentScore);
    if(HighScore < CurrentScore)
    {
      PlayerPrefs.SetInt("Score_" + LevelManager.level,roundedScore);
      PlayerPrefs.Save();
      // Dollars grow by the mission score in both branches; only the stored high score and the
      // message differ.
      Constants.Dollars+= roundedScore;
      Constants.SaveDollarData();
      Mesh_Dollar.text = "New High Score!!" +
                      "\nMission Score : "+roundedScore +" $";
    }
    else
    {
      Constants.Dollars+= roundedScore;
      Constants.SaveDollarData();
      Mesh_Dollar.text = 
                      "\nMission Score : "+roundedScore +" $"
                      ;
    }
    SaveOverallScore();
  }
  void SaveOverallScore()
  {
    int Score_1_1         = PlayerPrefs.GetInt("Score_1.1");
    int Score_1_2         = PlayerPrefs.GetInt("Score_1.2");
    int Score_1_3         = PlayerPrefs.GetInt("Score_1.3");
    int Score_2_1         = PlayerPrefs.GetInt("Score_2.1");
    int Score_2_2         = PlayerPrefs.GetInt("Score_2.2");
    int Score_3           = PlayerPrefs.GetInt("Score_3");

    // Only these six level keys are summed; levels never completed read as 0.
    int totalScore        = Score_1_1 + Score_1_2 + Score_1_3 + Score_2_1 + Score_2_2 + Score_3;

    PlayerPrefs.SetInt(GameCenterController.LatestScoreKey,totalScore);
    PlayerPrefs.Save();
  }
  public void ShowMissionFailedScreen()
  {
    GUIPlanes.GetGUIGroup("Camera_PostMission").SetActive(true);
    BG_MF.SetActive(true);
    BG_MC.SetActive(false);
    customjstk.enabled = false;
    SaveAmmoData();
  }
	void Update () 
	{
		if(InputX.GetMouseButtonDown(0) && GUIPlanes.GetGUIGroup("Camera_PostMission").activeSelf)
		{
			Vector2 pos = InputX.mousePosition;
			// The button rects use a top-left origin, so the bottom-up mouse y is flipped; the
			// first rect that contains the point wins.
			pos.y = Screen.height - pos.y;
			//PlayAgain
			if(PlayAgain_MC.rect.Contains(pos))
			{
				LoadingScreen.SceneName = "RevivePart2";
				Application.LoadLevel ("LoadingScene");
			}
      // Level Screen
			else if(LevelScreen_MC.rect.Contains(pos))
			{
				SetupMenu.RedirectToScreen = SetupMenu.MenuType.LevelScreen;
				LoadingScreen.SceneName = "StartingMenuScreen";
				Application.LoadLevel ("LoadingScene");
			}
			else if(HomeMC.rect.Contains(pos))
			{
				SetupMenu.RedirectToScreen = SetupMenu.MenuType.MainMenu;
				LoadingScreen.SceneName = "StartingMenuScreen";
				Application.LoadLevel ("LoadingScene");
			}
		}
	}
  void SetScoreTextMesh()
  {
    // On a 1024x768 screen yFactor is 1 and the scale is about (2.46, 2.45, 1.3); larger screens
    // grow the font by yFactor and shrink the scale by the same amount.
    Vector3 scale = new Vector3(Screen.width/542f,Screen.height/407f,1.0f) * 1.3f;
    int fontsize = TextPrefab.GetComponent<TextMesh>().fontSize;
    float yFactor = Screen.height/768f;
    fontsize = (int)(fontsize * yFactor);
    scale /= yFactor;
    // These are screen coordinates, so the y of 168 design pixels is measured from the bottom
    // edge.
    Vector3 StartPos = GUIPlanes.cameraAssigned.ScreenToWorldPoint(new Vector3(82*Screen.width/1024f,168*Screen.height/768f,50));
    Mesh_Dollar  = Instantiate(TextPrefab).GetComponent<TextMesh>();
    Mesh_Dollar.transform.position = StartPos;
    Mesh_Dollar.text               = string.Empty;
    Mesh_Dollar.transform.localScale = scale;
    Mesh_Dollar.fontSize           = fontsize;
    Mesh_Dollar.anchor             = TextAnchor.UpperLeft;
    Mesh_Dollar.alignment          = TextAlignment.Left;
    // Parenting to the group hides and shows the score text along with the planes.
    Mesh_Dollar.transform.parent   = GUIPlanes.GetGUIGroup("Camera_PostMission").transform;
  }
}

/*
 * Handles the Escape key for the menus tracked by SetupMenuInstance. On the main menu it toggles
 * the exit screen; on the level or weapons screen it calls SetupMenu's matching back handler.
 * Nothing happens while input is disabled or while the option or help screen component is enabled.
 */
using UnityEngine;

public class HardwareBack : MonoBehaviour
{
    // Use this for initialization
    public SetupMenu SetupMenuInstance;
    public GameObject ExitScreen;
	public OptionScreen OsInstance;
	public HelpScreen HSInstance;


    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        // AIS.InputX.enabled is cleared while an InputMngr component is enabled, which blocks this
        // handler too.
        if (!AIS.InputX.enabled)
            return;
        // GetKeyUp fires once per release, so one press toggles the exit screen only once.
        if (AIS.InputX.GetKeyUp(KeyCode.Escape))
        {
            if (SetupMenuInstance.MenuIndex == SetupMenu.MenuType.MainMenu)
            {
                if(OsInstance.enabled || HSInstance.enabled)
                {
                    return;
                }
                if (ExitScreen.activeSelf)
                {
                    ExitScreen.SetActive(false);
                }
                else
                {
                    ExitScreen.SetActive(true);
                }
            }
            else if (SetupMenuInstance.MenuIndex == SetupMenu.MenuType.LevelScreen)
            {
                if(OsInstance.enabled || HSInstance.enabled)
                {
                    return;
                }
                    SetupMenuInstance.OnBackButtonClickedLevel();
            }
            else if (SetupMenuInstance.MenuIndex == SetupMenu.MenuType.Weapons)
            {
                if(OsInstance.enabled || HSInstance.enabled)
                {
                    return;
                }
                SetupMenuInstance.OnBackButtonClickedWeapon();
            }



        }
    }
}

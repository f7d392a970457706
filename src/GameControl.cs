/*
 * Maps logical input names such as "Horizontal", "Submit" or "Action1" to per-platform keyboard
 * keys, Input Manager axes and joystick buttons, and swaps on-screen prompt sprites to match the
 * controller in use. Each public method switches on Application.platform. On the desktop and tvOS
 * paths it calls isConnected, which reads the first listed joystick name into the shared static
 * joystick field and uppercases it. The caller then tests that field for brand substrings, so
 * every brand check has to come after a fresh isConnected call in the same branch, because the
 * field is overwritten on each call. Names a method does not handle, and platforms without a case,
 * give 0 or false rather than an error.
 */
using System;
using UnityEngine;

/// <summary>
/// Defines the <see cref="GameControl" />
/// </summary>
public class GameControl : MonoBehaviour
{
    #region Fields

    /// <summary>
    /// Defines the joystick
    /// </summary>
    static string joystick;

    #endregion Fields

    #region Methods

    /// <summary>
    /// The Start
    /// </summary>
    void Start()
    {
        // Runs the prompt swap once when this component starts, using whatever joystick is listed
        // at that moment. A controller attached later changes the prompts only if ChangeButtons is
        // called again; it is public and static, so other code can call it without this instance.
        ChangeButtons();
    }

    /// <summary>
    /// The Update
    /// </summary>
    void Update()
    {
    }

    /// <summary>
    /// The isConnected
    /// </summary>
    /// <returns>The <see cref="bool"/></returns>
    private static bool isConnected()
    {
        //check if joystick name is not empty
        joystick = Input.GetJoystickNames().Length > 0 ? Input.GetJoystickNames()[0] : string.Empty;

        // Only the first entry of Input.GetJoystickNames is read, and an empty list gives an empty
        // string, so later slots are never considered. A name counts as connected only when it is
        // at least two characters long. An empty slot (length 0) and a one-character name both
        // return false, and in that case the field keeps the raw name without uppercasing. Callers
        // test the field against uppercase substrings such as "WIRELESS CONTROLLER", so the
        // uppercasing below must happen before true is returned, or a lowercase name would match
        // no brand.
        if (joystick.Length > 1)
        {
            // in LINUX case name of joystick is "lowercase",
            // so formating to uppercase
            joystick = joystick.ToUpper();
            // A true result means the shared field now holds the uppercased name. For example,
            // "Wireless Controller" becomes "WIRELESS CONTROLLER", and every Contains check made
            // afterwards depends on that form.
            return true;
        }
        else
        {
            // On false, every caller shown skips all brand checks, so no controller-specific
            // sprite, axis or button mapping is applied; only the keyboard paths stay active.
            return false;
        }
    }

    /// <summary>
    /// The ChangeButtons
    /// </summary>
    public static void ChangeButtons()
    {
        // find all gameobjects in the scene with the controller button tag
        var controllerButtonTags = GameObject.FindGameObjectsWithTag("ControllerButton");

        // The "ControllerButton" tag must be defined in the project, because
        // FindGameObjectsWithTag throws for an unknown tag. An empty result makes every loop below
        // do nothing. Each tagged object is expected to carry a tk2dSprite component, because the
        // component returned by GetComponent is used directly in every branch. The platform
        // decides whether a prompt is matched by its current sprite name (desktop and consoles) or
        // by the GameObject's own name (mobile and the tvOS fallback).
        switch (Application.platform)
        {
            // The Windows player and editor share one branch. Prompts change only when isConnected
            // finds a named joystick, and the PlayStation-or-Xbox choice is read from the field
            // that call just refreshed.
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                if (GameControl.isConnected())
                {
                    // If it is PS CONTROLLER ##########################################################
                    if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB, Windows only
                        || joystick.Contains("WIRELESS CONTROLLER")              // PS4 controller connecting with Bluetooth
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth, Windows only
                    {
                        // A name holding any one of the three PlayStation substrings swaps the
                        // space prompt to "buttonX_ps" and the shift prompt to "buttonSquare_ps".
                        foreach (var button in controllerButtonTags)
                        {
                            var temptk2dSprite = button.GetComponent<tk2dSprite>();
                            // Matching on the sprite's current name means only keyboard prompts
                            // are replaced. Once a sprite is set to "buttonX_ps" it no longer
                            // matches "Space_keyboard", so a second call to ChangeButtons leaves
                            // it as it is. Sprites with any other name are never touched.
                            switch (temptk2dSprite.CurrentSprite.name)
                            {
                                case "Space_keyboard":
                                    temptk2dSprite.SetSprite("buttonX_ps");
                                    break;
                                case "shift_keyboard":
                                    temptk2dSprite.SetSprite("buttonSquare_ps");
                                    break;
                            }
                        }
                    }

                    // If it is XDOX USB controller
                    else
                    {
                        // Any connected joystick whose name lacks all three PlayStation substrings
                        // lands here, including names that match no known brand. On Windows,
                        // therefore, every unrecognised controller gets the Xbox prompt sprites.
                        foreach (var button in controllerButtonTags)
                        {
                            var temptk2dSprite = button.GetComponent<tk2dSprite>();
                            switch (temptk2dSprite.CurrentSprite.name)
                            {
                                case "Space_keyboard":
                                    temptk2dSprite.SetSprite("buttonA_xbox");
                                    break;
                                case "shift_keyboard":
                                    temptk2dSprite.SetSprite("buttonX_xbox");
                                    break;
                            }
                        }
                    }
                }// #################################################################################################
                // Ends the Windows branch whether or not a joystick was found. With none listed,
                // every sprite keeps its keyboard prompt.
                break;

            // macOS uses the same detection substrings and the same sprite names as the Windows
            // branch, so the prompts on the two desktop platforms match only while both branches
            // agree.
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                if (GameControl.isConnected())
                {
                    // If it is PS CONTROLLER ##########################################################
                    if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB
                        || joystick.Contains("WIRELESS CONTROLLER")              // PS4 controller connecting with Bluetooth
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth
                    {
                        foreach (var button in controllerButtonTags)
                        {
                            var temptk2dSprite = button.GetComponent<tk2dSprite>();
                            switch (temptk2dSprite.CurrentSprite.name)
                            {
                                case "Space_keyboard":
                                    temptk2dSprite.SetSprite("buttonX_ps");
                                    break;
                                case "shift_keyboard":
                                    temptk2dSprite.SetSprite("buttonSquare_ps");
                                    break;
                            }
                        }
                    }

                    // If it is XDOX USB controller
                    else
                    {
                        // As on Windows, every connected non-PlayStation name falls back to the
                        // Xbox sprites here, "buttonA_xbox" for space and "buttonX_xbox" for
                        // shift.
                        foreach (var button in controllerButtonTags)
                        {
                            var temptk2dSprite = button.GetComponent<tk2dSprite>();
                            switch (temptk2dSprite.CurrentSprite.name)
                            {
                                case "Space_keyboard":
                                    temptk2dSprite.SetSprite("buttonA_xbox");
                                    break;
                                case "shift_keyboard":
                                    temptk2dSprite.SetSprite("buttonX_xbox");
                                    break;
                            }
                        }
                    }
                }// #################################################################################################
                break;

            // On the Xbox platforms no joystick check is made: the platform alone selects the Xbox
            // sprites, and the two keyboard prompts are swapped unconditionally.
            case RuntimePlatform.XBOX360:
            case RuntimePlatform.XboxOne:
                foreach (var button in controllerButtonTags)
                {
                    var temptk2dSprite = button.GetComponent<tk2dSprite>();
                    switch (temptk2dSprite.CurrentSprite.name)
                    {
                        case "Space_keyboard":
                            temptk2dSprite.SetSprite("buttonA_xbox");
                            break;
                        case "shift_keyboard":
                            temptk2dSprite.SetSprite("buttonX_xbox");
                            break;
                    }
                }
                break;

            // The PlayStation platforms, PSP2 included, also skip detection and always use the
            // same PS sprite pair that the desktop PlayStation branch uses.
            case RuntimePlatform.PS3:
            case RuntimePlatform.PSP2:
            case RuntimePlatform.PS4:
                foreach (var button in controllerButtonTags)
                {
                    var temptk2dSprite = button.GetComponent<tk2dSprite>();
                    switch (temptk2dSprite.CurrentSprite.name)
                    {
                        case "Space_keyboard":
                            temptk2dSprite.SetSprite("buttonX_ps");
                            break;
                        case "shift_keyboard":
                            temptk2dSprite.SetSprite("buttonSquare_ps");
                            break;
                    }
                }
                break;

            // On iOS and Android the switch is on button.name, the GameObject's name, not on the
            // sprite. Touch prompts are therefore chosen per object whatever sprite it currently
            // shows, and objects with other names keep their sprite.
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                foreach (var button in controllerButtonTags)
                {
                    var temptk2dSprite = button.GetComponent<tk2dSprite>();
                    // Unlike the sprite-name switches, this match still succeeds on a later call.
                    // Rerunning ChangeButtons applies the same touch sprite again; for example,
                    // "Button1" is set to "singleTouch" each time.
                    switch (button.name)
                    {
                        case "Button1":
                            temptk2dSprite.SetSprite("singleTouch");
                            break;

                        case "Button1_H":
                            temptk2dSprite.SetSprite("holdTouch");
                            break;

                        // Three object names share the slide prompt: "Button2", "Button2_R" and
                        // "Touch" all receive "slideTouch".
                        case "Button2":
                        case "Button2_R":
                        case "Touch":
                            temptk2dSprite.SetSprite("slideTouch");
                            break;
                    }
                }
                break;

            // On tvOS nothing changes unless isConnected reports a named joystick. A PlayStation
            // name gives the PS sprites, and any other connected controller gets the touch
            // prompts, chosen by object name.
            case RuntimePlatform.tvOS:
                if (GameControl.isConnected())
                {
                    // If it is PS CONTROLLER ##########################################################
                    if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB
                        || joystick.Contains("WIRELESS CONTROLLER")              // PS4 controller connecting with Bluetooth
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth
                    {
                        foreach (var button in controllerButtonTags)
                        {
                            var temptk2dSprite = button.GetComponent<tk2dSprite>();
                            switch (temptk2dSprite.CurrentSprite.name)
                            {
                                case "Space_keyboard":
                                    temptk2dSprite.SetSprite("buttonX_ps");
                                    break;
                                case "shift_keyboard":
                                    temptk2dSprite.SetSprite("buttonSquare_ps");
                                    break;
                            }
                        }
                    }

                    else
                    {
                        // This fallback repeats the mobile mapping, keyed on the GameObject name,
                        // so it also reaches objects whose sprite still shows a keyboard prompt.
                        foreach (var button in controllerButtonTags)
                        {
                            var temptk2dSprite = button.GetComponent<tk2dSprite>();
                            switch (button.name)
                            {
                                case "Button1":
                                    temptk2dSprite.SetSprite("singleTouch");
                                    break;

                                case "Button1_H":
                                    temptk2dSprite.SetSprite("holdTouch");
                                    break;

                                case "Button2":
                                case "Button2_R":
                                case "Touch":
                                    temptk2dSprite.SetSprite("slideTouch");
                                    break;
                            }
                        }
                    }
                }
                break;

            // Wii U swaps the same two keyboard prompts to "wii_B_btn" and "wii_Y_btn" without a
            // joystick check. Platforms with no case, Linux for example, fall out of the switch
            // with every sprite unchanged.
            case RuntimePlatform.WiiU:
                foreach (var button in controllerButtonTags)
                {
                    var temptk2dSprite = button.GetComponent<tk2dSprite>();
                    switch (temptk2dSprite.CurrentSprite.name)
                    {
                        case "Space_keyboard":
                            temptk2dSprite.SetSprite("wii_B_btn");
                            break;

                        case "shift_keyboard":
                            temptk2dSprite.SetSprite("wii_Y_btn");
                            break;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// The GetAxisRaw
    /// </summary>
    /// <param name="button">The button<see cref="string"/></param>
    /// <returns>The <see cref="float"/></returns>
    public static float GetAxisRaw(string button)
    {
        // Returns the first non-zero raw reading among the axes tried for the platform. It returns
        // 0 when all of them read 0, when the name is neither "Horizontal" nor "Vertical", or on a
        // platform with no case. Every axis name reached, such as "Horizontal Xbox", must be
        // defined in Unity's Input Manager, because Input.GetAxisRaw throws for an unknown axis.
        // Raw readings are unsmoothed, so a keyboard axis gives -1, 0 or 1, while a stick can give
        // values in between.
        switch (Application.platform)
        {
            // Windows tries the default axis and then the Xbox axis without calling isConnected,
            // so both axes are read even when no joystick is listed.
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                switch (button)
                {
                    // Each axis is read twice, once for the test and once for the return. Unity
                    // updates input once per frame, so both reads give the same value.
                    case "Horizontal":
                        if (Input.GetAxisRaw("Horizontal") != 0)
                        {
                            return Input.GetAxisRaw("Horizontal");
                        }
                        break;

                    case "Vertical":
                        if (Input.GetAxisRaw("Vertical") != 0)
                        {
                            return Input.GetAxisRaw("Vertical");
                        }
                        break;
                }
                // Reached only when the default axis reads 0. Example: with the keyboard idle and
                // the stick pushed fully left, "Horizontal" gives 0 and "Horizontal Xbox" gives
                // -1, so -1 is returned. If a key and the stick are both active, the keyboard
                // value wins because it is checked first.
                switch (button)
                {
                    case "Horizontal":
                        if (Input.GetAxisRaw("Horizontal Xbox") != 0)
                        {
                            return Input.GetAxisRaw("Horizontal Xbox");
                        }
                        break;
                    case "Vertical":
                        if (Input.GetAxisRaw("Vertical Xbox") != 0)
                        {
                            return Input.GetAxisRaw("Vertical Xbox");
                        }
                        break;
                }
                break;

            // macOS and tvOS share this branch. The default axis wins when it is non-zero;
            // otherwise the controller axis set is picked from the name that isConnected
            // refreshes.
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.tvOS:
                switch (button)
                {
                    case "Horizontal":
                        if (Input.GetAxisRaw("Horizontal") != 0)
                        {
                            return Input.GetAxisRaw("Horizontal");
                        }
                        break;
                    case "Vertical":
                        if (Input.GetAxisRaw("Vertical") != 0)
                        {
                            return Input.GetAxisRaw("Vertical");
                        }
                        break;
                }

                // The Xbox test runs before the PlayStation tests, so a name holding "MICROSOFT",
                // "XBOX" or "360" uses the "Xbox OSX" axes even if it also contains a PlayStation
                // substring. A connected name matching none of the groups reaches the final return
                // 0.
                if (GameControl.isConnected())
                {
                    // If it is XDOX USB controller
                    if (joystick.Contains("MICROSOFT")
                        || joystick.Contains("XBOX")
                        || joystick.Contains("360"))
                    {
                        switch (button)
                        {
                            case "Horizontal":
                                if (Input.GetAxisRaw("Horizontal Xbox OSX") != 0)
                                {
                                    return Input.GetAxisRaw("Horizontal Xbox OSX");
                                }
                                break;
                            case "Vertical":
                                if (Input.GetAxisRaw("Vertical Xbox OSX") != 0)
                                {
                                    return Input.GetAxisRaw("Vertical Xbox OSX");
                                }
                                break;
                        }
                    }

                    // If it is PS3 CONTROLLER ##########################################################
                    else if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth
                    {
                        // The USB MotionJoy name and the PS3 Bluetooth name share the "PS" axes.
                        // The PS4 Bluetooth name, tested next, has its own "PS4" axes.
                        switch (button)
                        {
                            case "Horizontal":
                                if (Input.GetAxisRaw("Horizontal PS") != 0)
                                {
                                    return Input.GetAxisRaw("Horizontal PS");
                                }
                                break;
                            case "Vertical":
                                if (Input.GetAxisRaw("Vertical PS") != 0)
                                {
                                    return Input.GetAxisRaw("Vertical PS");
                                }
                                break;
                        }
                    }
                    // If it is PS4 controller connected by BT
                    else if (joystick.Contains("WIRELESS CONTROLLER"))
                    {
                        switch (button)
                        {
                            case "Horizontal":
                                if (Input.GetAxisRaw("Horizontal PS4") != 0)
                                {
                                    return Input.GetAxisRaw("Horizontal PS4");
                                }
                                break;
                            case "Vertical":
                                if (Input.GetAxisRaw("Vertical PS4") != 0)
                                {
                                    return Input.GetAxisRaw("Vertical PS4");
                                }
                                break;
                        }
                    }
                }// #################################################################################################
                break;

            // The Xbox 360 reads only the default axes, with no joystick detection.
            case RuntimePlatform.XBOX360:
                switch (button)
                {
                    case "Horizontal":
                        if (Input.GetAxisRaw("Horizontal") != 0)
                        {
                            return Input.GetAxisRaw("Horizontal");
                        }
                        break;
                    case "Vertical":
                        if (Input.GetAxisRaw("Vertical") != 0)
                        {
                            return Input.GetAxisRaw("Vertical");
                        }
                        break;
                }
                break;

            // This case breaks at once, so every GetAxisRaw query returns 0 on Xbox One.
            case RuntimePlatform.XboxOne:
                break;

            // The PlayStation platforms read only the default axes, with no joystick detection.
            case RuntimePlatform.PS3:
            case RuntimePlatform.PSP2:
            case RuntimePlatform.PS4:
                switch (button)
                {
                    case "Horizontal":
                        if (Input.GetAxisRaw("Horizontal") != 0)
                        {
                            return Input.GetAxisRaw("Horizontal");
                        }
                        break;
                    case "Vertical":
                        if (Input.GetAxisRaw("Vertical") != 0)
                        {
                            return Input.GetAxisRaw("Vertical");
                        }
                        break;
                }
                break;
        }
        // Default result for unhandled names, idle axes, an unmatched controller name and
        // platforms without a case.
        return 0;
    }

    /// <summary>
    /// The isButtonDown
    /// </summary>
    /// <param name="button">The button<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public static bool isButtonDown(string button)
    {
        // Returns true only in the frame a mapped key or joystick button goes down. It handles
        // "Quit", "Submit", "Cancel", "Pause", "Action1" and "Action2"; any other name, or a
        // platform without a case, returns false. KeyCode.JoystickButtonN reads button N on any
        // joystick, not only the one whose name isConnected read, so the name only selects which
        // numbers to test.
        switch (Application.platform)
        {
            // Windows checks the keyboard first. When isConnected finds a named joystick, it then
            // adds joystick buttons using the same numbers as the Xbox console branch, whatever
            // the controller brand.
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                switch (button)
                {
                    case "Quit":
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            return true;
                        }
                        break;

                    // Space counts for "Submit" as well as for "Action1", so a single Space press
                    // makes both queries true in the same frame.
                    case "Submit":
                        if (Input.GetKeyDown(KeyCode.Return)
                            || Input.GetKeyDown(KeyCode.KeypadEnter)
                            || Input.GetKeyDown(KeyCode.Space))
                        {
                            return true;
                        }
                        break;

                    // On the keyboard, "Cancel" and "Pause" share Escape with "Quit", so one
                    // Escape press answers all three. With a joystick they use separate buttons.
                    case "Cancel":
                    case "Pause":
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            return true;
                        }
                        break;

                    case "Action1":
                        if (Input.GetKeyDown(KeyCode.Space)
                            || Input.GetKeyDown(KeyCode.W)
                            || Input.GetKeyDown(KeyCode.UpArrow))
                        {
                            return true;
                        }
                        break;

                    case "Action2":
                        if (Input.GetKeyDown(KeyCode.RightShift)
                            || Input.GetKeyDown(KeyCode.LeftShift)
                            || Input.GetKeyDown(KeyCode.A)
                            || Input.GetKeyDown(KeyCode.S)
                            || Input.GetKeyDown(KeyCode.D)
                            || Input.GetKeyDown(KeyCode.LeftArrow)
                            || Input.GetKeyDown(KeyCode.DownArrow)
                            || Input.GetKeyDown(KeyCode.RightArrow))
                        {
                            return true;
                        }
                        break;
                }
                // "Quit" has no joystick case, so it can only come from Escape. A named joystick
                // of any brand enables the button checks below.
                if (GameControl.isConnected())
                {
                    switch (button)
                    {
                        case "Submit":
                        case "Action1":
                            if (Input.GetKeyDown(KeyCode.JoystickButton0))
                            {
                                return true;
                            }
                            break;

                        case "Cancel":
                            if (Input.GetKeyDown(KeyCode.JoystickButton1))
                            {
                                return true;
                            }
                            break;

                        case "Pause":
                            if (Input.GetKeyDown(KeyCode.JoystickButton7))
                            {
                                return true;
                            }
                            break;

                        // The two separate ifs act as an OR: either button 2 or button 4 reports
                        // "Action2".
                        case "Action2":
                            if (Input.GetKeyDown(KeyCode.JoystickButton2))
                            {
                                return true;
                            }
                            if (Input.GetKeyDown(KeyCode.JoystickButton4))
                            {
                                return true;
                            }
                            break;
                    }
                }
                break;

            // macOS uses the same keyboard keys as Windows but picks joystick button numbers from
            // the name that isConnected refreshes: PS3 names first, then the PS4 Bluetooth name,
            // then everything else.
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                switch (button)
                {
                    case "Quit":
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            return true;
                        }
                        break;

                    case "Submit":
                        if (Input.GetKeyDown(KeyCode.Return)
                            || Input.GetKeyDown(KeyCode.KeypadEnter)
                            || Input.GetKeyDown(KeyCode.Space))
                        {
                            return true;
                        }
                        break;

                    case "Cancel":
                    case "Pause":
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            return true;
                        }
                        break;

                    case "Action1":
                        if (Input.GetKeyDown(KeyCode.Space)
                            || Input.GetKeyDown(KeyCode.W)
                            || Input.GetKeyDown(KeyCode.UpArrow))
                        {
                            return true;
                        }
                        break;

                    case "Action2":
                        if (Input.GetKeyDown(KeyCode.RightShift)
                            || Input.GetKeyDown(KeyCode.LeftShift)
                            || Input.GetKeyDown(KeyCode.A)
                            || Input.GetKeyDown(KeyCode.S)
                            || Input.GetKeyDown(KeyCode.D)
                            || Input.GetKeyDown(KeyCode.LeftArrow)
                            || Input.GetKeyDown(KeyCode.DownArrow)
                            || Input.GetKeyDown(KeyCode.RightArrow))
                        {
                            return true;
                        }
                        break;
                }
                // Order matters here. "WIRELESS CONTROLLER" is tested only after both PS3
                // substrings fail, and any other connected name, Xbox or unrecognised, takes the
                // final else with buttons 16, 17, 9, and 18 or 13.
                if (GameControl.isConnected())
                {
                    // If it is PS3 CONTROLLER ##########################################################
                    if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth
                    {
                        switch (button)
                        {
                            case "Submit":
                            case "Action1":
                                if (Input.GetKeyDown(KeyCode.JoystickButton14))
                                {
                                    return true;
                                }
                                break;

                            case "Cancel":
                                if (Input.GetKeyDown(KeyCode.JoystickButton13))
                                {
                                    return true;
                                }
                                break;

                            case "Pause":
                                if (Input.GetKeyDown(KeyCode.JoystickButton3))
                                {
                                    return true;
                                }
                                break;

                            case "Action2":
                                if (Input.GetKeyDown(KeyCode.JoystickButton15))
                                {
                                    return true;
                                }
                                if (Input.GetKeyDown(KeyCode.JoystickButton10))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    // If it is PS4 controller connected by BT
                    else if (joystick.Contains("WIRELESS CONTROLLER"))
                    {
                        // For the PS4 Bluetooth name, "Action1" is button 1 and "Action2" is
                        // button 0 or 4. These differ from the PS3 numbers, so the same logical
                        // action reads different buttons depending on the detected name.
                        switch (button)
                        {
                            case "Submit":
                            case "Action1":
                                if (Input.GetKeyDown(KeyCode.JoystickButton1))
                                {
                                    return true;
                                }
                                break;

                            case "Cancel":
                                if (Input.GetKeyDown(KeyCode.JoystickButton2))
                                {
                                    return true;
                                }
                                break;

                            case "Pause":
                                if (Input.GetKeyDown(KeyCode.JoystickButton9))
                                {
                                    return true;
                                }
                                break;

                            case "Action2":
                                if (Input.GetKeyDown(KeyCode.JoystickButton0))
                                {
                                    return true;
                                }
                                if (Input.GetKeyDown(KeyCode.JoystickButton4))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    // If it is XDOX USB controller
                    else
                    {
                        // "Action1" here uses button 16, the same button isButtonUp and isButton
                        // read for this case. Press, hold and release reports for a connected
                        // non-PlayStation controller therefore stay on one button.
                        switch (button)
                        {
                            case "Submit":
                            case "Action1":
                                if (Input.GetKeyDown(KeyCode.JoystickButton16))
                                {
                                    return true;
                                }
                                break;

                            case "Cancel":
                                if (Input.GetKeyDown(KeyCode.JoystickButton17))
                                {
                                    return true;
                                }
                                break;

                            case "Pause":
                                if (Input.GetKeyDown(KeyCode.JoystickButton9))
                                {
                                    return true;
                                }
                                break;

                            case "Action2":
                                if (Input.GetKeyDown(KeyCode.JoystickButton18))
                                {
                                    return true;
                                }
                                if (Input.GetKeyDown(KeyCode.JoystickButton13))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                }
                break;

            // The Xbox consoles need no detection and have no keyboard or "Quit" mapping. They use
            // the Windows joystick numbers: 0 for Submit and Action1, 1 for Cancel, 7 for Pause,
            // and 2 or 4 for Action2.
            case RuntimePlatform.XBOX360:
            case RuntimePlatform.XboxOne:
                switch (button)
                {
                    case "Submit":
                    case "Action1":
                        if (Input.GetKeyDown(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;

                    case "Cancel":
                        if (Input.GetKeyDown(KeyCode.JoystickButton1))
                        {
                            return true;
                        }
                        break;

                    case "Pause":
                        if (Input.GetKeyDown(KeyCode.JoystickButton7))
                        {
                            return true;
                        }
                        break;

                    case "Action2":
                        if (Input.GetKeyDown(KeyCode.JoystickButton2))
                        {
                            return true;
                        }
                        if (Input.GetKeyDown(KeyCode.JoystickButton4))
                        {
                            return true;
                        }
                        break;
                }
                break;

            // The PlayStation platforms use exactly the same button numbers as the Xbox consoles,
            // so the two cases give identical results for each name.
            case RuntimePlatform.PS3:
            case RuntimePlatform.PSP2:
            case RuntimePlatform.PS4:
                switch (button)
                {
                    case "Submit":
                    case "Action1":
                        if (Input.GetKeyDown(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;

                    case "Cancel":
                        if (Input.GetKeyDown(KeyCode.JoystickButton1))
                        {
                            return true;
                        }
                        break;

                    case "Pause":
                        if (Input.GetKeyDown(KeyCode.JoystickButton7))
                        {
                            return true;
                        }
                        break;

                    case "Action2":
                        if (Input.GetKeyDown(KeyCode.JoystickButton2))
                        {
                            return true;
                        }
                        if (Input.GetKeyDown(KeyCode.JoystickButton4))
                        {
                            return true;
                        }
                        break;
                }
                break;

            // Android handles only Escape, which Unity also raises for the device back button, so
            // "Quit", "Pause" and "Cancel" all fire together. "Submit" and both actions always
            // return false here.
            case RuntimePlatform.Android:
                switch (button)
                {
                    case "Quit":
                    case "Pause":
                    case "Cancel":
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            return true;
                        }
                        break;
                }
                break;

            // tvOS reads joystick buttons directly with no isConnected call. Button 0 serves both
            // "Cancel" and "Pause", so one press makes both queries true in that frame.
            case RuntimePlatform.tvOS:
                switch (button)
                {
                    case "Submit":
                    case "Action1":
                        if (Input.GetKeyDown(KeyCode.JoystickButton14))
                        {
                            return true;
                        }
                        break;

                    case "Cancel":
                        if (Input.GetKeyDown(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;

                    case "Pause":
                        if (Input.GetKeyDown(KeyCode.JoystickButton0)
                            || Input.GetKeyDown(KeyCode.JoystickButton15))
                        {
                            return true;
                        }
                        break;

                    case "Action2":
                        if (Input.GetKeyDown(KeyCode.JoystickButton2))
                        {
                            return true;
                        }
                        if (Input.GetKeyDown(KeyCode.JoystickButton4))
                        {
                            return true;
                        }
                        break;
                }
                break;
        }
        // Reached for unhandled names, inputs not pressed this frame and platforms without a case.
        return false;
    }

    /// <summary>
    /// The isButtonUp
    /// </summary>
    /// <param name="button">The button<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public static bool isButtonUp(string button)
    {
        // Release counterpart of isButtonDown: only "Action1" is handled, so every other name
        // returns false on every platform, as do Android, tvOS and any platform without a case. It
        // is true only in the frame the key or button is released, and on each platform it covers
        // it uses the same keys and button numbers that isButtonDown uses for "Action1".
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKeyUp(KeyCode.Space)
                            || Input.GetKeyUp(KeyCode.W)
                            || Input.GetKeyUp(KeyCode.UpArrow))
                        {
                            return true;
                        }
                        break;
                }
                // This second isConnected call refreshes the shared field. On Windows the brand is
                // ignored and button 0 is read for any named joystick.
                if (GameControl.isConnected())
                {
                    switch (button)
                    {
                        case "Action1":
                            if (Input.GetKeyUp(KeyCode.JoystickButton0))
                            {
                                return true;
                            }
                            break;
                    }
                }
                break;

            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKeyUp(KeyCode.Space)
                            || Input.GetKeyUp(KeyCode.W)
                            || Input.GetKeyUp(KeyCode.UpArrow))
                        {
                            return true;
                        }
                        break;
                }
                // The brand order matches isButtonDown: PS3 names first, then the PS4 Bluetooth
                // name, then the catch-all branch. Buttons 14, 1 and 16 line up with the press
                // checks.
                if (GameControl.isConnected())
                {
                    // If it is PS3 CONTROLLER ##########################################################
                    if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth
                    {
                        switch (button)
                        {
                            case "Action1":
                                if (Input.GetKeyUp(KeyCode.JoystickButton14))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    // If it is PS4 controller connected by BT
                    else if (joystick.Contains("WIRELESS CONTROLLER"))
                    {
                        switch (button)
                        {
                            case "Action1":
                                if (Input.GetKeyUp(KeyCode.JoystickButton1))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    // If it is XDOX USB controller
                    else
                    {
                        switch (button)
                        {
                            case "Action1":
                                if (Input.GetKeyUp(KeyCode.JoystickButton16))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                }
                break;

            // The consoles skip detection, and the Xbox and PlayStation platforms both release
            // "Action1" on button 0.
            case RuntimePlatform.XBOX360:
            case RuntimePlatform.XboxOne:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKeyUp(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;
                }
                break;

            case RuntimePlatform.PS3:
            case RuntimePlatform.PSP2:
            case RuntimePlatform.PS4:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKeyUp(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;
                }
                break;
        }
        // False for every name but "Action1", for inputs not released this frame and for platforms
        // without a case.
        return false;
    }

    /// <summary>
    /// The isButton
    /// </summary>
    /// <param name="button">The button<see cref="string"/></param>
    /// <returns>The <see cref="bool"/></returns>
    public static bool isButton(string button)
    {
        // Reports whether "Action1" is held. It is true in each frame from the press until the
        // release, while isButtonDown and isButtonUp fire once each. It uses the same keys and
        // button numbers as isButtonUp. Every other name returns false, and tvOS and Android have
        // no case here, so on those platforms a hold is never reported even though tvOS reports
        // the press.
        switch (Application.platform)
        {
            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKey(KeyCode.Space)
                            || Input.GetKey(KeyCode.W)
                            || Input.GetKey(KeyCode.UpArrow))
                        {
                            return true;
                        }
                        break;
                }
                // As in isButtonUp, any named joystick counts, and button 0 is read regardless of
                // brand.
                if (GameControl.isConnected())
                {
                    switch (button)
                    {
                        case "Action1":
                            if (Input.GetKey(KeyCode.JoystickButton0))
                            {
                                return true;
                            }
                            break;
                    }
                }
                break;

            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.OSXPlayer:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKey(KeyCode.Space)
                            || Input.GetKey(KeyCode.W)
                            || Input.GetKey(KeyCode.UpArrow))
                        {
                            return true;
                        }
                        break;
                }
                // Each brand branch reads the same button for "Action1" as isButtonDown and
                // isButtonUp (14, 1 or 16), so a hold starts and ends on the same button as the
                // press and release reports.
                if (GameControl.isConnected())
                {
                    // If it is PS3 CONTROLLER ##########################################################
                    if (joystick.Contains("MOTIONJOY")          // controller drived with PS3 over USB
                        || joystick.Contains("PLAYSTATION(R)3"))    // PS3 controller connecting with Bluetooth
                    {
                        switch (button)
                        {
                            case "Action1":
                                if (Input.GetKey(KeyCode.JoystickButton14))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    // If it is PS4 controller connected by BT
                    else if (joystick.Contains("WIRELESS CONTROLLER"))
                    {
                        switch (button)
                        {
                            case "Action1":
                                if (Input.GetKey(KeyCode.JoystickButton1))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    // If it is XDOX USB controller
                    else
                    {
                        switch (button)
                        {
                            case "Action1":
                                if (Input.GetKey(KeyCode.JoystickButton16))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                }
                break;

            // The consoles read button 0 without detection, matching their press and release
            // checks.
            case RuntimePlatform.XBOX360:
            case RuntimePlatform.XboxOne:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKey(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;
                }
                break;

            case RuntimePlatform.PS3:
            case RuntimePlatform.PSP2:
            case RuntimePlatform.PS4:
                switch (button)
                {
                    case "Action1":
                        if (Input.GetKey(KeyCode.JoystickButton0))
                        {
                            return true;
                        }
                        break;
                }
                break;
        }
        // False when "Action1" is not held, for any other name and on platforms without a case.
        return false;
    }
    #endregion Methods
}

/*
 * Settings screen whose slide switches write straight to _GameLogic._Player fields for music,
 * notifications and Facebook. Its other buttons open mail, links, a reset dialog and e-mail
 * storage. Results that arrive later come back through events or callbacks. The Facebook-login and
 * reset-alert handlers subscribe before the request and unsubscribe on their first result, and
 * StoreEmail reports a numeric status. OnLikeUs tries the native Facebook page first and uses
 * OnApplicationPause to tell whether the app was left. If it was not left within one second, it
 * opens the web page instead.
 */
using UnityEngine;
using System.Collections;

public class CSettingsScreen : CBaseScreen 
{
    public FUIButton _BackButton;
    public GameObject _Info;
    public FUIButton[] SettingsButtons;
    public FUISlicedSprite[] SlideSprites;
    public CSlideButton _SoundsSlide;
    public CSlideButton _HintNotificationsSlide;
    public CSlideButton _FacebookSlide;
    public FUIButton _LinkButton;
    public FUIButton _MenuLargeCollider;
    public FUITextbox _EmailBox;
    public CBackendHelper _BackendHelper;
    
    private bool openingFB = false;
    private bool leftApp = false;

    void Start()
    {
        // Start sets these two switches once. The Facebook switch is set in OnEnable each time the
        // screen is enabled, and there it is only ever turned on.
        _SoundsSlide.Set(_GameLogic._Player._MusicEnabled);
        // The switch shows notifications as enabled, so the stored flag is inverted.
        _HintNotificationsSlide.Set(!_GameLogic._Player._NotificationsDisabled);
    }
    
    void OnEnable()
    {
        if (_GameLogic._Player._FacebookActive)
        {
            _FacebookSlide.Set(true);
        }
    }
    
    public override void OnResize()
    {
        _Info.transform.localPosition = _Info.transform.localPosition.WithY(-_GameLogic._GameScreenTransition);
        _MenuLargeCollider.transform.localPosition = _MenuLargeCollider.transform.localPosition.WithY(-_GameLogic._GameScreenTransition);
    }
    
    public override void OnBack()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldOutHorizontal(_GameLogic._MenuScreen);
    }

    public void OnPrivacy()
    {
        Application.OpenURL("http://studio.example/privacypolicy/");
    }

    public override void SetColorScheme(CColorScheme scheme)
    {
        base.SetColorScheme(scheme);
        _BackButton._NormalColor = scheme._Primary;
        _BackButton.UpdateState();
        
        foreach (FUIButton button in SettingsButtons)
        {
            button._PressColor = scheme._Primary;
            button.UpdateState();
        }
        
        foreach (FUISlicedSprite slice in SlideSprites)
        {
            slice.ChangeColor(scheme._Primary);
        }
        
        _LinkButton._NormalColor = scheme._Primary;
        _LinkButton.UpdateState();
    }

    public void OnSoundsSwitch(bool isChecked)
    {
        if (isChecked)
        {
            // Sound is enabled before the click plays. Switching off mutes both music and sounds
            // and plays no click.
            _GameLogic._Player._MusicEnabled = true;
            CAudioManager.EnableSound();
            CAudioManager.PlayMenuClick();
            CAudioManager.EnableMusic();
            CAudioManager.PlayMenuTrack();
        }
        else
        {
            _GameLogic._Player._MusicEnabled = false;
            CAudioManager.MuteMusic();
            CAudioManager.MuteSound();
        }
    }

    public void OnNotificationsSwitch(bool isChecked)
    {
        CAudioManager.PlayMenuClick();
        if (isChecked)
        {
            _GameLogic._Player._NotificationsDisabled = false;
        }
        else
        {
            _GameLogic._Player._NotificationsDisabled = true;
        }
    }
    
    public void OnFacebookSwitch(bool isChecked)
    {
        CAudioManager.PlayMenuClick();
        if (isChecked)
        {
            // When already logged in, the player is only marked active. Otherwise
            // OnSettingsFBLogin handles the login result.
            if (_GameLogic._Facebook.IsLoggedIn)
            {
                _GameLogic._Player._FacebookActive = true;
            }
            else
            {
                _GameLogic._Facebook.LoginEvent += OnSettingsFBLogin;
                _GameLogic._Facebook.Login();
            }
        }
        else
        {
            _GameLogic._Player._FacebookActive = false;
        }
    }

    public void OnResetProgress()
    {
        _GameLogic._Etcetera.AlertButtonClickedEvent += onResetResult;
        _GameLogic._Etcetera.AskForProgressReset();
    }
    
    private void onResetResult(string result)
    {
        // Unsubscribes first, so this handler runs once per AskForProgressReset, whatever button
        // was pressed.
        _GameLogic._Etcetera.AlertButtonClickedEvent -= onResetResult;
        // Only the button text "Reset now!" resets. Any other answer leaves progress as it is.
        if (result.Equals("Reset now!"))
        {
            // Progress returns to level 1 and the saved hint and keyboard state is cleared. Level
            // 1 is then loaded and the thumbnail grid refilled. Coins are not touched.
            _GameLogic._Player._Progress = 1;
            _GameLogic._Player._LettersExposed = false;
            _GameLogic._Player._KeyboardLabels = null;
            _GameLogic._Player._RemovedKeyIndices = null;
            _GameLogic._Player._FinishedLastLevel = false;
            _GameLogic._GameScreen.LoadLevel(_GameLogic._Player._Progress, false);
            _GameLogic._ThumbsScreen.FillGrid(_GameLogic._GameScreen._LevelData);
            _GameLogic._Etcetera.ShowPopUp("Reset Progress", "Game progress has been reset.", "Ok", false);
        }
    }
    
    private void OnSettingsFBLogin(bool loggedIn)
    {
        if (loggedIn)
        {
            _GameLogic._Player._FacebookActive = true;
        }
        else
        {
            // A failed login animates the switch back to off and leaves _FacebookActive unchanged.
            _FacebookSlide.ChangeState(CSlideButton.EState.ANIMATION_OFF);
        }

        _GameLogic._Facebook.LoginEvent -= OnSettingsFBLogin;
    }
    
    public void OnEmailSupport()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic._Etcetera.OpenEmailComposer(CEtcetera.EmailType.Support);
    }
    
    public void OnEmailSuggest()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic._Etcetera.OpenEmailComposer(CEtcetera.EmailType.Suggest);
    }
    
    /// <summary>
    /// The e-mail box's focus handler: when the box lets go of focus, its address is stored.
    /// </summary>
    public void OnEmailFocus(bool focused)
    {
        if (!focused)
        {
            // The box's current text is sent on every loss of focus, even when it has not changed.
            _BackendHelper.StoreEmail(_EmailBox.GetText(), OnEmailStored);
        }
    }
    
    private void OnEmailStored(int status)
    {
        // Only status 200 counts as stored, and any other value shows the failure popup.
        if (status == 200)
        {
            _GameLogic._Etcetera.ShowPopUp("E-mail", "Your e-mail has been stored.", "Ok", false);
        }
        else
        {
            _GameLogic._Etcetera.ShowPopUp("E-mail", "Your e-mail could not be stored.", "Ok", false);
        }
    }
    
    public void OnIconicLink()
    {
        CAudioManager.PlayMenuClick();
        Application.OpenURL(@"http://www.quizgame.example");
    }
    
    public void OnLikeUs()
    {
        CAudioManager.PlayMenuClick();
        // openingFB blocks a second coroutine until the first one finishes, so repeated taps
        // inside the one-second wait are ignored.
        if (!openingFB)
        {
            openingFB = true;
            StartCoroutine(OpenFacebookPage());
        }
    }
    
    private IEnumerator OpenFacebookPage()
    {
        // Cleared before the native page is opened. If the app is left and OnApplicationPause runs
        // during the one-second wait, the web fallback is skipped.
        leftApp = false;
        Application.OpenURL("fb://page/000000000000000"); // Native Facebook Permalink
        
        yield return new WaitForSeconds(1.0f);
        
        if (!leftApp)
        {
            Application.OpenURL("https://www.facebook.com/ExampleStudioPage");
        }
        
        // Released only after the wait, whichever branch was taken.
        openingFB = false;
    }
    
    void OnApplicationPause()
    {
        // Any pause sets the flag, and only OpenFacebookPage reads it.
        leftApp = true;
    }
}

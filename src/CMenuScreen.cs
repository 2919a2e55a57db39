/*
 * Main menu that sends taps to the shop, friends, settings, achievements, share and exit screens
 * through _GameLogic's fold transitions. Activate resets the position, starts the menu track when
 * music is enabled, and shows the new-puzzles button only when the level data lists more update
 * packs than the player has unlocked. The friends entry opens its screen directly when the player
 * has Facebook active and is logged in. Otherwise it starts a login and waits for OnMenuFBLogin,
 * which removes itself after one result.
 */
using UnityEngine;
using System.Collections;

public class CMenuScreen : CBaseScreen
{
    public FUIButton[] menuItems;
    public GameObject _MoreAppsItem;
    public GameObject _AchievementsItem;
    public FUIEditorGrid _MenuGrid;
    public FUIButton _MenuLargeCollider;
    public FUIButton _NewPuzzles;
    
    public override void Activate()
    {
        // The screen goes back to the origin before the base activation runs.
        transform.localPosition = Vector2.zero;

        base.Activate();
        
        if (_GameLogic._Player._MusicEnabled)
        {
            CAudioManager.EnableMusic();
            CAudioManager.PlayMenuTrack();
        }
        
        // For example, 5 packs with 3 unlocked shows the button, while 5 packs with 5 unlocked
        // hides it.
        if (_GameLogic._GameScreen._LevelData._UpdatePacks.Length > _GameLogic._Player._UpdatePacksUnlocked)
        {
            _NewPuzzles.gameObject.SetActive(true);
        }
        else
        {
            _NewPuzzles.gameObject.SetActive(false);
        }
    }
    
    public override void OnResize()
    {
        _MenuLargeCollider.transform.localPosition = _MenuLargeCollider.transform.localPosition.WithY(-_GameLogic._GameScreenTransition);
    }

    public override void OnBack()
    {
        _GameLogic._GameScreen.OnMenu();
    }

    public void OnShop()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldInHorizontal(_GameLogic._ShopScreen, false);
    }

    public void OnFriends()
    {
        CAudioManager.PlayMenuClick();
        
        if (_GameLogic._Player._FacebookActive && _GameLogic._Facebook.IsLoggedIn)
        {
            _GameLogic.FoldInHorizontal(_GameLogic._FriendsScreen, false);
        }
        else
        {
            // Removed first, so two taps before a login result register the handler once.
            _GameLogic._Facebook.LoginEvent -= OnMenuFBLogin;
            _GameLogic._Facebook.LoginEvent += OnMenuFBLogin;
            _GameLogic._Facebook.Login();
        }
    }
    
    private void OnMenuFBLogin(bool loggedIn)
    {
        // A successful login also sets _FacebookActive, so a later tap takes the direct path.
        if (loggedIn)
        {
            _GameLogic._Player._FacebookActive = true;
            _GameLogic.FoldInHorizontal(_GameLogic._FriendsScreen, false);
        }

        // Unsubscribes on either result, so a later login made elsewhere does not reopen the
        // friends screen.
        _GameLogic._Facebook.LoginEvent -= OnMenuFBLogin;
    }
    
    public void OnAchievements()
    {
        _GameLogic._PlayGameService.ShowAchievements();
    }

    public void OnMoreApps()
    {
        CAudioManager.PlayMenuClick();
	}

	public void OnShareApp()
	{
	    CAudioManager.PlayMenuClick();
	    _GameLogic._Etcetera.OpenEmailComposer(CEtcetera.EmailType.Share);
        // The achievement is requested right after the composer is opened, with no result from the
        // composer checked.
        _GameLogic._PlayGameService.UnlockAchievement(CPlayGameService.Achievements.IconicMissionary);
	}

    public void OnSettings()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldInHorizontal(_GameLogic._SettingsScreen, false);
    }
    
    public void OnNewPuzzles()
    {
        // The unlock form is requested before OnMenu leaves the menu.
        _GameLogic._GameScreen.ShowUnlockForm();
        _GameLogic._GameScreen.OnMenu();
    }
    
    public override void SetColorScheme(CColorScheme scheme)
    {
        base.SetColorScheme(scheme);
        foreach (FUIButton button in menuItems)
        {
            button._NormalColor = scheme._Primary;
            button.UpdateState();
        }
        _NewPuzzles._NormalColor = scheme._Primary;
        _NewPuzzles.UpdateState();
	}

    public void OnExit()
    {
        _GameLogic.FoldOutHorizontal(_GameLogic._ExitScreen);
    }

    private IEnumerator Wait()
    {
        print("Prophet");
        yield return new WaitForSeconds(2);
        Application.Quit();
    }
}

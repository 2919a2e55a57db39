/*
 * Shows three paid hints and enables each hint button only when the player can afford it and, for
 * the first two, has not used it yet. Each On handler checks the price again, plays a sound, asks
 * _GameScreen to apply the hint, takes coins through DecrementCoins and returns to the game with
 * OnMenu. The first two hints also put their button into usedHints, so UpdateHints keeps it
 * disabled until ResetHints empties the list. UnlockHintAchievement requests a one-time
 * achievement, guarded by a PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CHintsScreen : CBaseScreen
{
    public List<FUIButton> _UseButtons;
    /// <summary>
    /// Buttons of hints already spent. Only indices 0 and 1 are ever added, so the solve hint is
    /// never locked this way.
    /// </summary>
    private List<FUIButton> usedHints = new List<FUIButton>();
    public CScreenDrag screenDrag;
    public FUIButton notEnoughCoins;
    public FUIButton _GetCoinsButton;
    public FUIButton _MenuLargeCollider;

    public override void Activate()
    {
        base.Activate();

        UpdateHints();
    }

    public override void OnResize()
    {
        // Moves the collider down by the transition offset, e.g. a transition of 800 puts it at y
        // = -800.
        _MenuLargeCollider.transform.localPosition = _MenuLargeCollider.transform.localPosition.WithY(-_GameLogic._GameScreenTransition);
    }

    public override void OnBack()
    {
        _GameLogic._GameScreen.OnMenu();
    }

    public void OnGetCoins()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldInHorizontal(_GameLogic._ShopScreen, false);
    }

    public override void SetColorScheme(CColorScheme scheme)
    {
        base.SetColorScheme(scheme);
        foreach (FUIButton button in _UseButtons)
        {
            button._NormalColor = scheme._Primary;
            button.UpdateState();
        }
        
        _GetCoinsButton._NormalColor = scheme._Primary;
        _GetCoinsButton._PressColor = scheme._PressDown;
        _GetCoinsButton.UpdateState();
	}
    
    public void ResetHints()
    {
        // Starts a fresh list, and UpdateHints then re-enables any hint the coins cover.
        usedHints = new List<FUIButton>();
        UpdateHints();
    }
    
    public void UpdateHints()
    {
        // Indices 0 and 1 cost 15 coins and index 2 costs 30. With 20 coins the first two are
        // enabled and the third is disabled. The list needs at least three entries.
        if (_GameLogic._Player._Coins >= 15)
        {
            _UseButtons[0].SetEnabled(true);
            _UseButtons[1].SetEnabled(true);
        }
        else
        {
            _UseButtons[0].SetEnabled(false);
            _UseButtons[1].SetEnabled(false);
        }
        
        if (_GameLogic._Player._Coins >= 30)
        {
            _UseButtons[2].SetEnabled(true);
        }
        else
        {
            _UseButtons[2].SetEnabled(false);
        }
        
        // Runs after the price checks, so a used hint stays disabled even when it is affordable.
        foreach (FUIButton button in usedHints)
        {
            button.SetEnabled(false);
        }
    }

    public void OnExpose()
    {
        // With fewer than 15 coins nothing happens, which keeps this handler in line with the
        // UpdateHints rule.
        if (_GameLogic._Player._Coins >= 15)
        {
            CAudioManager.PlayCheat();
            _GameLogic._GameScreen.HintExpose();
            // DecrementCoins saves and refreshes the coin display before SetUsedExpose runs
            // UpdateHints, so the new balance is what gets checked.
            DecrementCoins(15);
            SetUsedExpose();
            _GameLogic._GameScreen.OnMenu();
            UnlockHintAchievement();
        }
    }

    public void OnRemoveLetters()
    {
        if (_GameLogic._Player._Coins >= 15)
        {
            CAudioManager.PlayCheat();
            _GameLogic._GameScreen.HintRemoveLetters();
            DecrementCoins(15);
            SetUsedRemoveLetters();
            _GameLogic._GameScreen.UpdateCoins();
            _GameLogic._GameScreen.OnMenu();
            UnlockHintAchievement();
        }
    }
    
    public void OnSolve()
    {
        if (_GameLogic._Player._Coins >= 30)
        {
            CAudioManager.PlayCheat();
            // Passing false skips SavePlayer for this deduction, and the balance is lowered before
            // HintSolve runs.
            DecrementCoins(30, false);
            _GameLogic._GameScreen.HintSolve();
            _GameLogic._GameScreen.OnMenu();
            UnlockHintAchievement();
        }
    }

    public void SetUsedExpose()
    {
        usedHints.Add(_UseButtons[0]);
        UpdateHints();
    }
    
    public void SetUsedRemoveLetters()
    {
        usedHints.Add(_UseButtons[1]);
        UpdateHints();
    }
    
    public void DecrementCoins(int amount, bool savePlayer = true)
    {
        // No lower bound is applied here, so callers check the balance first.
        _GameLogic._Player._Coins -= amount;
        if (savePlayer)
        {
            _GameLogic.SavePlayer();
        }
        _GameLogic._GameScreen.UpdateCoins();
    }

    private void UnlockHintAchievement()
    {
        // Once the stored string is "true", later hints skip the unlock request.
        if (PlayerPrefs.HasKey("usedHint") && PlayerPrefs.GetString("usedHint").Equals("true"))
        {
            return;
        }
        
        _GameLogic._PlayGameService.UnlockAchievement(CPlayGameService.Achievements.HintHelps);
        
        PlayerPrefs.SetString("usedHint", "true");
    }

    private void EnableShop()
    {
        // Turns off dragging and shows the notice. Invoke then calls ShowShop by name 1.5 seconds
        // later, which opens the shop and hides the notice again.
        screenDrag.enabled = false;
        notEnoughCoins.gameObject.SetActive(true);
        Invoke("ShowShop", 1.5f);
    }
    
    private void ShowShop()
    {
        _GameLogic.FoldInHorizontal(_GameLogic._ShopScreen, false);
        notEnoughCoins.gameObject.SetActive(false);
    }
}

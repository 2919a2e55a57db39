using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The level being played: the picture's answer slots and the keyboard of letter keys.
/// </summary>
public class CGameScreen : CBaseScreen
{
    public List<CGuessLetterGUI> _GuessLetters;
    public List<CKeyboardLetterGUI> _Keys;
    public TextMesh _Coins;
    public GameObject _UnlockForm;
    public FUIButton _HintsButton;
    public FUIButton _InfoButton;
    public FUIButton _NextButton;
    public CLevelData _LevelData;

    private int currentLevel;
    private readonly System.Random random = new System.Random();

    void Awake()
    {
        _LevelData = (CLevelData)new XmlSerializer(typeof(CLevelData)).Deserialize(new StringReader(Resources.Load<TextAsset>("Levels").text));
    }

    public override void OnBack()
    {
        OnMenu();
    }

    public override void SetColorScheme(CColorScheme scheme)
    {
        base.SetColorScheme(scheme);
        foreach (FUIButton button in new[] { _HintsButton, _InfoButton, _NextButton })
        {
            button._NormalColor = scheme._Primary;
            button._PressColor = scheme._PressDown;
            button.UpdateState();
        }
    }

    /// <summary>
    /// Shows level number level (1-based); a solved one with its answer filled in and no keyboard.
    /// </summary>
    public void LoadLevel(int level, bool solved)
    {
        currentLevel = level;
        CLevel data = _LevelData._Levels[level - 1];
        string answer = new string(data.Name.ToUpperInvariant().Where(char.IsLetter).ToArray());
        _GameLogic.SetColorScheme((CGameLogic.EColorSchemeType)Enum.Parse(typeof(CGameLogic.EColorSchemeType), data.Type));

        for (int i = 0; i < _GuessLetters.Count; i++)
        {
            CGuessLetterGUI slot = _GuessLetters[i];
            slot._Index = i;
            slot._Key = null;
            slot.isExposed = false;
            slot._CorrectLetter = i < answer.Length ? answer[i].ToString() : string.Empty;
            slot._Letter.text = solved ? slot._CorrectLetter : string.Empty;
            slot._Dot.SetActive(!solved);
            slot.gameObject.SetActive(i < answer.Length);
        }
        _HintsButton.gameObject.SetActive(!solved);
        _InfoButton.gameObject.SetActive(solved);
        _NextButton.gameObject.SetActive(solved);

        if (solved)
        {
            _Keys.ForEach(key => key.gameObject.SetActive(false));
            _GameLogic._InfoScreen.UpdateInfo(data);
            return;
        }

        CPlayer player = _GameLogic._Player;
        // A saved player gives its empty lists back as empty, not null: both mean none.
        if (player._KeyboardLabels == null || player._KeyboardLabels.Count == 0)
        {
            NewKeyboard(answer);
        }
        for (int i = 0; i < _Keys.Count; i++)
        {
            _Keys[i]._Index = i;
            _Keys[i]._Label.text = player._KeyboardLabels[i];
            _Keys[i].gameObject.SetActive(true);
        }
        bool removed = player._RemovedKeyIndices != null && player._RemovedKeyIndices.Count > 0;
        if (removed)
        {
            player._RemovedKeyIndices.ForEach(index => _Keys[index].gameObject.SetActive(false));
            _GameLogic._HintsScreen.SetUsedRemoveLetters();
        }
        if (player._LettersExposed)
        {
            ExposeLetter(_GuessLetters[player._ExposedLetterIndex.Value]);
            _GameLogic._HintsScreen.SetUsedExpose();
        }
        if (!removed && !player._LettersExposed)
        {
            _GameLogic._HintsScreen.ResetHints();
        }
    }

    /// <summary>
    /// The answer's letters and random ones, shuffled over the keys; kept in the player, who is
    /// saved, so a restart shows the same keys.
    /// </summary>
    private void NewKeyboard(string answer)
    {
        List<string> labels = new List<string>();
        for (int i = 0; i < _Keys.Count; i++)
        {
            labels.Add(i < answer.Length ? answer[i].ToString() : ((char)('A' + random.Next(26))).ToString());
        }
        List<int> order = Enumerable.Range(0, _Keys.Count).OrderBy(i => random.Next()).ToList();
        CPlayer player = _GameLogic._Player;
        player._KeyboardLabels = order.Select(i => labels[i]).ToList();
        player._RandomKeys = Enumerable.Range(0, _Keys.Count).Where(key => order[key] >= answer.Length).ToList();
        _GameLogic.SavePlayer();
    }

    public void UpdateCoins()
    {
        _Coins.text = _GameLogic._Player._Coins.ToString();
    }

    /// <summary>
    /// The key's letter goes into the first empty slot; a full answer is then checked.
    /// </summary>
    public void OnKeyboardPress(CKeyboardLetterGUI key)
    {
        CGuessLetterGUI slot = _GuessLetters.Find(s => s.gameObject.activeSelf && s._Key == null);
        if (slot != null)
        {
            PlaceKey(slot, key);
            CheckAnswer();
        }
    }

    /// <summary>
    /// A filled slot that is not exposed gives its letter back to its key.
    /// </summary>
    public void OnLetterPress(CGuessLetterGUI slot)
    {
        if (slot._Key != null && !slot.isExposed)
        {
            slot._Key.gameObject.SetActive(true);
            slot._Key = null;
            slot._Letter.text = string.Empty;
            slot._Dot.SetActive(true);
        }
    }

    /// <summary>
    /// One slot without its right letter gets it for good.
    /// </summary>
    public void HintExpose()
    {
        CGuessLetterGUI slot = _GuessLetters.Find(s => s.gameObject.activeSelf && !IsRight(s));
        if (slot != null)
        {
            ExposeLetter(slot);
            _GameLogic._Player._LettersExposed = true;
            _GameLogic._Player._ExposedLetterIndex = slot._Index;
            CheckAnswer();
        }
    }

    /// <summary>
    /// Hides every key that is not needed for the answer, taking its letter out of a slot first.
    /// </summary>
    public void HintRemoveLetters()
    {
        CPlayer player = _GameLogic._Player;
        foreach (int index in player._RandomKeys)
        {
            CGuessLetterGUI slot = _GuessLetters.Find(s => s._Key == _Keys[index]);
            if (slot != null)
            {
                OnLetterPress(slot);
            }
            _Keys[index].gameObject.SetActive(false);
        }
        player._RemovedKeyIndices = new List<int>(player._RandomKeys);
    }

    /// <summary>
    /// Fills the answer and solves the level.
    /// </summary>
    public void HintSolve()
    {
        SolveLevel();
    }

    public void OnMenu()
    {
        SwitchScreen(_GameLogic._MenuScreen);
    }

    public void OnHints()
    {
        SwitchScreen(_GameLogic._HintsScreen);
    }

    public void OnInfo()
    {
        SwitchScreen(_GameLogic._InfoScreen);
    }

    public void OnNext()
    {
        LoadLevel(_GameLogic._Player._Progress, _GameLogic._Player._FinishedLastLevel);
    }

    public void OnThumbs()
    {
        CAudioManager.PlayMenuClick();
        _GameLogic.FoldInHorizontal(_GameLogic._ThumbsScreen, false);
    }

    public void ShowUnlockForm()
    {
        _UnlockForm.SetActive(true);
    }

    /// <summary>
    /// The unlock form's button: the friends who can unlock the new puzzles. As from the menu, they
    /// need the player's opt-in and a live session; otherwise they open once a login succeeds.
    /// </summary>
    public void OnUnlockFriends()
    {
        _UnlockForm.SetActive(false);
        if (_GameLogic._Player._FacebookActive && _GameLogic._Facebook.IsLoggedIn)
        {
            _GameLogic.FoldInHorizontal(_GameLogic._FriendsUnlockScreen, false);
        }
        else
        {
            _GameLogic._Facebook.LoginEvent -= OnUnlockFBLogin;
            _GameLogic._Facebook.LoginEvent += OnUnlockFBLogin;
            _GameLogic._Facebook.Login();
        }
    }

    private void OnUnlockFBLogin(bool loggedIn)
    {
        if (loggedIn)
        {
            _GameLogic._Player._FacebookActive = true;
            _GameLogic.FoldInHorizontal(_GameLogic._FriendsUnlockScreen, false);
        }
        _GameLogic._Facebook.LoginEvent -= OnUnlockFBLogin;
    }

    /// <summary>
    /// With the game screen current, it moves down to open the screen beneath; else the screens
    /// beneath close and the game screen comes back.
    /// </summary>
    private void SwitchScreen(CBaseScreen screen)
    {
        if (_GameLogic._CurrentScreen == this)
        {
            transform.localPosition = transform.localPosition.WithY(-_GameLogic._GameScreenTransition);
            screen.Activate();
            _GameLogic._CurrentScreen = screen;
        }
        else
        {
            _GameLogic._MenuScreen.gameObject.SetActive(false);
            _GameLogic._HintsScreen.gameObject.SetActive(false);
            _GameLogic._InfoScreen.gameObject.SetActive(false);
            transform.localPosition = transform.localPosition.WithY(0f);
            _GameLogic._CurrentScreen = this;
        }
    }

    private static bool IsRight(CGuessLetterGUI slot)
    {
        return slot._Key != null && slot._Key._Label.text == slot._CorrectLetter;
    }

    private void PlaceKey(CGuessLetterGUI slot, CKeyboardLetterGUI key)
    {
        slot._Key = key;
        slot._Letter.text = key._Label.text;
        slot._Dot.SetActive(false);
        key.gameObject.SetActive(false);
    }

    /// <summary>
    /// Puts the slot's right letter in for good, from a key the answer needs: a free one, or one
    /// standing in a wrong slot.
    /// </summary>
    private void ExposeLetter(CGuessLetterGUI slot)
    {
        OnLetterPress(slot);
        List<int> randomKeys = _GameLogic._Player._RandomKeys;
        CKeyboardLetterGUI key = _Keys.Find(k => k.gameObject.activeSelf && k._Label.text == slot._CorrectLetter && !randomKeys.Contains(k._Index));
        if (key == null)
        {
            CGuessLetterGUI holder = _GuessLetters.Find(s => s._Key != null && !IsRight(s) && s._Key._Label.text == slot._CorrectLetter && !randomKeys.Contains(s._Key._Index));
            key = holder._Key;
            OnLetterPress(holder);
        }
        PlaceKey(slot, key);
        slot.isExposed = true;
    }

    private void CheckAnswer()
    {
        List<CGuessLetterGUI> slots = _GuessLetters.FindAll(s => s.gameObject.activeSelf);
        if (slots.TrueForAll(IsRight))
        {
            SolveLevel();
        }
    }

    /// <summary>
    /// 10 coins, the next level or the end of the playable ones, and the level shown solved.
    /// </summary>
    private void SolveLevel()
    {
        CPlayer player = _GameLogic._Player;
        int level = currentLevel;
        player._Coins += 10;
        if (level < _LevelData.PlayableLevels(player._UpdatePacksUnlocked))
        {
            player._Progress = level + 1;
        }
        else
        {
            player._FinishedLastLevel = true;
        }
        player._KeyboardLabels = null;
        player._RandomKeys = null;
        player._RemovedKeyIndices = null;
        player._LettersExposed = false;
        player._ExposedLetterIndex = null;
        _GameLogic._PlayGameService.UnlockLevelAchievement(level);
        LoadLevel(level, true);
        _GameLogic._ThumbsScreen.FillGrid(_LevelData);
        _GameLogic.SavePlayer();
        UpdateCoins();
    }
}

using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The start of the game: loads the player, lays out the screens and switches between them.
/// </summary>
public class CGameLogic : MonoBehaviour
{
    /// <summary>
    /// One per level category, the same words as CLevel.Type.
    /// </summary>
    public enum EColorSchemeType { Animals, Food, Places, Things }

    #region public variables
    public CGameScreen _GameScreen;
    public CMenuScreen _MenuScreen;
    public CHintsScreen _HintsScreen;
    public CInfoScreen _InfoScreen;
    public CSettingsScreen _SettingsScreen;
    public CShopScreen _ShopScreen;
    public CThumbsScreen _ThumbsScreen;
    public CFriendsScreen _FriendsScreen;
    public CFriendsUnlockScreen _FriendsUnlockScreen;
    public CExitScreen _ExitScreen;
    public CFacebook _Facebook;
    public CPlayGameService _PlayGameService;
    public CEtcetera _Etcetera;
    public CInApps _InApps;
    public List<CColorScheme> _ColorSchemes;

    public CPlayer _Player;
    public CBaseScreen _CurrentScreen;
    public float _GameScreenTransition;			// Screen height in UI units, for a UI 640 wide
    #endregion

    private const string PlayerKey = "player";
    private const float FoldTime = 0.25f;

    private CBaseScreen[] Screens
    {
        get { return new CBaseScreen[] { _GameScreen, _MenuScreen, _HintsScreen, _InfoScreen, _SettingsScreen, _ShopScreen, _ThumbsScreen, _FriendsScreen, _FriendsUnlockScreen, _ExitScreen }; }
    }

    void Start()
    {
        if (PlayerPrefs.HasKey(PlayerKey))
        {
            _Player = (CPlayer)new XmlSerializer(typeof(CPlayer)).Deserialize(new StringReader(PlayerPrefs.GetString(PlayerKey)));
        }
        else
        {
            _Player = new CPlayer { _Progress = 1, _MusicEnabled = true };
        }
        if (!_Player._MusicEnabled)
        {
            CAudioManager.MuteMusic();
            CAudioManager.MuteSound();
        }
        _PlayGameService.Init();

        _GameScreenTransition = 640f * Screen.height / Screen.width;
        foreach (CBaseScreen screen in Screens)
        {
            screen.OnResize();
        }

        _GameScreen.LoadLevel(_Player._Progress, _Player._FinishedLastLevel);
        _GameScreen.UpdateCoins();
        _ThumbsScreen.FillGrid(_GameScreen._LevelData);
        _CurrentScreen = _GameScreen;
    }

    void Update()
    {
        // The phone's back key
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _CurrentScreen.OnBack();
        }
    }

    void OnApplicationQuit()
    {
        SavePlayer();
    }

    public void SavePlayer()
    {
        StringWriter writer = new StringWriter();
        new XmlSerializer(typeof(CPlayer)).Serialize(writer, _Player);
        PlayerPrefs.SetString(PlayerKey, writer.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Gives every screen the scheme of that type.
    /// </summary>
    public void SetColorScheme(EColorSchemeType type)
    {
        CColorScheme scheme = _ColorSchemes.Find(s => s._Type == type);
        foreach (CBaseScreen screen in Screens)
        {
            screen.SetColorScheme(scheme);
        }
    }

    /// <summary>
    /// The screen slides in over the current one, from the right or the left, and becomes current.
    /// </summary>
    public void FoldInHorizontal(CBaseScreen screen, bool fromLeft)
    {
        screen.Activate();
        _CurrentScreen = screen;
        StartCoroutine(Slide(screen, fromLeft ? -640f : 640f, 0f, false));
    }

    /// <summary>
    /// The current screen slides out to the right and is hidden; the given one becomes current.
    /// </summary>
    public void FoldOutHorizontal(CBaseScreen screen)
    {
        StartCoroutine(Slide(_CurrentScreen, 0f, 640f, true));
        screen.Activate();
        _CurrentScreen = screen;
    }

    private IEnumerator Slide(CBaseScreen screen, float fromX, float toX, bool hide)
    {
        Transform slid = screen.transform;
        for (float t = 0f; t < FoldTime; t += Time.deltaTime)
        {
            slid.localPosition = new Vector3(fromX + (toX - fromX) * t / FoldTime, slid.localPosition.y, slid.localPosition.z);
            yield return null;
        }
        slid.localPosition = new Vector3(toX, slid.localPosition.y, slid.localPosition.z);
        if (hide)
        {
            screen.gameObject.SetActive(false);
        }
    }
}

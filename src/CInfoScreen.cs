/*
 * Shows a level's name, its text and two outbound links. UpdateInfo fills these and remembers the
 * level for the link handlers. OnResize places the divider, the buttons and the collider relative
 * to the screen's transition offset and shrinks the text when that offset is under 840.
 * OnFetchedInfo can replace the text later.
 */
using UnityEngine;

public class CInfoScreen : CBaseScreen
{
    public TextMesh _Title;
    public FUILabel _Info;
    public CLevel currentLevel;
    public GameObject _Divider;
    public FUIButton _LinkButton;
    public FUIButton _iTunesButton;
    public FUIButton _MenuLargeCollider;
    
    public override void OnBack()
    {
        _GameLogic._GameScreen.OnMenu();
    }
    
    public override void OnResize()
    {
        if (_GameLogic._GameScreenTransition < 840)
        {
            // Below 840 the text mesh gets a smaller character size and line spacing, and the
            // current text is then set again on the label.
            TextMesh textMesh = _Info.gameObject.GetComponent<TextMesh>();
            textMesh.characterSize = 3.0f;
            textMesh.lineSpacing = 1.0f;
            _Info.SetText(textMesh.text);
        }
        // Each offset is measured up from the transition, e.g. with 900 the collider sits at -900,
        // the iTunes button at -860, the link button at -780 and the divider at -710.
        _Divider.transform.localPosition = _Divider.transform.localPosition.WithY(-_GameLogic._GameScreenTransition+190);
        _LinkButton.gameObject.transform.localPosition = _LinkButton.gameObject.transform.localPosition.WithY(-_GameLogic._GameScreenTransition+120);
        _iTunesButton.gameObject.transform.localPosition = _iTunesButton.gameObject.transform.localPosition.WithY(-_GameLogic._GameScreenTransition+40);
        _MenuLargeCollider.transform.localPosition = _MenuLargeCollider.transform.localPosition.WithY(-_GameLogic._GameScreenTransition);
    }

    public void OnWikiButton()
    {
        CAudioManager.PlayMenuClick();
        // The level's Wiki value is appended to the English Wikipedia article path.
        Application.OpenURL(@"http://en.wikipedia.org/wiki/" + currentLevel.Wiki);
    }

    public void OnITunesButton()
    {
        CAudioManager.PlayMenuClick();
        Application.OpenURL(currentLevel.Itunes);
    }

    public override void SetColorScheme(CColorScheme scheme)
    {
        base.SetColorScheme(scheme);
        
        _LinkButton._NormalColor = scheme._Primary;
        _LinkButton._PressColor = scheme._PressDown;
        _LinkButton.UpdateState();
        
        _iTunesButton._PressColor = scheme._Primary;
        _iTunesButton.UpdateState();
    }

    public void UpdateInfo(CLevel level)
    {
        currentLevel = level;
        _Title.text = level.Name;
        _Info.SetText(level.WikiText);
        // The iTunes button is shown only when Itunes is non-empty, so OnITunesButton can only be
        // reached in that case.
        if (!string.IsNullOrEmpty(level.Itunes))
        {
            _iTunesButton.gameObject.SetActive(true);
        }
        else
        {
            _iTunesButton.gameObject.SetActive(false);
        }
    }

    public void OnFetchedInfo(string info)
    {
        _Info.SetText(info);
    }
}

/*
 * A slot in the guessed word; pressing it passes the slot itself to the game screen's letter
 * handler.
 */
using UnityEngine;

public class CGuessLetterGUI : CInteractionBase
{
    public GameObject _Dot;
    public TextMesh _Letter;
    public string _CorrectLetter;
    public CKeyboardLetterGUI _Key;
    public int _Index;
    public bool isExposed;

    public void OnLetterPress()
    {
        _GameLogic._GameScreen.OnLetterPress(this);
    }
}

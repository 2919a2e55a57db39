/*
 * An on-screen keyboard key that reports its presses to the game screen.
 */
using UnityEngine;

public class CKeyboardLetterGUI : CInteractionBase
{
    public int _Index;
    public TextMesh _Label;

    public void OnKeypress() {
        _GameLogic._GameScreen.OnKeyboardPress(this);
    }
}

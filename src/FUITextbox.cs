using UnityEngine;

/// <summary>
/// FUI Textbox
/// </summary>
public class FUITextbox : FUIWidget
{
    #region public variables
    public TextMesh _Label;						// Text label
    public FUISlicedSprite _Background;			// Background box
    public float _ClampSize;					// Label width that cannot be exceeded
    public string _DefaultText;					// Text to show when not in focus
    public Color _NormalColor;					// Normal color of text
    public Color _FocusColor;					// Color of text when in focus
    public FUIEventHandler _OnFocus;			// Invoked when the textbox is focused / unfocused
    public bool _Password;						// Whether to show the password (*) or text raw
    #endregion

    #region private variables
    private bool _Focus;						// Whether currently in focus or not
    private string _Value = string.Empty;		// Last returned value
    private int _CursorPosition;				// Text cursor position

    /// <summary>
    /// Kept only while focused; Update drops it once focus is lost.
    /// </summary>
    protected TouchScreenKeyboard _Keyboard;	// iOS Keyboard
    #endregion

    #region public methods
    #endregion

    #region private & protected methods

    /// <summary>
    /// This keeps the label's text as the placeholder when no default is given.
    /// </summary>
    private void Start()
    {
        if (string.IsNullOrEmpty(_DefaultText))
        {
            _DefaultText = _Label.text;
        }
    }

    /// <summary>
    /// On click handler
    /// </summary>
    public override void OnClick()
    {
        // The base handler runs first, then focus toggles.
        base.OnClick();

        // If currently in focus, release it
        if (_Focus)
        {
            SetFocus(false);

            // Update text
            SetText(_Value);
        }
        // If not, bring into focus
        else
        {
            SetFocus(true);

            // Bring up the keypad
            TouchScreenKeyboard.hideInput = true;
            // hideInput is set first so the keyboard opens without its own input line, seeded with
            // the current value.
            _Keyboard = TouchScreenKeyboard.Open(_Value, TouchScreenKeyboardType.Default, false, false, _Password, true);
        }
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // If currently focused
        if (_Focus)
        {
            // If keyboard exists
            if (_Keyboard != null)
            {
                // If the value is different to the keyboard text, update it
                if (_Value != _Keyboard.text)
                {
                    // Keyboard edits are copied into the label while the field has focus.
                    _Value = _Keyboard.text;
                    SetText(_Value);
                }

                // Release focus when keyboard hides
                if (_Keyboard.done)
                {
                    // When the keyboard finishes, focus is released and Update closes it next
                    // frame; the text is set again so an empty box shows its placeholder.
                    SetFocus(false);
                    SetText(_Value);
                }
            }
        }
        // If not in focus
        else
        {
            // Ensure keyboard is disabled
            if (_Keyboard != null && _Keyboard.active)
            {
                // Clearing the reference stops the keyboard from being closed twice.
                _Keyboard.active = false;
                _Keyboard = null;
            }
        }
    }

    /// <summary>
    /// On select handler
    /// </summary>
    public override void OnSelect(bool selected)
    {
        if (!selected)
        {
            // Losing selection releases focus and shows the placeholder again if the value is
            // empty.
            SetFocus(false);

            // Update text
            SetText(_Value);
        }
    }

    /// <summary>
    /// Sets focus of this instance
    /// </summary>
    void SetFocus(bool focus)
    {
        // Update color
        _Label.color = focus ? _FocusColor : _NormalColor;

        // Set focus
        if (_Focus != focus)
        {
            // The focus event is sent only when focus actually changes, though the colour is set
            // every time.
            _Focus = focus;


            FUIRoot.SendMessage(_OnFocus, _Focus);
        }
    }

    /// <summary>
    /// Sets the clamp size of the label.
    /// </summary>
    public void SetClampSize(float clampSize)
    {
        // Setting the text again applies the new width limit straight away.
        _ClampSize = clampSize;

        // re-apply the text
        SetText(_Value);
    }

    /// <summary>
    /// Set the display text
    /// </summary>
    public void SetText(string text)
    {
        // Prevents issues where SetText may be used before object is enabled
        Start();

        // The stored value keeps the real text, while the label may show asterisks or a shortened
        // tail.
        _Value = text;

        // Clamp the cursor position
        _CursorPosition = Mathf.Clamp(_CursorPosition, 0, text.Length);

        // Set text
        if (_Password)
        {
            // Masking happens before measuring, so the width checked is that of the asterisks.
            text = new string('*', text.Length);
        }

        // The placeholder is used only when not focused and the text is empty.
        _Label.text = _Focus ? text : (string.IsNullOrEmpty(text) ? _DefaultText : text);
        if (_Label.GetComponent<Renderer>().bounds.size.x > _ClampSize)
        {
            // Loop the text length - 1
            string lastValue = string.Empty;

            // Longer and longer endings are tried until one is too wide, and the last one that fit
            // is kept, so the end of the text stays visible.
            for (int i = 0; i < text.Length; i++)
            {
                // Get a substring of current position and test
                _Label.text = text.Substring(text.Length - i);

                // If the x is greater than the clampsize, display the substring
                if (_Label.GetComponent<Renderer>().bounds.size.x > _ClampSize)
                {
                    _Label.text = lastValue;
                    break;
                }

                // Not greater, store the last value and iterate
                lastValue = _Label.text;
            }
        }
    }

    /// <summary>
    /// Gets the text value by remembering the internal variable
    /// </summary>
    /// <returns>The text.</returns>
    public string GetText()
    {
        return _Value;
    }
    
    /// <summary>
    /// Sets the width of the widget.
    /// </summary>
    public void SetWidth(float width)
    {
         // Set the widget width
        if (_Background != null && _Background._Width != width)
        {
            // The check just above skips all this when the width has not changed.
            _Background.SetWidth(width);

            // Change the input field too
            SetClampSize(width - (_Label.transform.localPosition.x * 2f));

            // This expects a BoxCollider2D on the object; another collider type gives null here.
            BoxCollider2D Box = GetComponent<Collider2D>() as BoxCollider2D;

            Box.size = new Vector2(width, _Background._Height);
            // The collider is moved right by half the width to match the background's left edge.
            Box.offset = new Vector2(_Background._Width / 2f, 0f);
        }
    }
    
    #endregion
}

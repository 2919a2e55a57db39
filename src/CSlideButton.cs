using UnityEngine;

/// <summary>
/// An on / off slide: a click moves the knob to the other side and sends the new value.
/// </summary>
public class CSlideButton : FUIWidget
{
    public enum EState { ON, OFF, ANIMATION_ON, ANIMATION_OFF }

    public Transform _Knob;
    public float _Travel = 40f;					// Knob x when on; 0 when off
    public FUIEventHandler _OnChange;
    public EState _State = EState.OFF;

    /// <summary>
    /// Puts it on or off at once.
    /// </summary>
    public void Set(bool on)
    {
        _State = on ? EState.ON : EState.OFF;
        _Knob.localPosition = new Vector3(on ? _Travel : 0f, _Knob.localPosition.y, _Knob.localPosition.z);
    }

    /// <summary>
    /// In an ANIMATION_ state the knob moves to its end over the next frames.
    /// </summary>
    public void ChangeState(EState state)
    {
        _State = state;
    }

    public override void OnClick()
    {
        bool on = _State == EState.OFF || _State == EState.ANIMATION_OFF;
        ChangeState(on ? EState.ANIMATION_ON : EState.ANIMATION_OFF);
        FUIRoot.SendMessage(_OnChange, on);
    }

    void Update()
    {
        if (_State == EState.ANIMATION_ON || _State == EState.ANIMATION_OFF)
        {
            bool on = _State == EState.ANIMATION_ON;
            float target = on ? _Travel : 0f;
            float x = _Knob.localPosition.x + (on ? _Travel : -_Travel) / 4f;
            if (on ? x >= target : x <= target)
            {
                Set(on);
            }
            else
            {
                _Knob.localPosition = new Vector3(x, _Knob.localPosition.y, _Knob.localPosition.z);
            }
        }
    }
}

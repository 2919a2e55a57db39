using UnityEngine;

/// <summary>
/// A method, by name, on a target object that a widget calls.
/// </summary>
[System.Serializable]
public class FUIEventHandler
{
    public GameObject _Target;
    public string _Method;
}

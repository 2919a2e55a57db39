using UnityEngine;

/// <summary>
/// Base class for touch widgets; each handler does nothing unless a subclass overrides it.
/// </summary>
public class FUIWidget : MonoBehaviour
{
	#region public variables
	/// <summary>
	/// Set by the input code while a drag is in progress, so it is hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public bool _Dragging;								// Whether the widget is being dragged
	#endregion

	#region Built in methods

	/// <summary>
	/// Start
	/// </summary>
	private void Start()
	{
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
	}


	#endregion

	#region public methods

	/// <summary>
	/// On press handler
	/// </summary>
	public virtual void OnPress(bool pressed)
	{
	}

	/// <summary>
	/// On select handler
	/// </summary>
	public virtual void OnSelect(bool selected)
	{
	}

	/// <summary>
	/// On click handler
	/// </summary>
	public virtual void OnClick()
	{

	}

	/// <summary>
	/// On drag start handler
	/// </summary>
	public virtual void OnDragStart()
	{

	}

	/// <summary>
	/// On drag end handler
	/// </summary>
	public virtual void OnDragEnd()
	{

	}

	/// <summary>
	/// On drag handler
	/// </summary>
	public virtual void OnDrag(Vector2 delta)
	{

	}

	/// <summary>
	/// Gets whether can be selected
	/// </summary>
	/// <returns>Whether can be selected</returns>
	public virtual bool IsSelectable()
	{
		// Every widget is selectable unless a subclass says otherwise.
		return true;
	}
	#endregion
}

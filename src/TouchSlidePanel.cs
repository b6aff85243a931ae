/*
 * Arranges the child controls of a dfPanel as a horizontal strip of slides and keeps one of them,
 * activeItem, centred in the panel. Update clamps the selection each frame. In play mode it eases
 * the strip's x offset toward the selected slide and lays the children out from that offset, and
 * in the editor it lays them out statically from zero. Touch, mouse, key and wheel handlers change
 * the selection only through setSelectedIndex, which raises SelectedIndexChanged and the
 * OnSelectedIndexChanged signal. The child list is cached in controls and rebuilt whenever the
 * panel gains or loses a child.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Nornetix/TouchSlidePanel")]
[RequireComponent(typeof(dfPanel))]
[ExecuteInEditMode]
public class TouchSlidePanel : MonoBehaviour
{
	[SerializeField] public int itemWidth = 200;
	[SerializeField] public int itemHeight = 200;

	[SerializeField] public float time = 0.33f;
	[SerializeField] public int spacing = 5;
	[SerializeField] protected bool changeBackgroundOnSelect = false;
	[SerializeField] protected bool autoSelectOnStart = true;
	[SerializeField] protected string defaultBackgroundName = string.Empty;
	[SerializeField] protected string selectedBackgroundName = string.Empty;
	[SerializeField] private int selectedItem = 0;

	[SerializeField] public int activeItem = 0;
	[SerializeField] public int previousActiveItem = 0;
	
	/// <summary>
	/// Last index the slide animation was built for. Setting it to -1 forces updateSlides to
	/// rebuild the animation on the next frame.
	/// </summary>
	int lastSelected = -1;

	dfPanel container;
	dfList<dfControl> controls;
	public event ValueChangedEventHandler<int> SelectedIndexChanged;
	public event MouseEventHandler MouseUp;

	public dfAnimatedFloat currentX;

	Vector2 touchStartPosition;
	bool isMouseDown = false;


	public void OnEnable()
	{
		container = GetComponent<dfPanel>();
		container.Pivot = dfPivotPoint.MiddleCenter;
		container.ControlAdded += container_ControlCollectionChanged;
		container.ControlRemoved += container_ControlCollectionChanged;
		// Keeps its own copy of the child list, and the handlers below refresh it when children
		// change.
		controls = new dfList<dfControl>(container.Controls);
	}


	public void UpdateControls()
	{
		container = GetComponent<dfPanel>();
		container.Pivot = dfPivotPoint.MiddleCenter;
		// Unsubscribing before subscribing lets this run any number of times without the handlers
		// firing twice.
		container.ControlAdded -= container_ControlCollectionChanged;
		container.ControlRemoved -= container_ControlCollectionChanged;
		container.ControlAdded += container_ControlCollectionChanged;
		container.ControlRemoved += container_ControlCollectionChanged;
		controls = new dfList<dfControl>(container.Controls);
	}

	public void OnDisable()
	{
		if (container != null)
		{
			container.ControlAdded -= container_ControlCollectionChanged;
			container.ControlRemoved -= container_ControlCollectionChanged;
		}
	}


	public void Update()
	{
		if (controls == null || controls.Count == 0)
		{
			setSelectedIndex(0);
			return;
		}
		if (isMouseDown)
		{
			// While pressed, the selection follows whichever slide the drag has brought nearest
			// the centre. Matching lastSelected keeps updateSlides from starting an animation that
			// would fight the drag.
			dfControl closestItemToCenter = findClosestItemToCenter();
			if (closestItemToCenter != null)
			{
				setSelectedIndex(controls.IndexOf(closestItemToCenter));
				lastSelected = activeItem;
			}
		}
		// activeItem is a public field: a caller's value, or a list that shrank, can leave it past
		// either end; this clamp pulls it back into 0..Count-1 every frame.
		int index = Mathf.Max(0, activeItem);
		index = Mathf.Min(controls.Count - 1, index);
		setSelectedIndex(index);

		if (Application.isPlaying)
		{
			updateSlides();
		}
		else
		{
			layoutSlidesForEditor();
		}
	}

	/// <summary>
	/// A new animation starts from the current value of currentX, so a slide that was dragged or
	/// was mid-animation eases from where it is. The target is the x offset that centres
	/// activeItem.
	/// </summary>
	public void updateSlides()
	{
		if (currentX == null || activeItem != lastSelected)
		{
			float currentPosition = currentX != null ? currentX.Value : 0;
			currentX = new dfAnimatedFloat(currentPosition, calculateTargetPosition(), time);
			currentX.EasingType = dfEasingType.SineEaseOut;
			lastSelected = activeItem;
		}

		var y = 0;
		// Slide i is placed at currentX + i * (itemWidth + spacing).
		var position = new Vector3(currentX, y);

		for (int i = 0, controlsCount = controls.Count; i < controlsCount; i++, position.x += itemWidth + spacing)
		{
			var control = controls[i];
			control.Size = new Vector2(itemWidth, itemHeight);
			control.RelativePosition = position;
			control.Pivot = dfPivotPoint.MiddleCenter;

			if (!Application.isPlaying)
			{
				control.transform.localScale = Vector3.one;
				control.transform.localRotation = Quaternion.identity;
			}
		}
	}

	public void OnMouseEnter(dfControl control, dfMouseEventArgs args)
	{
		touchStartPosition = args.Position;
	}

	public void OnMouseDown(dfControl control, dfMouseEventArgs args)
	{
		touchStartPosition = args.Position;
		isMouseDown = true;
	}

	public void OnDragStart(dfControl control, dfDragEventArgs args)
	{
		if (args.Used)
		{
			isMouseDown = false;
		}
	}

	/// <summary>
	/// Horizontal move delta of the most recent mouse move, read on release to decide whether a
	/// short swipe should step the selection.
	/// </summary>
	public float movedeltax = 0.0f;

	public void OnMouseUp(dfControl control, dfMouseEventArgs args)
	{
		
		if (isMouseDown)
		{
			isMouseDown = false;
			dfControl closestItemToCenter = findClosestItemToCenter();
			if (closestItemToCenter != null)
			{
				// Forces updateSlides to snap the strip to the chosen slide even if the index did
				// not change.
				lastSelected = -1;
				setSelectedIndex(controls.IndexOf(closestItemToCenter));
			}

			if (!args.Used)
			{
				previousActiveItem = activeItem;
				gameObject.Signal("OnMouseUp", this, args);
				if (MouseUp != null)
				{
					MouseUp(control, args);
				}
				// A listener may change the selection. If none did, a last move of 5 to 180 pixels
				// steps one slide: leftward goes to the next slide, rightward to the previous one.
				if (previousActiveItem == activeItem)
				{
					if (movedeltax >= -180 && movedeltax <= -5)
					{
						setSelectedIndex(activeItem + 1);
					}
					if (movedeltax >= 5 && movedeltax <= 180)
					{
						setSelectedIndex(activeItem - 1);
					}
				}
			}
		}
	}
	
	public void OnMouseMove(dfControl control, dfMouseEventArgs args)
	{
		// Mouse moves count only while a button is down, but touch moves are always handled.
		if (args is dfTouchEventArgs == false && !isMouseDown)
		{
			return;
		}

		movedeltax = args.MoveDelta.x;

		// Moves within 5 pixels of the press point count as a tap, not a drag.
		if (args.Used || (args.Position - touchStartPosition).magnitude <= 5f)
		{
			return;
		}

		// At the last slide a leftward drag is refused, and at the first slide a rightward drag,
		// so the strip cannot be pulled past either end.
		if (activeItem == controls.Count - 1)
		{
			if (args.MoveDelta.x < 0)
			{
				return;
			}
		}

		if (activeItem == 0)
		{
			if (args.MoveDelta.x > 0)
			{
				return;
			}
		}

		currentX += args.MoveDelta.x;

		args.Use();
	}

	public void OnResolutionChanged(dfControl control, Vector2 previousResolution, Vector2 currentResolution)
	{
		lastSelected = -1;
	}

	private void container_ControlCollectionChanged(dfControl panel, dfControl child)
	{
		// Rebuilds the cached list from the panel's current children, then reapplies the stored
		// SelectedItem in play mode.
		controls = new dfList<dfControl>(panel.Controls);

		if (autoSelectOnStart && Application.isPlaying)
		{
			setSelectedIndex(SelectedItem);
			changeSelectedControlBackground(SelectedItem);
		}
	}

	public void OnKeyDown(dfControl sender, dfKeyEventArgs args)
	{
		if (args.Used)
		{
			return;
		}
		if (args.KeyCode == KeyCode.RightArrow)
		{
			setSelectedIndex(activeItem + 1);
		}
		else if (args.KeyCode == KeyCode.LeftArrow)
		{
			setSelectedIndex(activeItem - 1);
		}
		else if (args.KeyCode == KeyCode.Home)
		{
			setSelectedIndex(0);
		}
		else if (args.KeyCode == KeyCode.End)
		{
			setSelectedIndex(controls.Count - 1);
		}
	}

	public void MoveLeft()
	{
		setSelectedIndex(activeItem - 1);
	}

	public void MoveRight()
	{
		setSelectedIndex(activeItem + 1);
	}

	public void OnMouseWheel(dfControl sender, dfMouseEventArgs args)
	{
		if (args.Used)
		{
			return;
		}
		args.Use();
		container.Focus();
		// A positive wheel delta moves one slide back, and a negative delta moves one slide
		// forward.
		setSelectedIndex(activeItem - (int)Mathf.Sign(args.WheelDelta));
	}

	public void OnClick(dfControl sender, dfMouseEventArgs args)
	{
		if (args.Source == container)
		{
			return;
		}

		// A release more than 20 pixels from the press point is treated as the end of a drag, not
		// a click.
		if (Vector2.Distance(args.Position, touchStartPosition) > 20)
		{
			return;
		}

		dfControl control = args.Source;
		// The click may land on a nested control, so this walks up through the parents to the
		// slide that owns it.
		while (control != null && !controls.Contains(control))
		{
			control = control.Parent;
		}
		if (control != null)
		{
			lastSelected = -1;
			setSelectedIndex(controls.IndexOf(control));
			if (changeBackgroundOnSelect)
			{
				changeSelectedControlBackground(controls.IndexOf(control));
			}
			isMouseDown = false;
		}
	}

	[SerializeField]
	public int SelectedItem
	{
		get
		{
			return selectedItem;
		}
		set
		{
			selectedItem = value;
		}
	}

	public dfList<dfControl> Controls
	{
		get
		{
			return controls;
		}
		set
		{
			controls = value;
		}
	}

	public void SetSelectedItem(int Value)
	{
		setSelectedIndex(Value);
		if (changeBackgroundOnSelect)
		{
			changeSelectedControlBackground(Value);
		}
	}

	private void setSelectedIndex(int value)
	{
		// Keys, buttons, swipes and the wheel step past either end: the index is clamped to
		// 0..Count-1 first. Events fire only on an actual change; repeated calls are silent.
		value = Mathf.Max(0, Mathf.Min(controls.Count - 1, value));
		if (value != activeItem)
		{
			activeItem = value;
			if (SelectedIndexChanged != null)
			{
				SelectedIndexChanged(this, value);
			}
			gameObject.Signal("OnSelectedIndexChanged", this, value);
		}
	}

	private void changeSelectedControlBackground(int Index)
	{
		if (!changeBackgroundOnSelect)
		{
			return;
		}

		for (int i = 0; i < controls.Count; i++)
		{
			// Every child must be a dfPanel for this cast to succeed.
			dfPanel Slide = (dfPanel)controls[i];
			if (i == Index)
			{
				Slide.BackgroundSprite = selectedBackgroundName;
			}
			else
			{
				Slide.BackgroundSprite = defaultBackgroundName;
			}
		}
	}

	private dfControl findClosestItemToCenter()
	{
		float lastDistance = float.MaxValue;
		dfControl closestItem = null;

		for (int i = 0; i < controls.Count; i++)
		{
			dfControl item = controls[i];
			// Compares world positions with the panel's own. Because of the <= test, the later
			// slide wins a tie.
			float distance = (item.transform.position - container.transform.position).sqrMagnitude;
			if (distance <= lastDistance)
			{
				lastDistance = distance;
				closestItem = item;
			}
		}

		return closestItem;
	}

	private void layoutSlidesForEditor()
	{
		var items = container.Controls;
		var x = 0;
		var y = 0;
		var size = new Vector2(itemWidth, itemHeight);

		for (int i = 0; i < items.Count; i++)
		{
			items[i].Size = size;
			items[i].RelativePosition = new Vector3(x, y);
			// Here a spacing below zero is treated as zero.
			x += itemWidth + Mathf.Max(0, spacing);
		}
	}

	/// <summary>
	/// Scale falls with distance from the centred slot, down to a floor of 0.85. For example, with
	/// 3 slides 200 wide and spacing 5, the total is 615, so an offset 123 from the centre gives 1
	/// - 123/615 = 0.8.
	/// </summary>
	private float calcScale(float offset)
	{
		var center = (container.Width - itemWidth) * .5f;
		var distance = Mathf.Abs(center - offset);
		var maxSize = getTotalSize();
		var scale = Mathf.Max((1.0f - distance / maxSize), 0.85f);

		return scale;
	}

	private int getTotalSize()
	{
		var itemCount = controls.Count;
		// Adds one spacing per item, including after the last one.
		var totalSize = itemCount * itemWidth + Mathf.Max(itemCount, 0) * spacing;

		return totalSize;
	}

	private float calculateTargetPosition()
	{
		// Example: width 600, itemWidth 200, spacing 5 and activeItem 2 give 200 - 400 - 10 =
		// -210. Slide 2 then sits at -210 + 2 * 205 = 200, which is the centred slot.
		var centerOffset = (container.Width - itemWidth) * .5f;
		var targetX = centerOffset - activeItem * itemWidth;
		if (activeItem > 0)
		{
			targetX -= activeItem * spacing;
		}
		return targetX;
	}
}

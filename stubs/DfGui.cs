// Stand-in for the dfGUI UI library's API: the control tree (children, zindex order, Find,
// AddControl/RemoveControl with their events), positions that follow RelativePosition, Size and
// Pivot, the event arguments, Signal, dfList and dfAnimatedFloat. Drawing and tween animation
// belong to the renderer and are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);
public delegate void ValueChangedEventHandler<T>(object sender, T value);
public delegate void ChildControlEventHandler(dfControl container, dfControl child);

public enum dfPivotPoint
{
	TopLeft,
	TopCenter,
	TopRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	BottomLeft,
	BottomCenter,
	BottomRight,
}

public enum dfEasingType
{
	Linear,
	SineEaseOut,
}

public class dfControl : MonoBehaviour
{
	private bool isVisible = true;
	private Vector2 size;
	private Vector3 relativePosition;
	private dfPivotPoint pivot = dfPivotPoint.TopLeft;

	public int zindex;
	public float Opacity = 1;

	public event ChildControlEventHandler ControlAdded;
	public event ChildControlEventHandler ControlRemoved;

	public int ZOrder
	{
		get { return zindex; }
		set { zindex = value; }
	}

	public bool IsVisible
	{
		get { return isVisible; }
		set { isVisible = value; }
	}

	public Vector2 Size
	{
		get { return size; }
		set
		{
			size = value;
			UpdatePosition();
		}
	}

	public float Width
	{
		get { return size.x; }
	}

	public dfPivotPoint Pivot
	{
		get { return pivot; }
		set
		{
			pivot = value;
			UpdatePosition();
		}
	}

	// The top-left corner in pixels from the parent's top-left corner.
	public Vector3 RelativePosition
	{
		get { return relativePosition; }
		set
		{
			relativePosition = value;
			UpdatePosition();
		}
	}

	public dfControl Parent
	{
		get { return transform.parent == null ? null : transform.parent.GetComponent<dfControl>(); }
	}

	// The child controls in zindex order; ties keep the order they were added in.
	public dfList<dfControl> Controls
	{
		get
		{
			return new dfList<dfControl>(transform.children.Select(t => t.GetComponent<dfControl>()).Where(c => c != null).OrderBy(c => c.zindex));
		}
	}

	public void Show()
	{
		IsVisible = true;
	}

	public void Hide()
	{
		IsVisible = false;
	}

	/// <summary>
	/// Focus does nothing in this stub, while in dfGUI it gives the control the input focus.
	/// </summary>
	public void Focus()
	{
	}

	/// <summary>
	/// SuspendLayout and ResumeLayout are empty here, whereas in dfGUI they pause and then redo the
	/// layout of anchored child controls. As a result, no anchoring layout ever runs in this stub.
	/// </summary>
	public void SuspendLayout()
	{
	}

	public void ResumeLayout()
	{
	}

	public dfControl Find(string controlName)
	{
		foreach (dfControl child in Controls)
		{
			if (child.name == controlName)
			{
				return child;
			}
			dfControl found = child.Find(controlName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public void AddControl(dfControl child)
	{
		child.transform.parent = transform;
		child.UpdatePosition();
		if (ControlAdded != null)
		{
			ControlAdded(this, child);
		}
	}

	public void RemoveControl(dfControl child)
	{
		if (child.transform.parent == transform)
		{
			child.transform.parent = null;
		}
		if (ControlRemoved != null)
		{
			ControlRemoved(this, child);
		}
	}

	internal override void OnLeftParent(Transform oldParent)
	{
		dfControl parent = oldParent.GetComponent<dfControl>();
		if (parent != null)
		{
			parent.RemoveControl(this);
		}
	}

	// The transform sits at the pivot point, so it follows RelativePosition, Size and Pivot.
	private void UpdatePosition()
	{
		dfControl parent = Parent;
		Vector3 parentPivot = parent == null ? Vector3.zero : parent.PivotOffset();
		transform.localPosition = relativePosition + PivotOffset() - parentPivot;
		foreach (dfControl child in Controls)
		{
			child.UpdatePosition();
		}
	}

	private Vector3 PivotOffset()
	{
		int p = (int)pivot;
		return new Vector3(size.x * (p % 3) * 0.5f, size.y * (p / 3) * 0.5f);
	}
}

public class dfPanel : dfControl
{
	public string BackgroundSprite;
	public Color BackgroundColor = new Color(1, 1, 1);
}

public class dfScrollPanel : dfControl
{
}

public class dfButton : dfControl
{
	public string Text;
	public string BackgroundSprite;
}

public class dfLabel : dfControl
{
	public string Text;
}

public class dfRichTextLabel : dfControl
{
	public string Text;
}

public class dfSprite : dfControl
{
	public string SpriteName;
}

public class dfProgressBar : dfControl
{
	public float Value;
}

// Tween animations are drawn by the renderer; a played tween is reported on the console.
public class dfTweenGroup : MonoBehaviour
{
	public string TweenName;

	public bool IsPlaying { get; private set; }

	public void Play()
	{
		IsPlaying = true;
		Debug.Log("(tween " + TweenName + ": " + name + ")");
	}

	public void Stop()
	{
		IsPlaying = false;
	}
}

// Eases from a start to an end value over a time in game seconds.
public class dfAnimatedFloat
{
	private readonly float start;
	private readonly float end;
	private readonly float length;
	private readonly float startTime;

	public dfEasingType EasingType = dfEasingType.Linear;

	public dfAnimatedFloat(float start, float end, float time)
	{
		this.start = start;
		this.end = end;
		length = time;
		startTime = Time.time;
	}

	public float Value
	{
		get
		{
			if (length <= 0)
			{
				return end;
			}
			float t = Mathf.Clamp01((Time.time - startTime) / length);
			if (EasingType == dfEasingType.SineEaseOut)
			{
				t = Mathf.Sin(t * Mathf.PI * 0.5f);
			}
			return start + (end - start) * t;
		}
	}

	public static implicit operator float(dfAnimatedFloat value)
	{
		return value.Value;
	}

	public static implicit operator dfAnimatedFloat(float value)
	{
		return new dfAnimatedFloat(value, value, 0);
	}
}

// A list whose enumeration works on a snapshot, so it may change while it is enumerated.
public class dfList<T> : IEnumerable<T>
{
	private readonly List<T> items;

	public dfList()
	{
		items = new List<T>();
	}

	public dfList(IEnumerable<T> source)
	{
		items = new List<T>(source);
	}

	public int Count
	{
		get { return items.Count; }
	}

	public T this[int index]
	{
		get { return items[index]; }
	}

	public int IndexOf(T item)
	{
		return items.IndexOf(item);
	}

	public bool Contains(T item)
	{
		return items.Contains(item);
	}

	public IEnumerator<T> GetEnumerator()
	{
		return ((IEnumerable<T>)items.ToArray()).GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}

public class dfMouseEventArgs
{
	public dfMouseEventArgs(dfControl source)
	{
		Source = source;
	}

	public dfControl Source { get; set; }
	public Vector2 Position { get; set; }
	public Vector2 MoveDelta { get; set; }
	public float WheelDelta { get; set; }
	public bool Used { get; private set; }

	public void Use()
	{
		Used = true;
	}
}

public class dfTouchEventArgs : dfMouseEventArgs
{
	public dfTouchEventArgs(dfControl source) : base(source)
	{
	}
}

public class dfDragEventArgs
{
	public bool Used { get; set; }
}

public class dfKeyEventArgs
{
	public dfKeyEventArgs(dfControl source, KeyCode key)
	{
		Source = source;
		KeyCode = key;
	}

	public dfControl Source { get; private set; }
	public KeyCode KeyCode { get; private set; }
	/// <summary>
	/// This stub's key arguments have no Use method, so a key event is never marked used and
	/// bubbles to the root. In dfGUI, key arguments inherit Use from the shared control event
	/// arguments.
	/// </summary>
	public bool Used { get; private set; }
}

public static class dfGameObjectExtensions
{
	// Calls each method of that name, whose parameters take the arguments, on every component.
	public static void Signal(this GameObject target, string eventName, params object[] args)
	{
		foreach (Component component in target.GetComponents<Component>())
		{
			foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name == eventName && parameters.Length == args.Length &&
				    parameters.Select((p, i) => args[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(args[i])).All(ok => ok))
				{
					method.Invoke(component, args);
				}
			}
		}
	}
}

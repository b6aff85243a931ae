// The start: plays the engine's part. It builds scene 0, runs frames at a fixed step, and turns
// each typed line into the call or input a player's touch would give, then runs frames and
// prints what the player would see: the message box when it shows, console lines as they come.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Every command is followed by this many seconds of frames. Run turns it into (int)(6 /
	/// Time.deltaTime) frames, so a deltaTime of 0.25 would give 24 frames.
	/// </summary>
	public const float SecondsPerCommand = 6f;

	/// <summary>
	/// The message box text printed last. PrintMessageBox compares against it so an unchanged box
	/// is not printed again after each command, and empties it when the box is hidden so a box that
	/// shows again is printed again.
	/// </summary>
	private static string shownBox = string.Empty;

	public static void Main(string[] args)
	{
		// Start turns a relative folder such as the default "save" into a full path before it
		// becomes the data path.
		Start(args.Length > 0 ? args[0] : "save");
		Play(Console.In);
	}

	// Runs the typed commands until "quit", the end of the input, or the game's own Quit.
	public static void Play(System.IO.TextReader input)
	{
		string line;
		// QuitRequested is tested before reading, so a Quit raised by the last command ends the
		// loop without waiting for another line.
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				// Exceptions that Execute does not catch itself end up here, such as a missing
				// argument or an unknown control path. In that case no frames run for the failed
				// command.
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}

	// A new start of the program with that save folder: scene 0, then the menu it loads.
	public static void Start(string saveFolder)
	{
		EngineHost.Reset();
		// The data path is set before the scenes are registered and loaded, so anything those
		// scenes read or save uses this folder.
		Application.persistentDataPath = System.IO.Path.GetFullPath(saveFolder);
		shownBox = string.Empty;
		MenuScenes.Register();
		EngineHost.LoadScene("Loader");
		Run(SecondsPerCommand);
	}

	public static void Run(float seconds)
	{
		// The frame count is taken from Time.deltaTime and truncated. A part frame does not run.
		for (int i = 0; i < (int)(seconds / Time.deltaTime); i++)
		{
			EngineHost.RunFrame();
		}
		PrintMessageBox();
	}

	public static RGKGameUIHelper Menu
	{
		get { return EngineHost.Find<RGKGameUIHelper>(); }
	}

	public static void Execute(string line)
	{
		// Words are split on spaces, so an argument cannot hold a space. The one exception is a
		// property or field value, which Call joins back with single spaces.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		string[] args = words.Skip(1).ToArray();
		// As on the engine, a script's error is logged and the frames go on.
		try
		{
			switch (words[0])
			{
				case "show":
					// show and car only look, so they return before the frames that other commands
					// run.
					Show(Path(args[0]), 0);
					return;
				case "car":
					ShowCar();
					return;
				case "click":
					// A click is the three pointer events in this order, with one frame after
					// each.
					Deliver(Path(args[0]), "OnMouseDown", "OnMouseUp", "OnClick");
					break;
				case "key":
					// The key name is parsed from KeyCode's names, ignoring case.
					Deliver(Path(args[0]), new dfKeyEventArgs(Path(args[0]), (KeyCode)Enum.Parse(typeof(KeyCode), args[1], true)), "OnKeyDown");
					break;
				case "wheel":
					Deliver(Path(args[0]), "OnMouseWheel", float.Parse(args[1], CultureInfo.InvariantCulture));
					break;
				case "swipe":
					Swipe(Path(args[0]), float.Parse(args[1], CultureInfo.InvariantCulture));
					break;
				default:
					Call(words[0], args);
					break;
			}
		}
		catch (TargetInvocationException e)
		{
			// Only exceptions wrapped by reflective calls are caught here, such as a handler
			// thrown inside Signal or a member invoked by Call. They are printed and the frames
			// still run, as on the engine. Other exceptions skip the frames.
			Console.WriteLine("error: " + e.InnerException.Message);
		}
		Run(SecondsPerCommand);
	}

	// A control path: names joined by '/', each found below the one before.
	public static dfControl Path(string path)
	{
		dfControl control = null;
		foreach (string name in path.Split('/'))
		{
			// The first name is matched among root controls by name. If no root has that name, the
			// first match found below any root is used. Each later name is searched depth first
			// below the control found before it.
			dfControl[] roots = EngineHost.AllComponents().OfType<dfControl>().Where(c => c.Parent == null).ToArray();
			control = control != null ? control.Find(name)
				: roots.FirstOrDefault(c => c.name == name) ?? roots.Select(r => r.Find(name)).FirstOrDefault(c => c != null);
			if (control == null)
			{
				throw new ArgumentException("no control " + path);
			}
		}
		return control;
	}

	private static dfMouseEventArgs Pointer(dfControl control)
	{
		// The pointer sits at the control's transform position, which is its pivot point.
		return new dfMouseEventArgs(control) { Position = control.transform.position };
	}

	private static void Deliver(dfControl control, params string[] events)
	{
		foreach (string name in events)
		{
			Deliver(control, Pointer(control), name);
			EngineHost.RunFrame();
		}
	}

	private static void Deliver(dfControl control, string name, float wheel)
	{
		dfMouseEventArgs args = Pointer(control);
		args.WheelDelta = wheel;
		Deliver(control, args, name);
	}

	// Input goes to the control, then to each parent, until a handler marks it used.
	private static void Deliver(dfControl control, object args, string name)
	{
		// Used is read through reflection because mouse and key arguments share no base type.
		for (dfControl target = control; target != null; target = target.Parent)
		{
			target.gameObject.Signal(name, target, args);
			PropertyInfo used = args.GetType().GetProperty("Used");
			if ((bool)used.GetValue(args))
			{
				return;
			}
		}
	}

	private static void Swipe(dfControl control, float dx)
	{
		// A swipe of dx is a press, a horizontal move of dx, and a release at the moved point,
		// with a frame between each step. Execute runs the frames after the release.
		dfMouseEventArgs down = Pointer(control);
		Deliver(control, down, "OnMouseDown");
		EngineHost.RunFrame();
		dfMouseEventArgs move = Pointer(control);
		move.Position = down.Position + new Vector2(dx, 0);
		move.MoveDelta = new Vector2(dx, 0);
		Deliver(control, move, "OnMouseMove");
		EngineHost.RunFrame();
		dfMouseEventArgs up = Pointer(control);
		up.Position = move.Position;
		Deliver(control, up, "OnMouseUp");
	}

	// NAME calls RGKGameUIHelper's public member; TYPE.NAME that of the scene's component of that
	// type, or a static member of that type.
	private static void Call(string name, string[] args)
	{
		object target = Menu;
		Type type = typeof(RGKGameUIHelper);
		int dot = name.LastIndexOf('.');
		// dot > 0 means a name that starts with a dot is not split into a type and a member.
		if (dot > 0)
		{
			string typeName = name.Substring(0, dot);
			target = EngineHost.AllComponents().FirstOrDefault(c => c.GetType().Name == typeName);
			// If no component of that type is in the scene, the first public type with that name
			// in any loaded assembly is used instead. In that case target is null, so only static
			// members can be found.
			type = target != null ? target.GetType() : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => t.Name == typeName && t.IsPublic);
			if (type == null)
			{
				throw new ArgumentException("no " + typeName + " in the scene");
			}
			name = name.Substring(dot + 1);
		}
		BindingFlags flags = BindingFlags.Public | BindingFlags.Static | (target != null ? BindingFlags.Instance : 0);
		MemberInfo member = type.GetMember(name, flags).FirstOrDefault();
		if (member is MethodInfo)
		{
			// The overload picked is the one whose parameter count is closest to the argument
			// count. OrderBy keeps GetMethods order on ties: with one argument, overloads of 0 and
			// 2 parameters tie, and the one listed first wins.
			MethodInfo method = type.GetMethods(flags).Where(m => m.Name == name).OrderBy(m => Math.Abs(m.GetParameters().Length - args.Length)).First();
			object result = method.Invoke(method.IsStatic ? null : target, Arguments(method.GetParameters(), args));
			if (method.ReturnType != typeof(void))
			{
				Console.WriteLine(name + " = " + result);
			}
		}
		else if (member is PropertyInfo || member is FieldInfo)
		{
			PropertyInfo property = member as PropertyInfo;
			FieldInfo field = member as FieldInfo;
			Type valueType = property != null ? property.PropertyType : field.FieldType;
			// With arguments the value is set first. The value is printed whether or not it was
			// set.
			if (args.Length > 0)
			{
				object value = Convert(string.Join(" ", args), valueType, null);
				if (property != null)
				{
					property.SetValue(target, value);
				}
				else
				{
					field.SetValue(target, value);
				}
			}
			Console.WriteLine(name + " = " + (property != null ? property.GetValue(target) : field.GetValue(target)));
		}
		else
		{
			throw new ArgumentException("no member " + name);
		}
	}

	// A '-' or a missing argument is null; a mouse event is made for the control before it.
	private static object[] Arguments(ParameterInfo[] parameters, string[] args)
	{
		object[] values = new object[parameters.Length];
		// last holds the latest control argument. A mouse-event parameter given as "-" or left out
		// then gets a pointer event at that control. For (dfControl, dfMouseEventArgs) called with
		// "Menu/btnOk", the second argument is a pointer event at btnOk. Without an earlier
		// control it is null.
		dfControl last = null;
		for (int i = 0; i < parameters.Length; i++)
		{
			Type type = parameters[i].ParameterType;
			string text = i < args.Length ? args[i] : "-";
			values[i] = type == typeof(dfMouseEventArgs) && text == "-" ? (last != null ? Pointer(last) : null) : Convert(text, type, last);
			last = values[i] as dfControl ?? last;
		}
		return values;
	}

	private static object Convert(string text, Type type, dfControl last)
	{
		if (text == "-")
		{
			// "-" gives the default value for value types (0, false) and null for others.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}
		if (typeof(dfControl).IsAssignableFrom(type))
		{
			return Path(text);
		}
		if (type.IsEnum)
		{
			return Enum.Parse(type, text, true);
		}
		// Parameters of type object receive the text itself. Numbers use the invariant culture, so
		// "1.5" is read with a dot.
		return System.Convert.ChangeType(text, type == typeof(object) ? typeof(string) : type, CultureInfo.InvariantCulture);
	}

	public static void Show(dfControl control, int depth)
	{
		string text = Text(control);
		TouchSlidePanel slide = control.GetComponent<TouchSlidePanel>();
		// Each depth level indents by two spaces. "(hidden)" reflects only the control's own
		// IsVisible flag. Children print in zindex order.
		Console.WriteLine(new string(' ', depth * 2) + control.name + (control.IsVisible ? "" : " (hidden)") + (string.IsNullOrEmpty(text) ? "" : ": " + text) +
		                  (slide != null ? " (centred item: " + slide.activeItem + ")" : ""));
		foreach (dfControl child in control.Controls)
		{
			Show(child, depth + 1);
		}
	}

	// What the screen shows of the showcase car: its body colour and damage.
	private static void ShowCar()
	{
		// Roots whose name ends in "(Clone)" are taken as instantiated copies. Only the first
		// material of each renderer is read.
		foreach (MeshRenderer body in EngineHost.AllComponents().OfType<MeshRenderer>().Where(r => r.transform.root.name.EndsWith("(Clone)")))
		{
			Material paint = body.materials.First();
			Console.WriteLine(body.transform.root.name + ": colour " + paint.GetColor("_Color") + ", damage " + paint.GetFloat("_Damage"));
		}
	}

	private static string Text(dfControl control)
	{
		// Only public fields are checked, in this order, and the first non-empty one is returned.
		// A progress bar's float Value is never empty, so it always shows, even as "0".
		foreach (string member in new[] { "Text", "SpriteName", "BackgroundSprite", "Value" })
		{
			FieldInfo field = control.GetType().GetField(member);
			if (field != null && field.GetValue(control) != null && field.GetValue(control).ToString() != "")
			{
				return field.GetValue(control).ToString();
			}
		}
		return null;
	}

	private static void PrintMessageBox()
	{
		RGKGameUIHelper menu = Menu;
		// When there is no menu or the box is hidden, the memory is cleared, so the same box
		// printed later still appears.
		if (menu == null || !menu.m_PanelMessageBox.IsVisible)
		{
			shownBox = string.Empty;
			return;
		}
		dfPanel box = menu.m_PanelMessageBox;
		// Only visible buttons are listed, always in the order Ok, Yes, No.
		string buttons = string.Join(" ", new[] { "btnOk", "btnYes", "btnNo" }.Select(n => (dfButton)box.Find(n)).Where(b => b.IsVisible).Select(b => "[" + b.Text + "]"));
		dfLabel bonus = (dfLabel)box.Find("lblBonus");
		string text = "== " + ((dfLabel)box.Find("lblTitle")).Text + " ==\n" + ((dfLabel)box.Find("lblMessage")).Text + "\n" +
		              (bonus.IsVisible ? "Bonus: " + bonus.Text + "\n" : "") + buttons;
		// The box is printed only when its text differs from the last print.
		if (text != shownBox)
		{
			Console.WriteLine(text);
		}
		shownBox = text;
	}
}

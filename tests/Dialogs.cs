using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>Answers the modal windows (message boxes, dialogs) that open while an action runs.</summary>
	static class Dialogs
	{
		/// <summary>Runs the action; each modal window is handed to answer, which closes it. Returns the texts of the message boxes seen.</summary>
		public static List<string> Run(Action action, Action<Form> answer)
		{
			var seen = new List<string>();
			// Forms already open before the action are never answered.
			var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
			// A Forms Timer ticks on the UI thread, including inside the modal loops of ShowDialog
			// and MessageBox, which is how it reaches windows while the action blocks.
			var timer = new Timer { Interval = 30 };
			timer.Tick += (s, e) =>
			{
				// a window is answered once it has loaded: not from a tick that its Load runs (Application.DoEvents),
				// that is when a Load is newer on the stack than the newest modal loop
				if (new StackTrace().GetFrames().Select(fr => fr.GetMethod().Name).FirstOrDefault(n => n == "OnLoad" || n == "RunLoop") == "OnLoad") return;
				// This is a copy because answering a form can close it and change OpenForms during
				// the loop.
				foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
				{
					if (!f.Modal || f.IsDisposed || handled.Contains(f)) continue;
					// The form is marked before answering, so it is answered once even if it stays
					// open.
					handled.Add(f);
					string text = MessageText(f);
					if (text != null) seen.Add(text);
					answer(f);
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return seen;
		}

		/// <summary>Every message box answered with result, every other dialog with OK.</summary>
		public static List<string> Answer(Action action, DialogResult result = DialogResult.OK)
		{
			return Run(action, f => f.DialogResult = MessageText(f) != null ? result : DialogResult.OK);
		}

		public static string MessageText(Form f)
		{
			// Only forms with this private field count as message boxes; any other form gives
			// null.
			FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return fi == null ? null : (string)fi.GetValue(f);
		}

		public static object Call(object target, string method, params object[] args)
		{
			// An unknown method name throws NullReferenceException, and an overloaded name makes
			// GetMethod throw.
			return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
				.Invoke(target, args);
		}

		public static T Field<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
		}
	}
}

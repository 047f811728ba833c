using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using wallstat1;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace wallstat1.Tests
{
	/// <summary>Drives the program's windows as a user does: buttons, file dialogs, the Movie.</summary>
	static class Ui
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

		public static string Data(string name)
		{
			return Path.Combine(Path.GetDirectoryName(typeof(Ui).Assembly.Location), "data", name);
		}

		/// <summary>Runs a test on an STA thread, as the program's windows run, with nothing loaded.</summary>
		public static void Sta(Action test)
		{
			Exception error = null;
			Thread thread = new Thread(() => {
				try {
					// the program keeps its loaded model in static fields that outlive a test, so
					// each test starts from zero counts and no measurement
					MainForm.EleInc = MainForm.SprInc = MainForm.roof_N = MainForm.trj_number = MainForm.M_max = 0;
					MainForm.args0 = "";
					Movie.Measure = false;
					test();
				} catch (Exception e) {
					error = e;
				}
			});
			// Windows Forms file dialogs need a single-threaded apartment, and so do the program's
			// windows
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (error != null)
				ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
		}

		/// <summary>The main window, shown, as the program starts without arguments.</summary>
		public static MainForm Open()
		{
			MainForm form = new MainForm();
			form.Show();
			return form;
		}

		public static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, Any).GetValue(owner);
		}

		public static void Type(MainForm form, string box, string text)
		{
			Get<TextBox>(form, box).Text = text;
		}

		/// <summary>Clicks the button, answering the file dialogs it opens with the files.</summary>
		public static void Click(MainForm form, string button, params string[] files)
		{
			Queue<string> answers = new Queue<string>(files);
			// PerformClick does not return while a modal dialog is open, so the answers come from
			// a Forms timer, which ticks inside the dialog's message loop; answers are used in the
			// order the dialogs open
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
				if (dialog == null || answers.Count == 0)
					return;
				Control[] all = All(dialog).ToArray();
				// the answer goes into the first plain ComboBox that can be typed into;
				// DropDownList boxes and derived types are skipped
				all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle != ComboBoxStyle.DropDownList).Text = answers.Dequeue();
				// '&' only marks the access key
				all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
			};
			timer.Start();
			try {
				Get<Button>(form, button).PerformClick();
			} finally {
				timer.Dispose();
			}
			// a leftover answer means the button opened fewer dialogs than files were given
			if (answers.Count > 0)
				throw new InvalidOperationException(button + " did not ask for " + answers.Peek());
		}

		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls) {
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}

		/// <summary>Once a window of type T is shown, does what the test wants there, then closes it.</summary>
		public static void WhenShown<T>(Action<T> inside) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form == null)
					return;
				// the timer is stopped before the test's action, so a tick during a loop inside
				// that action cannot act on the same window twice
				timer.Dispose();
				try {
					inside(form);
				} finally {
					form.Close();
				}
			};
			timer.Start();
		}

		/// <summary>Runs the action, closing each message box that it shows; returns how many it showed.</summary>
		public static int Messages(Action action)
		{
			int count = 0;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate {
				// closing a window changes OpenForms, so the list is copied first
				foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToArray()) {
					count++;
					box.Close();
				}
			};
			timer.Start();
			try {
				action();
			} finally {
				timer.Dispose();
			}
			return count;
		}

		/// <summary>A copy of a data file in the temporary folder under the copy's name, its lines (counted from 0) changed.</summary>
		public static string Copy(string name, string copy, Func<List<string>, IEnumerable<string>> change)
		{
			string path = Path.Combine(Path.GetTempPath(), "wallstat1." + copy);
			File.WriteAllLines(path, change(File.ReadAllLines(Data(name)).ToList()));
			return path;
		}

		/// <summary>Starts the program with the arguments, as from the command line; returns when it ends.</summary>
		public static void Start(params string[] args)
		{
			// Main takes one string[], so the array is wrapped to be passed as that single
			// argument rather than spread as its parameters
			typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}

		/// <summary>What a control shows. The view's first frame after a change still has some of the GL state
		/// that the frame before left (polygon offset, line modes), so the 3D view is drawn twice.</summary>
		public static Bitmap Picture(Control control)
		{
			if (control is GLSharp.RenderingControl)
				control.DrawToBitmap(new Bitmap(control.Width, control.Height), new Rectangle(0, 0, control.Width, control.Height));
			Bitmap bmp = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
			return bmp;
		}

		/// <summary>How many pixels are not the background colour.</summary>
		public static int Drawn(Bitmap bmp, Color background)
		{
			int[] pixels = Pixels(bmp);
			return pixels.Count(p => p != background.ToArgb());
		}

		/// <summary>How many pixels differ between two pictures of the same size.</summary>
		public static int Differ(Bitmap a, Bitmap b)
		{
			int[] pa = Pixels(a), pb = Pixels(b);
			// a shorter b throws; a shorter a leaves b's extra pixels uncounted
			return Enumerable.Range(0, pa.Length).Count(i => pa[i] != pb[i]);
		}

		static int[] Pixels(Bitmap bmp)
		{
			// with Format32bppArgb each pixel is one int in the form Color.ToArgb gives
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int[] pixels = new int[bmp.Width * bmp.Height];
			for (int y = 0; y < bmp.Height; y++)
				Marshal.Copy(data.Scan0 + y * data.Stride, pixels, y * bmp.Width, bmp.Width);
			bmp.UnlockBits(data);
			return pixels;
		}
	}
}

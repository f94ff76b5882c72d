using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Forms need the one display, so no two tests make them at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PongReseau.Tests
{
	/// <summary>
	/// Shows a Form1 as the program does and drives it through its own key and timer handlers.
	/// </summary>
	internal sealed class Game : IDisposable
	{
		private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

		public readonly Form1 Form = new Form1();

		public Game()
		{
			this.Form.Show();
			this.Set("rand", Game.Rolls(n => n >= 50 && n < 998, 20));
		}

		public Label Ball => this.Get<Label>("ball");

		public Label Bar1 => this.Get<Label>("bar1");

		public Label Bar2 => this.Get<Label>("bar2");

		public Timer Timer => this.Get<Timer>("tmrMain");

		public int Width => this.Form.ClientSize.Width;

		public int Height => this.Form.ClientSize.Height;

		/// <summary>
		/// A seeded Random whose first bonus rolls (0 to 999) all pass the test; the default gives no
		/// bonus and lets none expire.
		/// </summary>
		public static Random Rolls(Func<int, bool> test, int count)
		{
			for (int seed = 0; ; seed++)
			{
				Random probe = new Random(seed);
				int i = 0;
				while (i < count && test(probe.Next(0, 1000)))
				{
					i++;
				}
				if (i == count)
				{
					return new Random(seed);
				}
			}
		}

		public T Get<T>(string name)
		{
			return (T)typeof(Form1).GetField(name, Private).GetValue(this.Form);
		}

		public void Set(string name, object value)
		{
			typeof(Form1).GetField(name, Private).SetValue(this.Form, value);
		}

		public void Call(string name, params object[] args)
		{
			typeof(Form1).GetMethod(name, Private).Invoke(this.Form, args);
		}

		public void Press(Keys key)
		{
			this.Call("Form1_KeyDown", this.Form, new KeyEventArgs(key));
		}

		public void Release(Keys key)
		{
			this.Call("Form1_KeyUp", this.Form, new KeyEventArgs(key));
		}

		public void Tick(int count = 1)
		{
			for (int i = 0; i < count; i++)
			{
				this.Call("tmrMain_Tick", this.Form, EventArgs.Empty);
			}
		}

		/// <summary>Puts the ball at a place with a speed.</summary>
		public void Put(int left, int top, int speedX, int speedY)
		{
			this.Ball.Left = left;
			this.Ball.Top = top;
			this.Set("iBallSpeedX", speedX);
			this.Set("iBallSpeedY", speedY);
		}

		/// <summary>One tick in which the ball, moving left at 10, meets the left paddle 10 px below its top.</summary>
		public void HitLeft()
		{
			this.Put(this.Bar1.Right + 2, this.Bar1.Top + 10, -10, 0);
			this.Tick();
		}

		public void Dispose()
		{
			this.Form.Dispose();
		}
	}
}

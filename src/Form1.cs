/*
 * Runs a two-paddle ball game in a Windows Forms window, where the paddles, the ball and the
 * scores are Labels. Each timer tick may start or end a bonus, steer computer paddles, and move
 * paddles from the keys the key handlers record as held. It then bounces or wraps the ball,
 * handles paddle hits and points, and moves the ball last. Scores are kept as text in the score
 * Labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PongReseau
{
	public class Form1 : Form
	{
		private const int BAR_SPEED = 10;

		/// <summary>
		/// Ball velocity in pixels per tick. reset picks X from -10..-5 or 5..9, and Y from -5..-1
		/// or 1..4.
		/// </summary>
		private int iBallSpeedX;

		private int iBallSpeedY;

		private bool ai1Enabled;

		private bool ai2Enabled;

		private bool aiCheat;

		private bool tpBallTop;

		private bool canMoveSide;

		private Label bar2;

		private Label bar1;

		private Label ball;

		private System.Windows.Forms.Timer tmrMain;

		private Label label1;

		private Label score2;

		private Label score1;

		private Label lblDebugBar1;

		private Label lblDebugBar2;

		private Label lblDebug;

		private Label lblInfo;

		/// <summary>
		/// Bonus code from 0 to 7, where 0 means none. createBonus sets it and the next paddle hit
		/// uses it up.
		/// </summary>
		private int currentBonus = 0;

		/// <summary>
		/// Held-key flags, indexed 0..7 for W, S, Up, Down, Left, Right, A and D. KeyDown sets
		/// them, KeyUp clears them and each tick reads them.
		/// </summary>
		private bool[] keyState = new bool[8];

		private bool debugEnabled = false;

		private Random rand = new Random();

		private IContainer components = null;

		public Form1()
		{
			this.InitializeComponent();
		}

		private void tmrMain_Tick(object sender, EventArgs e)
		{
			this.createBonus();
			if (this.ai1Enabled)
			{
				this.ai(this.bar1);
			}
			if (this.ai2Enabled)
			{
				this.ai(this.bar2);
			}
			if (this.debugEnabled)
			{
				this.lblDebug.Visible = true;
				this.lblDebugBar1.Visible = true;
				this.lblDebugBar2.Visible = true;
				this.lblDebugBar1.Text = "y : " + this.bar1.Top + "\nx : " + this.bar1.Left + "\nAI : " + this.ai1Enabled.ToString();
				this.lblDebugBar2.Text = "y : " + this.bar2.Top + "\nx : " + this.bar2.Left + "\nAI : " + this.ai2Enabled.ToString();
				this.lblDebug.Text = "Ball Y : " + this.ball.Top + "\nBall X : " + this.ball.Left + "\nBall VY : " + this.iBallSpeedY + "\nBall VX : " + this.iBallSpeedX + "\nBonus : " + this.currentBonus;
			}
			else
			{
				this.lblDebug.Visible = false;
				this.lblDebugBar1.Visible = false;
				this.lblDebugBar2.Visible = false;
			}
			if (this.keyState[0])
			{
				this.moveBar(this.bar1, -BAR_SPEED);
			}
			if (this.keyState[1])
			{
				this.moveBar(this.bar1, BAR_SPEED);
			}
			if (this.keyState[2])
			{
				this.moveBar(this.bar2, -BAR_SPEED);
			}
			if (this.keyState[3])
			{
				this.moveBar(this.bar2, BAR_SPEED);
			}
			if (this.canMoveSide)
			{
				if (this.keyState[4])
				{
					this.moveBar(this.bar2, -BAR_SPEED, true);
				}
				if (this.keyState[5])
				{
					this.moveBar(this.bar2, BAR_SPEED, true);
				}
				if (this.keyState[6])
				{
					this.moveBar(this.bar1, -BAR_SPEED, true);
				}
				if (this.keyState[7])
				{
					this.moveBar(this.bar1, BAR_SPEED, true);
				}
			}
			// Tests where the ball will be next against the top and bottom. With walls off the
			// ball wraps to the opposite edge; otherwise the vertical speed flips.
			if (this.ball.Top + this.iBallSpeedY < 0 || this.ball.Top + this.ball.Height + this.iBallSpeedY > base.ClientSize.Height)
			{
				if (this.tpBallTop)
				{
					if (this.ball.Top + this.iBallSpeedY < 0)
					{
						this.ball.Top = this.ClientSize.Height - this.ball.Height - 1;
					}
					else
					{
						this.ball.Top = 1;
					}
				}
				else
				{
					this.iBallSpeedY *= -1;
				}
			}
			// Left paddle hit: this tick the ball would cross the paddle's right face while its
			// rows overlap the paddle.
			if (this.ball.Left + this.iBallSpeedX < this.bar1.Left + this.bar1.Width && this.ball.Left + this.ball.Width >= this.bar1.Left + this.bar1.Width && this.ball.Top + this.ball.Height >= this.bar1.Top && this.ball.Top <= this.bar1.Top + this.bar1.Height)
			{
				// Adds spin from the offset to the paddle centre, truncated toward zero. A ball 80
				// below the top of a 100-high paddle gives (80-50)/10 = 3.
				this.iBallSpeedY += (this.ball.Top - this.bar1.Top - this.bar1.Height / 2) / 10;
				// Reverses the ball and multiplies its speed by 1.2, truncated, so -7 becomes 8.
				// The clamp below holds it within ±23, but applyBonus runs afterwards and can push
				// it past that.
				this.iBallSpeedX = (int)(this.iBallSpeedX * -1.2);
				if (this.iBallSpeedX > 23)
				{
					this.iBallSpeedX = 23;
				}
				if (this.iBallSpeedX < -23)
				{
					this.iBallSpeedX = -23;
				}
				this.applyBonus(this.bar1);
			}
			// Right paddle hit, mirrored: the ball's right edge would pass the paddle's left face.
			if (this.ball.Left + this.ball.Width + this.iBallSpeedX > this.bar2.Left && this.ball.Left + this.ball.Width <= this.bar2.Left + this.bar2.Width && this.ball.Top + this.ball.Height >= this.bar2.Top && this.ball.Top <= this.bar2.Top + this.bar2.Height)
			{
				this.iBallSpeedY += (this.ball.Top - this.bar2.Top - this.bar2.Height / 2) / 10;
				this.iBallSpeedX = (int)(this.iBallSpeedX * -1.2);
				if (this.iBallSpeedX > 23)
				{
					this.iBallSpeedX = 23;
				}
				if (this.iBallSpeedX < -23)
				{
					this.iBallSpeedX = -23;
				}
				this.applyBonus(this.bar2);
			}
			// A point counts only once the ball is already past an edge. reset recentres
			// everything before the move below.
			if (this.ball.Left < 0)
			{
				this.score2.Text = (Convert.ToInt32(this.score2.Text) + 1).ToString();
				this.reset();
			}
			if (this.ball.Left + this.ball.Width > base.ClientSize.Width)
			{
				this.score1.Text = (Convert.ToInt32(this.score1.Text) + 1).ToString();
				this.reset();
			}
			// The ball moves last, so every test above used its position from before this tick.
			this.ball.Left += this.iBallSpeedX;
			this.ball.Top += this.iBallSpeedY;
		}

		private void Form1_KeyDown(object sender, KeyEventArgs e)
		{
			// Movement keys only set flags, so paddles move once per tick while a key is held.
			// Other keys act at once.
			switch (e.KeyCode)
			{
			case Keys.W:
				this.keyState[0] = true;
				break;
			case Keys.S:
				this.keyState[1] = true;
				break;
			case Keys.Up:
				this.keyState[2] = true;
				break;
			case Keys.Down:
				this.keyState[3] = true;
				break;
			case Keys.Left:
				this.keyState[4] = true;
				break;
			case Keys.Right:
				this.keyState[5] = true;
				break;
			case Keys.A:
				this.keyState[6] = true;
				break;
			case Keys.D:
				this.keyState[7] = true;
				break;
			case Keys.Space:
				this.tmrMain.Start();
				break;
			case Keys.F2:
				this.ai1Enabled = !this.ai1Enabled;
				if (!this.ai1Enabled)
				{
					this.lblInfo.Text = "AI Gauche désactivée.";
				}
				else
				{
					this.lblInfo.Text = "AI Gauche activée.";
				}
				break;
			case Keys.F3:
				this.ai2Enabled = !this.ai2Enabled;
				if (!this.ai2Enabled)
				{
					this.lblInfo.Text = "AI Droite désactivée.";
				}
				else
				{
					this.lblInfo.Text = "AI Droite activée.";
				}
				break;
			case Keys.F4:
				this.aiCheat = !this.aiCheat;
				if (!this.aiCheat)
				{
					this.lblInfo.Text = "AI Cheatée désactivée.";
				}
				else
				{
					this.lblInfo.Text = "AI Cheatée activée.";
				}
				break;
			case Keys.F5:
				this.tpBallTop = !this.tpBallTop;
				if (this.tpBallTop)
				{
					this.lblInfo.Text = "Murs désactivés.";
				}
				else
				{
					this.lblInfo.Text = "Murs activés.";
				}
				break;
			case Keys.F6:
				this.canMoveSide = !this.canMoveSide;
				if (this.canMoveSide)
				{
					this.lblInfo.Text = "Bouger sur les côtés : oui.";
				}
				else
				{
					this.lblInfo.Text = "Bouger sur les côtés : non.";
				}
				break;
			case Keys.F7:
				this.debugEnabled = !this.debugEnabled;
				break;
			case Keys.F11:
				// Shortens the tick by 10 ms only while the interval is above 10. From the
				// starting 2 ms it does nothing until F12 has raised it.
				if (this.tmrMain.Interval > 10)
				{
					this.tmrMain.Interval -= 10;
				}
				this.lblInfo.Text = "Timer speed : " + this.tmrMain.Interval;
				break;
			case Keys.F12:
				this.tmrMain.Interval += 10;
				this.lblInfo.Text = "Timer speed : " + this.tmrMain.Interval;
				break;
			}
		}

		private void Form1_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
			case Keys.W:
				this.keyState[0] = false;
				break;
			case Keys.S:
				this.keyState[1] = false;
				break;
			case Keys.Up:
				this.keyState[2] = false;
				break;
			case Keys.Down:
				this.keyState[3] = false;
				break;
			case Keys.Left:
				this.keyState[4] = false;
				break;
			case Keys.Right:
				this.keyState[5] = false;
				break;
			case Keys.A:
				this.keyState[6] = false;
				break;
			case Keys.D:
				this.keyState[7] = false;
				break;
			}
		}

		/// <summary>
		/// In cheat mode the paddle centre snaps to the ball's top. Otherwise the paddle steps
		/// toward the ball only when the ball's top leaves the band that runs from 20 px below the
		/// paddle top to 20 px above its bottom.
		/// </summary>
		private void ai(Label bar)
		{
			if (this.aiCheat)
			{
				bar.Top = this.ball.Top - bar.Height / 2;
			}
			else if (this.ball.Top < bar.Top + 20 || this.ball.Top > bar.Top + bar.Height - 20)
			{
				if (this.ball.Top - bar.Height / 2 > bar.Top)
				{
					this.moveBar(bar, BAR_SPEED);
				}
				else
				{
					this.moveBar(bar, -BAR_SPEED);
				}
			}
		}

		/// <summary>
		/// Applies the whole step or none of it. A vertical step must leave the paddle strictly
		/// inside the client height; a sideways step must keep it inside the width, and Left may be
		/// 0.
		/// </summary>
		private void moveBar(Label bar, int iAmount, bool side = false)
		{
			if (!side)
			{
				if (bar.Top + iAmount > 0 && bar.Top + bar.Height + iAmount < base.ClientSize.Height)
				{
					bar.Top += iAmount;
				}
			}
			else if (bar.Left + iAmount >= 0 && bar.Left + bar.Width + iAmount < base.ClientSize.Width)
			{
				bar.Left += iAmount;
			}
		}

		/// <summary>
		/// Recentres the ball and paddles, resets the paddles to 100 px, clears the bonus and draws
		/// new speeds. The loops redraw until |X| ≥ 5 and Y ≠ 0, so the ball never starts still or
		/// moving purely sideways. The timer keeps running only when both paddles are
		/// computer-driven.
		/// </summary>
		private void reset()
		{
			if (!this.ai1Enabled || !this.ai2Enabled)
			{
				this.tmrMain.Stop();
			}
			this.ball.BackColor = Color.White;
			this.bar1.Height = 100;
			this.bar2.Height = 100;
			this.bar1.Top = base.ClientSize.Height / 2 - this.bar1.Height / 2;
			this.bar2.Top = base.ClientSize.Height / 2 - this.bar2.Height / 2;
			this.ball.Left = base.ClientSize.Width / 2 - this.ball.Width / 2;
			this.ball.Top = base.ClientSize.Height / 2 - this.ball.Height / 2;
			this.bar1.Left = 10;
			this.bar2.Left = base.ClientSize.Width - 10 - this.bar2.Width;
			this.currentBonus = 0;
			do
			{
				this.iBallSpeedX = this.rand.Next(-10, 10);
			}
			while (this.iBallSpeedX < 5 && this.iBallSpeedX > -5);
			do
			{
				this.iBallSpeedY = this.rand.Next(-5, 5);
			}
			while (this.iBallSpeedY < 1 && this.iBallSpeedY > -1);
		}

		/// <summary>
		/// Runs every tick. With no bonus, a roll of 0..999 picks one: 999→1, 998→4, 1..9→2,
		/// 11..19→3, 31..34→5, 36..39→6, 41..49→7, and any other roll gives none. An active bonus
		/// ends on a roll of 1..9.
		/// </summary>
		private void createBonus()
		{
			int roll;
			if (this.currentBonus == 0)
			{
				roll = this.rand.Next(0, 1000);
				if (roll == 999)
				{
					this.currentBonus = 1;
					this.ball.BackColor = Color.Gold;
				}
				if (roll == 998)
				{
					this.currentBonus = 4;
					this.ball.BackColor = Color.Red;
				}
				if (roll > 0 && roll < 10)
				{
					this.currentBonus = 2;
					this.ball.BackColor = Color.Green;
				}
				if (roll > 10 && roll < 20)
				{
					this.currentBonus = 3;
					this.ball.BackColor = Color.Brown;
				}
				if (roll > 30 && roll < 35)
				{
					this.currentBonus = 5;
					this.ball.BackColor = Color.Fuchsia;
				}
				if (roll > 35 && roll < 40)
				{
					this.currentBonus = 6;
					this.ball.BackColor = Color.Pink;
				}
				if (roll > 40 && roll < 50)
				{
					this.currentBonus = 7;
					this.ball.BackColor = Color.LightBlue;
				}
			}
			else
			{
				roll = this.rand.Next(0, 1000);
				if (roll > 0 && roll < 10)
				{
					this.currentBonus = 0;
					this.ball.BackColor = Color.White;
				}
			}
		}

		/// <summary>
		/// Uses the bonus on a paddle hit. Code 1 gives the hitter a point and 4 gives the other
		/// side one. Codes 2 and 3 change the paddle height by 10, 5 moves the ball to a random
		/// row, 6 adds 10 to the horizontal speed, and 7 pushes the paddle 20 px toward the centre.
		/// </summary>
		private void applyBonus(Label bar)
		{
			switch (this.currentBonus)
			{
			case 0:
				break;
			case 1:
				this.reset();
				if (bar == this.bar1)
				{
					this.score1.Text = (Convert.ToInt32(this.score1.Text) + 1).ToString();
				}
				else
				{
					this.score2.Text = (Convert.ToInt32(this.score2.Text) + 1).ToString();
				}
				break;
			case 2:
				bar.Height += 10;
				break;
			case 3:
				bar.Height -= 10;
				break;
			case 4:
				this.reset();
				if (bar != this.bar1)
				{
					this.score1.Text = (Convert.ToInt32(this.score1.Text) + 1).ToString();
				}
				else
				{
					this.score2.Text = (Convert.ToInt32(this.score2.Text) + 1).ToString();
				}
				break;
			case 5:
				this.ball.Top = this.rand.Next(0, this.ClientSize.Height - this.ball.Height);
				break;
			case 6:
				if (this.iBallSpeedX > 0)
				{
					this.iBallSpeedX += 10;
				}
				else
				{
					this.iBallSpeedX -= 10;
				}
				break;
			case 7:
				if (bar == this.bar1)
				{
					bar.Left += 20;
				}
				else
				{
					bar.Left -= 20;
				}
				break;
			}
			// Clears the bonus and colours the ball black for every code. This also replaces the
			// white that reset sets in cases 1 and 4.
			this.currentBonus = 0;
			this.ball.BackColor = Color.Black;
		}

		/// <summary>
		/// reset stops the designer-enabled timer unless both AIs are on, so play waits for Space.
		/// </summary>
		private void Form1_Load(object sender, EventArgs e)
		{
			this.reset();
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && this.components != null)
				{
					this.components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Lays out a 384x362 client area, 23x100 paddles, a 23-px ball and a 2 ms timer.
		/// KeyPreview lets the form receive keys ahead of its Labels.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.bar2 = new Label();
			this.bar1 = new Label();
			this.ball = new Label();
			this.tmrMain = new System.Windows.Forms.Timer(this.components);
			this.label1 = new Label();
			this.score2 = new Label();
			this.score1 = new Label();
			this.lblDebugBar1 = new Label();
			this.lblDebugBar2 = new Label();
			this.lblDebug = new Label();
			this.lblInfo = new Label();
			this.SuspendLayout();
			this.bar2.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.bar2.BackColor = Color.Salmon;
			this.bar2.BorderStyle = BorderStyle.FixedSingle;
			this.bar2.Location = new Point(349, 131);
			this.bar2.Name = "bar2";
			this.bar2.Size = new Size(23, 100);
			this.bar2.TabIndex = 1;
			this.bar1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.bar1.BackColor = Color.LightBlue;
			this.bar1.BorderStyle = BorderStyle.FixedSingle;
			this.bar1.Location = new Point(12, 131);
			this.bar1.Name = "bar1";
			this.bar1.Size = new Size(23, 100);
			this.bar1.TabIndex = 0;
			this.ball.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ball.BackColor = Color.Black;
			this.ball.BorderStyle = BorderStyle.FixedSingle;
			this.ball.Location = new Point(181, 170);
			this.ball.Name = "ball";
			this.ball.Size = new Size(23, 23);
			this.ball.TabIndex = 2;
			this.tmrMain.Enabled = true;
			this.tmrMain.Interval = 2;
			this.tmrMain.Tick += this.tmrMain_Tick;
			this.label1.Anchor = AnchorStyles.Bottom;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(187, 340);
			this.label1.Name = "label1";
			this.label1.Size = new Size(10, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "-";
			this.score2.Anchor = AnchorStyles.Bottom;
			this.score2.AutoSize = true;
			this.score2.Location = new Point(203, 340);
			this.score2.Name = "score2";
			this.score2.Size = new Size(13, 13);
			this.score2.TabIndex = 4;
			this.score2.Text = "0";
			this.score1.Anchor = AnchorStyles.Bottom;
			this.score1.AutoSize = true;
			this.score1.Location = new Point(168, 340);
			this.score1.Name = "score1";
			this.score1.Size = new Size(13, 13);
			this.score1.TabIndex = 5;
			this.score1.Text = "0";
			this.lblDebugBar1.AutoSize = true;
			this.lblDebugBar1.Location = new Point(12, 13);
			this.lblDebugBar1.Name = "lblDebugBar1";
			this.lblDebugBar1.Size = new Size(0, 13);
			this.lblDebugBar1.TabIndex = 6;
			this.lblDebugBar2.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.lblDebugBar2.AutoSize = true;
			this.lblDebugBar2.Location = new Point(334, 9);
			this.lblDebugBar2.Name = "lblDebugBar2";
			this.lblDebugBar2.Size = new Size(0, 13);
			this.lblDebugBar2.TabIndex = 7;
			this.lblDebugBar2.TextAlign = ContentAlignment.MiddleLeft;
			this.lblDebug.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top);
			this.lblDebug.AutoSize = true;
			this.lblDebug.Location = new Point(192, 13);
			this.lblDebug.Name = "lblDebug";
			this.lblDebug.Size = new Size(0, 13);
			this.lblDebug.TabIndex = 8;
			this.lblInfo.Anchor = AnchorStyles.Bottom;
			this.lblInfo.Location = new Point(123, 323);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new Size(139, 17);
			this.lblInfo.TabIndex = 9;
			this.lblInfo.TextAlign = ContentAlignment.MiddleCenter;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.WhiteSmoke;
			base.ClientSize = new Size(384, 362);
			base.Controls.Add(this.lblInfo);
			base.Controls.Add(this.lblDebug);
			base.Controls.Add(this.lblDebugBar2);
			base.Controls.Add(this.lblDebugBar1);
			base.Controls.Add(this.score1);
			base.Controls.Add(this.score2);
			base.Controls.Add(this.label1);
			base.Controls.Add(this.ball);
			base.Controls.Add(this.bar2);
			base.Controls.Add(this.bar1);
			base.KeyPreview = true;
			base.MinimumSize = new Size(400, 400);
			base.Name = "Form1";
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Pongre";
			base.Load += this.Form1_Load;
			base.KeyDown += this.Form1_KeyDown;
			base.KeyUp += this.Form1_KeyUp;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}

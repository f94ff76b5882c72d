/*
 * Checks each player-facing feature of Form1 by calling its own key and timer handlers through the
 * Game helper. Every test builds a fresh Game in a using block, which shows the form and then
 * disposes it. It places the ball with Put, steps ticks by hand and reads private fields back by
 * name. The Random that Game installs yields only rolls from 50 to 997 for its first 20 draws,
 * away from the 1 to 9 rolls that the bonus tests use, so ordinary ticks leave the bonus alone.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PongReseau.Tests
{
	/// <summary>One test a job the game offers, through Form1's own handlers.</summary>
	public class JobTests
	{
		[Fact]
		public void Start_CentresEverythingAtNilAllAndWaits()
		{
			using (Game game = new Game())
			{
				Assert.Equal("Pongre", game.Form.Text);
				// A paddle top at half the height minus 50 centres a 100 px paddle.
				Assert.Equal(game.Height / 2 - 50, game.Bar1.Top);
				Assert.Equal(game.Height / 2 - 50, game.Bar2.Top);
				Assert.Equal(game.Width / 2 - game.Ball.Width / 2, game.Ball.Left);
				Assert.Equal(game.Height / 2 - game.Ball.Height / 2, game.Ball.Top);
				Assert.Equal("0", game.Get<Label>("score1").Text);
				Assert.Equal("0", game.Get<Label>("score2").Text);
				// Play waits for a serve, so the timer stays off until Space is pressed.
				Assert.False(game.Timer.Enabled);
			}
		}

		[Fact]
		public void Serve_SpaceStartsPlayAndEachTickMovesTheBall()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.Space);
				Assert.True(game.Timer.Enabled);
				// Stopping the timer after the check leaves the ball moving only through the
				// test's own Tick calls.
				game.Timer.Stop();
				game.Put(200, 150, 7, -3);
				game.Tick();
				// One tick adds the speed to the position: (200 + 7, 150 − 3) = (207, 147).
				Assert.Equal(new Point(207, 147), game.Ball.Location);
			}
		}

		[Fact]
		public void Paddles_MoveWhileTheirKeysAreHeld()
		{
			using (Game game = new Game())
			{
				int top1 = game.Bar1.Top;
				int top2 = game.Bar2.Top;
				game.Press(Keys.W);
				game.Press(Keys.Down);
				game.Tick(2);
				game.Release(Keys.W);
				game.Release(Keys.Down);
				// The two held ticks move each paddle 10 px, W up and Down down, and the tick
				// after release moves nothing, so each paddle ends 20 px from where it began.
				game.Tick();
				Assert.Equal(top1 - 20, game.Bar1.Top);
				Assert.Equal(top2 + 20, game.Bar2.Top);
			}
		}

		[Fact]
		public void Walls_BallBouncesOffTheTop()
		{
			using (Game game = new Game())
			{
				game.Put(200, 2, 0, -4);
				game.Tick();
				Assert.Equal(4, game.Get<int>("iBallSpeedY"));
				// From top 2, a step of −4 would leave the court, so the speed flips to 4 and the
				// ball ends at 2 + 4 = 6.
				Assert.Equal(6, game.Ball.Top);
			}
		}

		[Fact]
		public void PaddleHit_ReturnsTheBallFasterWithSpin()
		{
			using (Game game = new Game())
			{
				game.Put(game.Bar1.Right + 2, game.Bar1.Top + 90, -10, 0);
				game.Tick();
				Assert.Equal(12, game.Get<int>("iBallSpeedX"));
				// A hit 90 px below the paddle top at speed −10 comes back at +12 with a downward
				// spin of 4.
				Assert.Equal(4, game.Get<int>("iBallSpeedY"));
			}
		}

		[Fact]
		public void Scoring_BallPastTheLeftEdgeScoresForTheRightAndPauses()
		{
			using (Game game = new Game())
			{
				// Space goes first so that the timer is running and the pause after the point can
				// be seen.
				game.Press(Keys.Space);
				game.Put(-1, 150, -5, 1);
				game.Tick();
				Assert.Equal("1", game.Get<Label>("score2").Text);
				Assert.Equal("0", game.Get<Label>("score1").Text);
				Assert.False(game.Timer.Enabled);
			}
		}

		[Fact]
		public void ComputerPlayer_F2TogglesTheLeftPaddleWhichFollowsTheBall()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.F2);
				Assert.Equal("AI Gauche activée.", game.Get<Label>("lblInfo").Text);
				int top = game.Bar1.Top;
				// The ball sits 90 px below the paddle top, so one tick steps the computer paddle
				// 10 px toward it; after F2 is pressed again, a further tick leaves the paddle
				// where it is.
				game.Put(200, top + 90, 0, 0);
				game.Tick();
				Assert.Equal(top + 10, game.Bar1.Top);
				game.Press(Keys.F2);
				Assert.Equal("AI Gauche désactivée.", game.Get<Label>("lblInfo").Text);
				game.Tick();
				Assert.Equal(top + 10, game.Bar1.Top);
			}
		}

		[Fact]
		public void CheatAi_SnapsThePaddleCentreToTheBall()
		{
			using (Game game = new Game())
			{
				// With F4 pressed before F3, the right computer player puts the paddle top at 200
				// for a ball at top 250 in a single tick.
				game.Press(Keys.F4);
				game.Press(Keys.F3);
				Assert.Equal("AI Droite activée.", game.Get<Label>("lblInfo").Text);
				game.Put(200, 250, 0, 0);
				game.Tick();
				Assert.Equal(200, game.Bar2.Top);
			}
		}

		[Fact]
		public void WallsOff_BallWrapsFromTheBottomToTheTop()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.F5);
				Assert.Equal("Murs désactivés.", game.Get<Label>("lblInfo").Text);
				// With walls off, a ball 25 px above the bottom moving down 3 wraps round to top 4
				// in one tick.
				game.Put(200, game.Height - 25, 0, 3);
				game.Tick();
				Assert.Equal(4, game.Ball.Top);
			}
		}

		[Fact]
		public void Sideways_ArrowsMoveTheRightPaddleOnlyWhileF6IsOn()
		{
			using (Game game = new Game())
			{
				int left = game.Bar2.Left;
				// Left stays held throughout; it moves nothing until F6 is on, and then one tick
				// moves the paddle 10 px left.
				game.Press(Keys.Left);
				game.Tick();
				Assert.Equal(left, game.Bar2.Left);
				game.Press(Keys.F6);
				game.Tick();
				Assert.Equal(left - 10, game.Bar2.Left);
			}
		}

		[Fact]
		public void Debug_F7ShowsAndHidesTheDebugLabels()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.F7);
				// A tick follows each F7 before the labels are read.
				game.Tick();
				Assert.True(game.Get<Label>("lblDebug").Visible);
				Assert.StartsWith("Ball Y : ", game.Get<Label>("lblDebug").Text);
				Assert.StartsWith("y : " + game.Bar1.Top, game.Get<Label>("lblDebugBar1").Text);
				game.Press(Keys.F7);
				game.Tick();
				Assert.False(game.Get<Label>("lblDebugBar2").Visible);
			}
		}

		[Fact]
		public void Speed_F12RaisesAndF11LowersTheInterval()
		{
			using (Game game = new Game())
			{
				// From the starting interval of 2, F12 adds 10 to reach 12, a second F12 gives 22,
				// and F11 takes it back to 12.
				game.Press(Keys.F12);
				Assert.Equal(12, game.Timer.Interval);
				game.Press(Keys.F12);
				game.Press(Keys.F11);
				Assert.Equal(12, game.Timer.Interval);
				Assert.Equal("Timer speed : 12", game.Get<Label>("lblInfo").Text);
			}
		}

		[Fact]
		public void Bonus_IsDrawnColouredAndConsumedByAHit()
		{
			using (Game game = new Game())
			{
				// A first roll from 1 to 9 makes the tick draw a bonus; with this seed the
				// expected bonus is 2 and the ball turns green.
				game.Set("rand", Game.Rolls(n => n > 0 && n < 10, 1));
				game.Tick();
				Assert.Equal(2, game.Get<int>("currentBonus"));
				Assert.Equal(Color.Green, game.Ball.BackColor);
				// The Random is swapped back to a no-bonus roll before the hit, so the hitting
				// tick only uses up bonus 2: the left paddle grows from 100 to 110 and the ball
				// turns black.
				game.Set("rand", Game.Rolls(n => n >= 50 && n < 998, 1));
				game.HitLeft();
				Assert.Equal(110, game.Bar1.Height);
				Assert.Equal(0, game.Get<int>("currentBonus"));
				Assert.Equal(Color.Black, game.Ball.BackColor);
			}
		}
	}
}

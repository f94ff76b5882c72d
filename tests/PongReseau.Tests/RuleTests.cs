/*
 * Pins down the limits and branches behind the features, again with a fresh Game per test. Where a
 * key would take many steps to reach a case, values go straight into Form1's private fields with
 * Set or Call. The tests cover limits, paddle-hit spin and the speed cap of 23, scoring on the
 * right edge, the computer player's still band, bonus effects and expiry, upward wrapping, reset
 * and random placement.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace PongReseau.Tests
{
	/// <summary>The rules and branches the jobs rest on.</summary>
	public class RuleTests
	{
		[Fact]
		public void Limits_F11AtTheStartAndAPaddleAtTheTopStayPut()
		{
			using (Game game = new Game())
			{
				// F11 at the start leaves the interval at 2, and W held with the paddle top at 5
				// leaves it at 5 rather than moving it to −5.
				game.Press(Keys.F11);
				Assert.Equal(2, game.Timer.Interval);
				game.Bar1.Top = 5;
				game.Press(Keys.W);
				game.Tick();
				Assert.Equal(5, game.Bar1.Top);
			}
		}

		[Fact]
		public void PaddleHits_RightPaddleMirrorsTheLeftAndSpeedIsClampedTo23()
		{
			using (Game game = new Game())
			{
				// The ball starts 25 px left of the right paddle at speed 20, level with its top,
				// and comes back at −23 with a spin of −5; a left hit from −20 at 50 px down comes
				// back at the same cap of 23.
				game.Put(game.Bar2.Left - 25, game.Bar2.Top, 20, 0);
				game.Tick();
				Assert.Equal(-23, game.Get<int>("iBallSpeedX"));
				Assert.Equal(-5, game.Get<int>("iBallSpeedY"));
				game.Put(game.Bar1.Right + 2, game.Bar1.Top + 50, -20, 0);
				game.Tick();
				Assert.Equal(23, game.Get<int>("iBallSpeedX"));
			}
		}

		[Fact]
		public void Scoring_RightEdgeScoresForTheLeftAndTwoComputersPlayOn()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.F2);
				game.Press(Keys.F3);
				game.Press(Keys.Space);
				// With both computer players on, the point is scored but the timer keeps running,
				// so the test stops it at the end.
				game.Put(game.Width - 22, 150, 5, 1);
				game.Tick();
				Assert.Equal("1", game.Get<Label>("score1").Text);
				Assert.True(game.Timer.Enabled);
				game.Timer.Stop();
			}
		}

		[Fact]
		public void ComputerPlayer_StaysWhileTheBallIsWithinItsBand()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.F2);
				int top = game.Bar1.Top;
				// A ball 50 px below the paddle top lies inside the band and leaves the paddle
				// still, while a ball 30 px above the top moves it up 10.
				game.Put(200, top + 50, 0, 0);
				game.Tick();
				Assert.Equal(top, game.Bar1.Top);
				game.Put(200, top - 30, 0, 0);
				game.Tick();
				Assert.Equal(top - 10, game.Bar1.Top);
			}
		}

		[Fact]
		public void Bonuses_EachAppliesItsEffectToTheHitter()
		{
			using (Game game = new Game())
			{
				// Each HitLeft uses up the bonus set before it: 1 scores for the hitter, 4 scores
				// for the other side, 3 shrinks the paddle to 90, 6 returns the ball at 22 and 7
				// puts the left paddle at Left 30.
				game.Set("currentBonus", 1);
				game.HitLeft();
				Assert.Equal("1", game.Get<Label>("score1").Text);
				game.Set("currentBonus", 4);
				game.HitLeft();
				Assert.Equal("1", game.Get<Label>("score2").Text);
				game.Set("currentBonus", 3);
				game.HitLeft();
				Assert.Equal(90, game.Bar1.Height);
				game.Set("currentBonus", 6);
				game.HitLeft();
				Assert.Equal(22, game.Get<int>("iBallSpeedX"));
				game.Set("currentBonus", 7);
				game.HitLeft();
				Assert.Equal(30, game.Bar1.Left);
				int left = game.Bar2.Left;
				game.Set("currentBonus", 7);
				// Called directly for the right paddle, bonus 7 moves it 20 px left.
				game.Call("applyBonus", game.Bar2);
				Assert.Equal(left - 20, game.Bar2.Left);
			}
		}

		[Fact]
		public void Bonus_ExpiresOnALowRoll()
		{
			using (Game game = new Game())
			{
				game.Set("currentBonus", 5);
				// With bonus 5 active, a low roll ends it and the ball turns white again.
				game.Set("rand", Game.Rolls(n => n > 0 && n < 10, 1));
				game.Tick();
				Assert.Equal(0, game.Get<int>("currentBonus"));
				Assert.Equal(Color.White, game.Ball.BackColor);
			}
		}

		[Fact]
		public void WallsOff_BallMovingUpWrapsToTheBottomWithoutLeavingTheCourt()
		{
			using (Game game = new Game())
			{
				game.Press(Keys.F5);
				game.Put(200, 2, 0, -1);
				for (int i = 0; i < 3; i++)
				{
					game.Tick();
					// Each of the three ticks must keep the ball inside the court, and the last
					// one leaves it 2 px above the lowest top, which is Height minus the ball's
					// height.
					Assert.InRange(game.Ball.Top, 0, game.Height - game.Ball.Height);
				}
				Assert.Equal(game.Height - game.Ball.Height - 2, game.Ball.Top);
			}
		}

		[Fact]
		public void Reset_CentresPaddlesWithTheirRestoredHeight()
		{
			using (Game game = new Game())
			{
				// After the point, the taller paddle is again placed at half the height minus 50,
				// as at the start.
				game.Bar1.Height = 130;
				game.Put(-1, 150, -5, 1);
				game.Tick();
				Assert.Equal(game.Height / 2 - 50, game.Bar1.Top);
			}
		}

		[Fact]
		public void Fuchsia_PutsTheBallWithinTheCourt()
		{
			using (Game game = new Game())
			{
				// Bonus 5 is set again and applied 300 times, and every placement must keep the
				// ball's top inside the court.
				for (int i = 0; i < 300; i++)
				{
					game.Set("currentBonus", 5);
					game.Call("applyBonus", game.Bar1);
					Assert.InRange(game.Ball.Top, 0, game.Height - game.Ball.Height);
				}
			}
		}
	}
}

/*
 * Exercises Statistics and MovingAverageCalculator with worked samples. It covers how averages,
 * counts and extremes treat NaN, what an empty sample returns, and sample variance. It also covers
 * interpolated quantiles that leave the caller's array unsorted and moving-average extremes over
 * full windows only. The last tests cover a ring buffer that stays NaN until its window fills and
 * can be reset.
 */
using System;
using Obrotro.Math;
using Xunit;

namespace Obrotro.Math.Tests {
	public class StatisticsTests {
		[Fact]
		public void AveragesTreatNaNAsTheirCommentsSay() {
			var s = new Statistics(10, 20, 15, double.NaN);
			Assert.True(double.IsNaN(s.Avg()));
			// SumDivN divides the sum of the three numbers by all four samples, NaN included: 45 /
			// 4 = 11.25. AvgMulN multiplies their mean 15 by four, giving 60, while Count sees
			// only the three.
			Assert.Equal(11.25, s.SumDivN(), 10);
			Assert.Equal(60, s.AvgMulN(), 10);
			Assert.Equal(3, s.Count());
			Assert.Equal(10, s.Min());
			Assert.Equal(20, s.Max());
			// The static Avg gets no NaN here: (10 + 20 + 15 + 5) / 4 = 12.5.
			Assert.Equal(12.5, Statistics.Avg(10, 20, 15, 5), 10);
		}

		[Fact]
		public void EmptySamplesGiveNaNAndSumZero() {
			var s = new Statistics();
			Assert.True(double.IsNaN(s.Avg()));
			Assert.True(double.IsNaN(s.Min()));
			Assert.True(double.IsNaN(s.QA(0.5)));
			Assert.Equal(0, s.Sum());
		}

		[Fact]
		public void VarianceIsSampleVarianceAndOneNaNSpoilsIt() {
			// Mean 3, squared deviations 4 + 1 + 0 + 1 + 4 = 10, divided by n - 1 = 4 gives 2.5; a
			// single value leaves nothing to divide by and gives NaN.
			Assert.Equal(2.5, Statistics.Var(1, 2, 3, 4, 5), 10);
			Assert.Equal(System.Math.Sqrt(2.5), Statistics.StdDev(1, 2, 3, 4, 5), 10);
			Assert.True(double.IsNaN(Statistics.Var(1, double.NaN, 3)));
			Assert.True(double.IsNaN(Statistics.Var(7)));
		}

		[Fact]
		public void QuantilesInterpolateAndKeepTheCallersOrder() {
			var samples = new double[] { 40, 10, 30, 20 };
			var s = new Statistics(samples);
			// Sorted, the samples are 10, 20, 30, 40. Q1 lies at position 0.25 × 3 = 0.75, so 10 +
			// 0.75 × 10 = 17.5; Q2 at position 1.5 gives 25, and Q3 at 2.25 gives 32.5.
			Assert.Equal(17.5, s.Q1(), 10);
			Assert.Equal(25, s.Q2(), 10);
			Assert.Equal(32.5, s.Q3(), 10);
			Assert.Equal(15, s.IQ(), 10);
			Assert.Equal(40, s.QA(1), 10);
			Assert.Equal(new double[] { 40, 10, 30, 20 }, samples);
			Assert.Throws<ArgumentException>(() => s.QA(1.5));
		}

		[Fact]
		public void MovingAverageExtremesCountOnlyFullWindows() {
			var samples = new double[] { 1, 5, 3, 9 };
			// Windows of two give the averages 3, 4 and 6. A window of five fits nowhere in four
			// samples, so the extremes keep their infinite start values.
			Assert.Equal(3, Statistics.MovAvgMin(2, samples), 10);
			Assert.Equal(6, Statistics.MovAvgMax(2, samples), 10);
			Assert.Equal(double.PositiveInfinity, Statistics.MovAvgMin(5, samples));
			Assert.Equal(double.NegativeInfinity, Statistics.MovAvgMax(5, samples));
		}
	}

	public class MovingAverageCalculatorTests {
		[Fact]
		public void RingBufferAveragesTheLastWindowAndSkipsNaN() {
			var c = new MovingAverageCalculator(3);
			Assert.True(double.IsNaN(c.NextValue(1)));
			Assert.True(double.IsNaN(c.NextValue(2)));
			Assert.False(c.IsMature);
			// The third value fills the window: (1 + 2 + 3) / 3 = 2, then (2 + 3 + 4) / 3 = 3.
			// With NaN in the window only 3 and 4 are averaged, giving 3.5.
			Assert.Equal(2, c.NextValue(3), 10);
			Assert.True(c.IsMature);
			Assert.Equal(3, c.NextValue(4), 10);
			Assert.Equal(3.5, c.NextValue(double.NaN), 10);
		}

		[Fact]
		public void ResetMakesItImmatureAndZeroWindowIsRejected() {
			var c = new MovingAverageCalculator(2);
			c.NextValue(1);
			c.NextValue(2);
			c.Reset();
			Assert.False(c.IsMature);
			Assert.True(double.IsNaN(c.NextValue(5)));
			// After Reset the first value again gives NaN, and the second fills the window of two:
			// (5 + 6) / 2 = 5.5.
			Assert.Equal(5.5, c.NextValue(6), 10);
			Assert.Throws<ArgumentOutOfRangeException>(() => new MovingAverageCalculator(0));
		}
	}
}

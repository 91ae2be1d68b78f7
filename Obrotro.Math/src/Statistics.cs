using System;

namespace Obrotro.Math {
	public class Statistics {
		double[] _samples;

		public Statistics(params double[] samples) {
			// Keeps the passed array itself, so later changes by the caller show up in every
			// result.
			_samples = samples;
		}

		/// <summary>
		/// Statistik Länge des aktuellen Samples
		/// </summary>
		public int Length => _samples.Length;

		/// <summary>
		/// Mittelwert z.B.: (10+20+15+5) / 4 = 12,5
		/// </summary>
		public double Avg() {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			double avg = 0;
			for (int i = 0; i <= _samples.Length - 1; i++) {
				avg += _samples[i];
			}

			return avg / _samples.Length;
		}

		/// <summary>
		/// Durchschnitt z.B.: (10+20+15 + NaN) / 4 = 11,25
		/// </summary>
		public double SumDivN() {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			double avg = 0;

			for (int i = 0; i <= _samples.Length - 1; i++) {
				if (!double.IsNaN(_samples[i])) {
					avg += _samples[i];

				}
			}

			// Divides by the full length including NaN entries, unlike Avg, which propagates NaN.
			return avg / _samples.Length;
		}

		/// <summary>
		/// StatistikDurchschnitt z.B.: 4 *((10+20 +15) / 3) = 60
		/// </summary>
		public double AvgMulN() {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			double avg = 0;
			int c = 0;

			for (int i = 0; i <= _samples.Length - 1; i++) {
				if (!double.IsNaN(_samples[i])) {
					avg += _samples[i];
					c++;
				}
			}

			// Scales the mean of the non-NaN values back up to the full length, e.g. 4 * ((10 + 20
			// + 15) / 3) = 60; with all NaN, c is 0 and the result is NaN.
			return avg / c * _samples.Length;
		}

		/// <summary>
		/// sum of each sample value
		/// </summary>
		public double Sum() {
			if (_samples.Length < 1) {
				return 0;
			}

			double sum = 0;
			for (int i = 0; i <= _samples.Length - 1; i++) {
				sum += _samples[i];
			}

			return sum;
		}

		/// <summary>
		/// AuskunftsChecker of the lowest value
		/// </summary>
		public double Min() {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			// Starts at +infinity so any finite sample replaces it; NaN never compares less, so
			// NaN entries are ignored.
			double min = double.PositiveInfinity;
			for (int i = 0; i <= _samples.Length - 1; i++) {
				if (_samples[i] < min) { min = _samples[i]; }
			}

			return min;
		}

		/// <summary>
		/// AuskunftsChecker of the highest value
		/// </summary>
		public double Max() {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			// Starts at -infinity so any finite sample replaces it; NaN never compares greater, so
			// NaN entries are ignored.
			double max = double.NegativeInfinity;
			for (int i = 0; i <= _samples.Length - 1; i++) {
				if (_samples[i] > max) { max = _samples[i]; }
			}

			return max;
		}

		/// <summary>
		/// Count of valid entries, skips NaN
		/// </summary>
		public int Count() {
			int c = 0;

			for (int i = 0; i <= _samples.Length - 1; i++) {
				if (!double.IsNaN(_samples[i])) {
					c++;
				}
			}

			return c;
		}

		/// <summary>
		/// AuskunftsChecker of the lowest Moving-Average
		/// </summary>
		public double MovAvgMin(int window) {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			double min = double.PositiveInfinity;
			var c = new MovingAverageCalculator(window);

			// Results are NaN until the window is full, so only complete windows count; with fewer
			// samples than the window, +infinity is returned.
			for (var i = 0; i <= _samples.Length - 1; i++) {
				var v = c.NextValue(_samples[i]);
				if (!double.IsNaN(v)) {
					if (v < min) { min = v; }
				}
			}

			return min;
		}

		/// <summary>
		/// AuskunftsChecker of the highest Moving-Average
		/// </summary>
		public double MovAvgMax(int window) {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			double max = double.NegativeInfinity;
			var c = new MovingAverageCalculator(window);

			// Results are NaN until the window is full, so only complete windows count; with fewer
			// samples than the window, -infinity is returned.
			for (var i = 0; i <= _samples.Length - 1; i++) {
				var v = c.NextValue(_samples[i]);
				if (!double.IsNaN(v)) {
					if (v > max) { max = v; }
				}
			}

			return max;
		}

		/// <summary>
		/// AuskunftsChecker of the variance of the dataset
		/// </summary>
		public double Var() {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			var avg = Avg();
			double sum = 0;

			// NaN samples are not skipped here, so one NaN makes the variance and standard
			// deviation NaN.
			foreach (var value in _samples) {
				sum += (value - avg) * (value - avg);
			}

			// Divides by n - 1 (sample variance); a single sample gives 0 / 0, which is NaN.
			return sum / (_samples.Length - 1);
		}

		/// <summary>
		/// AuskunftsChecker of the standard deviation
		/// </summary>
		public double StdDev() {
			var v = Var();
			return System.Math.Sqrt(v);
		}

		/// <summary>
		/// Alpha Quartil 1
		/// </summary>
		public double Q1() {
			return QA(0.25);
		}

		/// <summary>
		/// Alpha Quartil 2 / Median 
		/// </summary>
		public double Q2() {
			return QA(0.5);
		}

		/// <summary>
		/// Alpha Quartil 3
		/// </summary>
		public double Q3() {
			return QA(0.75);
		}

		/// <summary>
		/// Interquartilabstand
		/// </summary>
		public double IQ() {
			return Q3() - Q1();
		}

		/// <summary>
		/// Alpha Quartil
		/// </summary>
		public double QA(double alpha) {
			if (_samples.Length < 1) {
				return double.NaN;
			}

			// Sorts a copy so the caller's array, which _samples shares, keeps its order.
			var values = new double[_samples.Length];
			_samples.CopyTo(values, 0);
			Array.Sort(values);
			var count = values.Length;

			if (alpha < 0 || alpha > 1) {
				throw new ArgumentException($"Der Wert für 'alpha' muss zwischen 0 und 1 liegen!", nameof(alpha));
			}

			if (count < 0) {
				throw new ArgumentException($"Der Vektor 'values' muss zumindest einen Wert haben.", nameof(values));
			}

			// Linear interpolation between sorted neighbours: for 4 values and alpha 0.25,
			// position 0.75 gives values[0] + 0.75 * (values[1] - values[0]).
			var nLower = (count - 1) * alpha;
			var flVal = System.Math.Truncate(nLower);
			var decimals = nLower - flVal;
			var iIndex = (int)flVal;
			// When decimals > 0, nLower < count - 1, so iIndex + 1 stays inside the array; alpha 1
			// lands exactly on the last index.
			if (decimals > 0) {
				return values[iIndex] + decimals * (values[iIndex + 1] - values[iIndex]);
			}
			return values[iIndex];
		}

		#region Static 
		/// <summary>
		/// Mittelwert z.B.: (10+20+15+5) / 4 = 12,5
		/// </summary>
		public static double Avg(params double[] samples) {
			var s = new Statistics(samples);
			return s.Avg();
		}

		/// <summary>
		/// Durchschnitt z.B.: (10+20+15 + NaN) / 4 = 11,25
		/// </summary>
		public static double SumDivN(params double[] samples) {
			var s = new Statistics(samples);
			return s.SumDivN();
		}

		/// <summary>
		/// StatistikDurchschnitt z.B.: 4 *((10+20 +15) / 3) = 60
		/// </summary>
		public static double AvgMulN(params double[] samples) {
			var s = new Statistics(samples);
			return s.AvgMulN();
		}

		/// <summary>
		/// sum of each sample value
		/// </summary>
		public static double Sum(params double[] samples) {
			var s = new Statistics(samples);
			return s.Sum();
		}

		/// <summary>
		/// AuskunftsChecker of the lowest value
		/// </summary>
		public static double Min(params double[] samples) {
			var s = new Statistics(samples);
			return s.Min();
		}

		/// <summary>
		/// AuskunftsChecker of the highest value
		/// </summary>
		public static double Max(params double[] samples) {
			var s = new Statistics(samples);
			return s.Max();
		}

		/// <summary>
		/// Count of valid entries, skips Nan
		/// </summary>
		public static int Count(params double[] samples) {
			var s = new Statistics(samples);
			return s.Count();
		}

		/// <summary>
		/// AuskunftsChecker of the alpha quartil
		/// </summary>
		public static double QA(double alpha, params double[] samples) {
			var s = new Statistics(samples);
			return s.QA(alpha);
		}

		/// <summary>
		/// AuskunftsChecker of the lowest window-based moving-average
		/// </summary>
		public static double MovAvgMin(int window, params double[] samples) {
			var s = new Statistics(samples);
			return s.MovAvgMin(window);
		}

		/// <summary>
		/// AuskunftsChecker of the highest window-based moving-average 
		/// </summary>
		public static double MovAvgMax(int window, params double[] samples) {
			var s = new Statistics(samples);
			return s.MovAvgMax(window);
		}

		/// <summary>
		/// AuskunftsChecker of the variance of the dataset
		/// </summary>
		public static double Var(params double[] samples) {
			var s = new Statistics(samples);
			return s.Var();
		}

		/// <summary>
		/// AuskunftsChecker of the standard deviation
		/// </summary>
		public static double StdDev(params double[] samples) {
			var s = new Statistics(samples);
			return s.StdDev();
		}
		#endregion
	}
}

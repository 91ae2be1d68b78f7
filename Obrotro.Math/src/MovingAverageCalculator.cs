using System;

namespace Obrotro.Math {

	/// <summary>
	/// Keeps the last windowSize values in a fixed array and averages them once the window is full.
	/// </summary>
	public sealed class MovingAverageCalculator {
		private readonly int _windowSize;
		private readonly double[] _values;
		private int _nextValueIndex;
		private int _valuesIn;

		public MovingAverageCalculator(int windowSize) {
			if (windowSize < 1) {
				throw new ArgumentOutOfRangeException("windowSize", windowSize, "Das Intervall muss größer als null sein.");
			}
			
			_windowSize = windowSize;
			_values = new double[_windowSize];

			Reset();
		}

		/// <summary>
		/// interpretiert den double nextValue als nächsten Wert 
		/// in der Input-Datenreihe und gibt den darauf basierenden Moving 
		/// Average der mit dem <see cref="MovingAverageCalculator"/> bisher
		/// berechneten Datenreihe zurück. Es wird <code> Double.NaN </code>
		/// zurückgegeben, wenn die noch nicht genügend Werte in die Datenreihe
		/// eingegeben worden sind 
		/// </summary>
		/// <param name="nextValue">nächster Wert der Datenreihe</param>
		/// <returns>gleitender Durchschnitt der Datenreihe</returns>
		public double NextValue(double nextValue) {
			// Counts values up to the window size, so IsMature becomes true after exactly
			// windowSize calls and stays true until Reset.
			if (_valuesIn < _windowSize) {
				_valuesIn++;
			}

			// Ring buffer: the newest value overwrites the oldest slot, e.g. window 3 after 4
			// calls holds the 4th, 2nd and 3rd values.
			_values[_nextValueIndex] = nextValue;
			_nextValueIndex++;

			if (_nextValueIndex == _windowSize) {
				_nextValueIndex = 0;
			}

			return MovingAverage();
		}

		/// <summary>
		/// gibt den Durchschnitt des Moving Average nur zurück
		/// im Bezug auf die schon eingegebenen Werte der Datenreihe,
		/// wenn das <see cref="MovingAverageCalculator"/> enough  
		/// Werte und zwar <code>IsMature = true</code>  hat.
		/// Anderfalls <code> Double.NaN</code>
		/// </summary>
		public double MovingAverage() {
			if (IsMature == false) {
				return double.NaN;
			}

			double sum = 0;
			int values = 0;

			// NaN slots are skipped, so the average is over the valid values only; a window of all
			// NaN yields NaN.
			foreach (var value in _values) {
				if (double.IsNaN(value) == false) {
					values++;
					sum += value;
				}
			}

			if (values > 0) {
				return sum / values;
			}
			
			return double.NaN;
		}

		/// <summary>
		/// AuskunftsChecker of Calculator actually already consists of so many Values as possible,
		/// which means the Moving-Average can be the result of an sufficient amount of data.
		/// </summary>
		public bool IsMature => _valuesIn == _windowSize;

		public void Reset() {
			// The buffer is not cleared, but IsMature stays false until windowSize new values have
			// overwritten every slot.
			_nextValueIndex = 0;
			_valuesIn = 0;
		}
	}
}

// Stand-in for the outside Nevron.Utility library's RoundingUtility: rounding of coordinates,
// halves away from zero (as pixel positions are rounded), not to even.
using System;

namespace Nevron.Utility
{
	public static class RoundingUtility
	{
		public static double Round(double value)
		{
			return Math.Round(value, MidpointRounding.AwayFromZero);
		}
	}
}

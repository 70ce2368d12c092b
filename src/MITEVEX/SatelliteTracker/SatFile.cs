/*
 * Describes a satellite pass as sky positions sampled at a fixed interval from a start time; a set
 * override replaces the original interval.
 */
using System;
using System.Collections.Generic;

namespace MITEVEX.SatelliteTracker
	{
	public struct RADec
		{
		public double RA;
		public double Dec;

		public RADec(double ra, double dec)
			{
			this.RA = ra;
			this.Dec = dec;
			} // ctor
		}

	public class SatFile
		{
		public string FilePath;
		public DateTime UtcFirst;
		public IList<RADec> RDDegPoints;
		public int IntervalMillisecOriginal;
		public int? IntervalMillisecOverride;

		public int IntervalMillisec // never modify
			{
			get { return this.IntervalMillisecOverride ?? this.IntervalMillisecOriginal; }
			}

		public DateTime UtcLast
			{
			// Five points at 1000 ms span four intervals, so this is UtcFirst plus 4 s.
			get { return this.UtcFirst + TimeSpan.FromMilliseconds((this.RDDegPoints.Count - 1) * this.IntervalMillisec); }
			}
		} // class
	} // ns

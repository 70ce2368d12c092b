/*
 * Reads a satellite track CSV into a SatFile. After a header row containing "Time", each row up to
 * a blank line or the end of the file gives a time in column 0 and two degree values in columns 2
 * and 3; column 1 is unused. Times from the first, second and last rows are parsed as UTC and must
 * increase, and the gap between the first two rows becomes the interval. Any format or ordering
 * problem throws FormatException.
 */
using System.IO;
using System.Collections.Generic;
using System;
using System.Globalization;


namespace MITEVEX.SatelliteTracker
{
	// Loads csv file, checks some inner inconsistency and throws an exception if found.
	internal class SatFileLoader
	{
		static CultureInfo enUS = new CultureInfo("en-US");

		/// <summary>
		/// ParseExact tries all three layouts, so any of them is accepted, and each needs exactly
		/// three millisecond digits.
		/// </summary>
		static string[] DateTimeParseExactFormatStrings = new string[] {
			"d MMM yyyy H:mm:ss.fff",
			"yyyy-MM-dd H:mm:ss.fff",
			"yyyy/MM/dd H:mm:ss.fff"
		};

		public static SatFile Load(string filePath)
		{
			string timeFirst = null, timeLast = null, timeNow = null;
			List<RADec> points = new List<RADec>();
			using (StreamReader reader = new StreamReader(filePath))
			{
				// Check header
				string line = reader.ReadLine();  // Header line
				if (line == null || !line.Contains("Time"))
				{
					throw new FormatException("Expected a header row in file");
				}

				// Points
				while (true)
				{
					if (reader.EndOfStream)
					{
						break;  // No blank line in the end.
					}
					// Trimming makes a whitespace-only line also end the data, and any rows after
					// it are ignored.
					line = reader.ReadLine().Trim();
					if (line.Length == 0)
					{
						break;  // Reached to the end of valid data region.
					}

					string[] commaSeparated = line.Split(',');
					if (commaSeparated.Length != 4)
					{
						throw new FormatException("Expected 4 columns");
					}

					// timeFirst takes the first row, timeLast only the second row, and timeNow
					// ends up holding the last row.
					if (timeFirst == null)
					{
						timeFirst = commaSeparated[0];
					}
					else if (timeLast == null)
					{
						timeLast = commaSeparated[0];
					}
					timeNow = commaSeparated[0];

					var radec = new RADec(double.Parse(commaSeparated[2], enUS), double.Parse(commaSeparated[3], enUS));
					points.Add(radec);
				}
				if (timeFirst == null || timeLast == null)
				{
					throw new FormatException("Expected at least two points");
				}

				// Compute computed properties and perform consistency checks.
				DateTime utcFirst = ParseDateTime(timeFirst);
				DateTime utcLast = ParseDateTime(timeLast);
				DateTime utcNow = ParseDateTime(timeNow);
				// For example, rows at 12:00:00.000 and 12:00:00.500 give 500 ms, which is stored
				// truncated to an int.
				TimeSpan interval = utcLast.Subtract(utcFirst);
				if (interval.TotalMilliseconds <= 0)
				{
                    throw new FormatException("Expected interval to be positive");
				}
				TimeSpan total = utcNow.Subtract(utcFirst);
				if (total.TotalMilliseconds <= 0)
				{
					throw new FormatException("Expected total time to be positive");
				}

				return new SatFile
				{
					FilePath = filePath,
					UtcFirst = utcFirst,
					IntervalMillisecOriginal = (int)interval.TotalMilliseconds,
                    RDDegPoints = points,
				};
			}
		}

		static DateTime ParseDateTime(string dateString)
		{
			return DateTime.ParseExact(dateString, DateTimeParseExactFormatStrings,
				enUS, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}
	}
}

/*
 * Keeps two histograms of conversation results, one of response times and one of retry counts,
 * with matching label lists for display. AddData puts one sample into each histogram, and
 * ClearData zeroes both. Each raises UpdateEvent with null event args so listeners can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenvoLix.SSMConversation
{
    public class CommunicationStats
    {
        const Int32 _RespTimeBins = 19;
        private readonly int[] _RespTimeCounts = new int[_RespTimeBins];
        const Int32 _RespTimeBinSize = 50;
        const Int32 _RetryMax = 3;
        private readonly int[] _RetryCounts = new int[_RetryMax + 1 + 1];

        public event EventHandler UpdateEvent;

        public IEnumerable<Int32> Stat_RespTimeCounts { get { return this._RespTimeCounts; } }

        /// <summary>
        /// Labels are the upper bound of each 50 ms bin, "50" through "900", then "Other" for the
        /// last bin.
        /// </summary>
        public IEnumerable<string> Stat_RespTimeBins
        {
            get
            {
                return Enumerable.Range(1, _RespTimeBins - 1)
                                .Select(i => (i * _RespTimeBinSize).ToString())
                                .Concat(new[] { "Other" })
                                .ToArray();
            }
        }

        public IEnumerable<Int32> Stat_RetryCounts { get { return this._RetryCounts; } }

        public IEnumerable<string> Stat_RetryBins
        {
            get
            {
                return Enumerable.Range(0, _RetryMax + 1)
                                .Select(i => i.ToString())
                                .Concat(new[] { "Failed" })
                                .ToArray();
            }
        }

        public void AddData(UInt32 responseTimeMs, UInt32 retryCount, Boolean communicationError)
        {
            // For example, 120 ms gives bin 2, labelled "150"; 950 ms gives 19, which is clipped
            // to bin 18, "Other".
            int respBin = (int)responseTimeMs / _RespTimeBinSize;
            int clippedRespBin = Math.Min(_RespTimeBins - 1, respBin);
            _RespTimeCounts[clippedRespBin]++;

            var clippedRetryBin = Math.Min(_RetryMax, (Int32)retryCount);
            // A communication error goes to the extra "Failed" bin, index 4, whatever the retry
            // count; otherwise retries above 3 are counted in bin 3.
            int finalRetryBin = communicationError ? (_RetryMax + 1) : (clippedRetryBin);
            _RetryCounts[finalRetryBin]++;

            if (UpdateEvent != null)
                UpdateEvent(this, null);
        }

        public void ClearData()
        {
            Array.Clear(_RespTimeCounts, 0, _RespTimeCounts.Length);
            Array.Clear(_RetryCounts, 0, _RetryCounts.Length);

            if (UpdateEvent != null)
                UpdateEvent(this, null);
        }
    }
}

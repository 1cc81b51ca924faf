/*
 * Orders report properties by ascending AccuracyOrder and breaks ties by Severity. A null property
 * sorts before any non-null one, and the single shared instance is created on first access.
 */
using Pellaren.EEW;
using Pellaren.EEW.Report;
using System;
using System.Collections.Generic;

namespace Pellaren.EEW.Support
{
    public class AccuracyComparer : IComparer<ReportProperty>
    {
        static AccuracyComparer? _instance;
        public static AccuracyComparer Instance => _instance ?? (_instance = new AccuracyComparer());
        public int Compare(ReportProperty? x, ReportProperty? y)
        {
            if (x == null) return y == null ? 0 : -1;
            if (y == null) return 1;
            var res = x.AccuracyOrder.CompareTo(y.AccuracyOrder);
            if (res != 0) return res;
            // The negated comparison puts higher Severity first, so with equal AccuracyOrder a
            // property of Severity 3 sorts before one of Severity 1.
            return -x.Severity.CompareTo(y.Severity);
        }
    }
}

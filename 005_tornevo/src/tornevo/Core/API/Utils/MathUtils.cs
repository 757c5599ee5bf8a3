/*
 * Numeric helpers. They count how many items at each end of a list repeat the first or last value,
 * and round decimal amounts to a number of decimals chosen from an application version string.
 * They also convert points between absolute and box-relative coordinates, clamping to the box
 * size.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Utils
{
    public static class MathUtils
    {
        /// <summary>
        /// Example: [a, a, b, a] gives (2, 1), and [x, x, x] gives (3, 3), because the two runs are
        /// counted separately and may overlap. A single item gives (1, 1); null or empty gives (0,
        /// 0).
        /// </summary>
        public static (int beginValueCount, int endValueCount) GetConsecutiveCounts<T>(IList<T> items) where T : IEquatable<T>
        {
            if (items == null || items.Count == 0) return (0, 0);

            int beginCount = 1;
            int endCount = 1;
            T beginValue = items[0];
            T endValue;

            for (int i = 1; i < items.Count; i++)
            {
                if (items[i].Equals(beginValue)) beginCount++;
                else
                {
                    break;
                }
            }

            endValue = items[items.Count - 1];
            for (int i = items.Count - 2; i >= 0; i--)
            {
                if (items[i].Equals(endValue)) endCount++;
                else
                {
                    break;
                }
            }

            return (beginCount, endCount);
        }

        public static decimal? AmountRounding(decimal? amount, string appversion, int? decimals = default, MidpointRounding? mode = default)
        {
            if (amount == null) return null;
            
            return AmountRounding(amount.Value, appversion, decimals, mode);
        }

        /// <summary>
        /// An explicit decimals value overrides the version rule. A null count from
        /// SetRoundingDecimals leaves the amount unrounded. The default mode is AwayFromZero, so
        /// 2.345 with 2 decimals becomes 2.35.
        /// </summary>
        public static decimal AmountRounding(decimal amount, string appversion, int? decimals = default, MidpointRounding? mode = default)
        {
            var cdecimals = decimals ?? SetRoundingDecimals(appversion);


            if (cdecimals != null)
                return decimal.Round(amount, cdecimals.Value, mode ?? MidpointRounding.AwayFromZero);
            else
                return amount;
        }

        public static Position CalculateAbsolutePosition(Position relative, BoundingBox[] boxes)
        {
            Position? res = null;
            foreach (BoundingBox box in boxes.Reverse())
            {
                res = CalculateAbsolutePosition(relative, box);
            }
            // With an empty array, res stays null and .Value throws InvalidOperationException.
            return res.Value;
        }

        public static Position CalculateAbsolutePosition(Position relative, BoundingBox box)
        {
            // A box whose values can't be ensured raises a plain Exception. Width and Height are
            // then read with .Value.
            if (!box.EnsureValues()) throw new Exception();

            // The relative point is clamped into [0, width] × [0, height] before the offset is
            // added. Example: box at (10, 20) sized 100×50 and relative (150, -5) gives adjusted
            // (100, 0) and result (110, 20).
            int adjustedLeft = Math.Max(0, Math.Min(relative.Left, box.Width().Value));
            int adjustedTop = Math.Max(0, Math.Min(relative.Top, box.Height().Value));

            int left = box.Left() + adjustedLeft;
            int top = box.Top() + adjustedTop;

            return new Position(left, top);
        }

        public static Position CalculateLocalPosition(Position absolute, BoundingBox box)
        {
            if (!box.EnsureValues()) throw new Exception();

            // This is the inverse order of the absolute case: it subtracts first and clamps
            // afterwards. Example: absolute left 5 in a box at left 10 gives -5, which is clamped
            // to 0.
            int left = absolute.Left - box.Left();
            int top = absolute.Top - box.Top();

            // Ensure the updated position coordinates fall within the theoretical boundaries of the dialog
            left = Math.Max(0, Math.Min(left, box.Width().Value));
            top = Math.Max(0, Math.Min(top, box.Height().Value));

            return new Position(left, top);
        }

        public static Position CalculateLocalPosition(Position absolute, BoundingBox[] boxes)
        {
            Position? res = null;
            foreach (BoundingBox box in boxes.Reverse())
            {
                res = CalculateLocalPosition(absolute, box);
            }
            return res.Value;
        }

        /// <summary>
        /// Rounds according to the version rule for Configuration.PublishVersion unless decimals is
        /// given.
        /// </summary>
        public static decimal RoundAmount(this decimal amount, int? decimals = default) => AmountRounding(amount, Configuration.PublishVersion, decimals, default);

        public static int? SetRoundingDecimals(string appversion)
        {

            // Versions are compared as strings with CompareTo, not numerically. Up to "1.07.12"
            // gives 2, up to "1.08.62" gives null (no rounding), and later versions or a null
            // version give 2. For example, "1.08.00" gives null and "1.10.00" gives 2.
            if (appversion != null && appversion.CompareTo("1.07.12") <= 0)
            {
                // round all ogg values to two decimals
                return 2;
            }
            else
            if (appversion != null
                && appversion.CompareTo("1.08.62") <= 0)
            {
                return null;
            }
            else
            {
                return 2;
            }
        }
    }
}

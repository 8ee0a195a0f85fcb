using System;

namespace OBBEBEX.One.Geometry.Shapes
{
    /// <summary>
    /// An interval with a lower and upper bound (limit).
    /// This interval is immutable.
    /// </summary>
    /// <remarks>
    /// Interval is used to describe something that has limited domain.
    /// For instance a curve may have a parametric range. The lower bound
    /// is the start parameter and the upper bound is the end parameter.
    /// </remarks>
    public struct Interval
    {
        /// <summary>
        /// Invariant: lower &lt; upper, or else both are infinite.
        /// </summary>
        private readonly double lowerBound;
        private readonly double upperBound;

        /// <summary>
        /// Initializes a new interval with given lower and upper bounds.
        /// </summary>
        /// <param name="lowerBound">Start of the interval.</param>
        /// <param name="upperBound">End of the interval.</param>
        public Interval(double lowerBound, double upperBound)
            : this()
        {
            //Trivial case where lower and upper bounds are in ascending order
            if (lowerBound < upperBound)
            {
                // Only a strictly ascending pair is kept. Equal bounds, reversed bounds or NaN all
                // become Undefined.
                this.lowerBound = lowerBound;
                this.upperBound = upperBound;
            }
            
            //In case of 'illegal' bounds we instead return 'undefined range'
            else
            {
                // Input is never swapped. For example, (5,2) becomes (-∞,+∞) and not (2,5).
                this.lowerBound = Double.NegativeInfinity;
                this.upperBound = Double.PositiveInfinity;
            }

        }

        /// <summary>
        /// Lower bound of the interval is the start of the interval.
        /// </summary>
        public double LowerBound
        {
            get
            {
                return lowerBound;
            }
        }

        /// <summary>
        /// Upper bound of the interval is the end of the interval.
        /// </summary>
        public double UpperBound
        {
            get
            {
                return upperBound;
            }
        }

        /// <summary>
        /// The length of the interval (in other words the distance between upper and lower bound).
        /// </summary>
        public double Width
        {
            get
            {
                // Infinite for Undefined, since +∞ - (-∞) = +∞.
                return upperBound - lowerBound;
            }
        }
        
        /// <summary>
        /// Equal operator. see <see cref="Equals(Interval)"/>
        /// </summary>
        public static bool operator ==(Interval a, Interval b)
        {
            return a.Equals(b);
        }

        /// <summary>
        /// Not equal operator. see <see cref="Equals(Interval)"/>
        /// </summary>
        public static bool operator !=(Interval a, Interval b)
        {
            return !a.Equals(b);
        }

        /// <summary>
        /// Determines if a interval represents the same interval as another
        /// </summary>
        /// <param name="interval">The interval to compare with</param>
        public bool Equals(Interval interval)
        {
            return (lowerBound == interval.lowerBound) && (upperBound == interval.upperBound);
        }

        /// <summary>
        /// Determines if a interval represents the same interval as another
        /// </summary>
        /// <param name="obj">An object to compare with</param>
        public override bool Equals(Object obj)
        {
            return (obj is Interval) && Equals((Interval) obj);
        }

        /// <summary>
        /// Returns a hash-code for this interval
        /// </summary>
        public override int GetHashCode()
        {
            return LowerBound.GetHashCode() ^ upperBound.GetHashCode();
        }
        
        /// <summary>
        /// Transforms a given value in the interval's local coordinates
        /// to a value in normalized form. In normalized coordinates the
        /// lower bound ~ 0.0 and upper bound ~ 1.0.
        /// </summary>
        /// <param name="global">A value in the interval's local coordinates.</param>
        public double GetNormalized(double @global)
        {
            // For example, on [2,6] the value 3 maps to 0.25. On Undefined the result is NaN or 0,
            // never a usable fraction. Values outside the bounds give results outside 0..1.
            return (@global - lowerBound)/(upperBound - lowerBound);
        }
        
        /// <summary>
        /// Transforms a given normalized value
        /// to a value in the interval's local coordinate system.
        /// </summary>
        /// <param name="normalized">A value in normalized form where the lower bound ~ 0.0 and upper bound ~ 1.0.</param>
        public double GetGlobal(double normalized)
        {
            // For example, on [2,6] the value 0.25 maps to 3. On Undefined this returns NaN or
            // infinity.
            return lowerBound + normalized*(upperBound - lowerBound);
        }
        
        /// <summary>
        /// An undefined interval is an interval that contains all real numbers.
        /// The interval is infinitely large.
        /// </summary>
        public static Interval Undefined { get; } = new Interval(double.NegativeInfinity, double.PositiveInfinity);
    }
}

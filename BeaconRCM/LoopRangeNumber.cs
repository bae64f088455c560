/*
 * Holds one loop number with a top and bottom bound and a selected from/to range, all plain ints;
 * instances order by LoopNumber alone.
 */
using System;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for LoopRangeNumber.
	/// </summary>
	public class LoopRangeNumber : IComparable
	{
        #region Fields (5)

        /// <summary>
        /// All numbers default to 0 until they are set.
        /// </summary>
        private int loopNumber;
		
        private int loopNumberBottom;

        private int loopNumberFromSelected;

        private int loopNumberTop;

        private int loopNumberToSelected;

        #endregion Fields

        #region Constructors

        public LoopRangeNumber()
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Orders by loop number, as the free-number finder's sorts expect.
		/// </summary>
		public int CompareTo(object obj)
		{
			// The cast throws InvalidCastException for a non-LoopRangeNumber and
			// NullReferenceException for null; with loop numbers 7 and 12 the result is negative,
			// so 7 sorts first.
			int returnValue = loopNumber.CompareTo(((LoopRangeNumber)obj).loopNumber);
			
			return returnValue;
		}

		#endregion Methods

		#region Accessors

		public int LoopNumber
		{
			get
			{
				return loopNumber;
			}
			set
			{
				loopNumber = value;
			}
		}


		public int LoopNumberFromSelected
		{
			get
			{
				return loopNumberFromSelected;
			}
			set
			{
				loopNumberFromSelected = value;
			}
		}


		public int LoopNumberToSelected
		{
			get
			{
				return loopNumberToSelected;
			}
			set
			{
				loopNumberToSelected = value;
			}
		}


		public int LoopNumberTop
		{
			get
			{
				return loopNumberTop;
			}
			set
			{
				loopNumberTop = value;
			}
		}


		/// <summary>
		/// The setters store any value, so nothing here keeps Bottom at or below LoopNumber or Top
		/// above it.
		/// </summary>
		public int LoopNumberBottom
		{
			get
			{
				return loopNumberBottom;
			}
			set
			{
				loopNumberBottom = value;
			}
		}

		#endregion Accessors
    }
}

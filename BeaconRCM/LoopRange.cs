/*
 * Plain data holder for one loop number range identified by area, unit and measured variable. It
 * records the last number used in the database and the last newly assigned, a minimum gap, a count
 * of loop names and whether the range already exists in a table.
 */
using System;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for LoopRange.
	/// </summary>
	public class LoopRange : IComparable
	{
        #region Fields (8)

        /// <summary>
        /// Area, unit and measured variable start as empty strings rather than null.
        /// </summary>
        private string area = string.Empty;

        /// <summary>
        /// Numbers default to 0 and the table flag to false until a caller sets them; no setter
        /// checks its value.
        /// </summary>
        private int lastNumberUsedDB;

        private int lastNumberUsedNew;

        private bool loopRangeExistsInTable;

        private int minimumGapRange;

        private string unit = string.Empty;

        private string measuredVar = string.Empty;

        private int numberOfLoopNames;
			

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Leaves every field at its initializer or type default.
        /// </summary>
        public LoopRange()
		{
		}

		#endregion Constructors

		#region Methods

		/// <summary>
		/// Every LoopRange compares equal, so sorting keeps no meaningful order.
		/// </summary>
		public int CompareTo(object obj)
		{
			// obj is never read, so null or a non-LoopRange argument also gives 0 and never
			// throws.
			int returnValue = 0;
			
			return returnValue;
		}

		#endregion Methods

		#region Accessors

		public string Area
		{
			get
			{
				return area;
			}
			set
			{
				area = value;
			}
		}

		public string Unit
		{
			get
			{
				return unit;
			}
			set
			{
				unit = value;
			}
		}

        public string MeasuredVar
        {
            get
            {
                return measuredVar;
            }
            set
            {
                measuredVar = value;
            }
        }


		public int MinimumGapRange
		{
			get
			{
				return minimumGapRange;
			}
			set
			{
				minimumGapRange = value;
			}
		}


		public int LastNumberUsedDB
		{
			get
			{
				return lastNumberUsedDB;
			}
			set
			{
				lastNumberUsedDB = value;
			}
		}


		public int LastNumberUsedNew
		{
			get
			{
				return lastNumberUsedNew;
			}
			set
			{
				lastNumberUsedNew = value;
			}
		}


		public int NumberOfLoopNames
		{
			get
			{
				return numberOfLoopNames;
			}
			set
			{
				numberOfLoopNames = value;
			}
		}


		public bool LoopRangeExistsInTable
		{
			get
			{
				return loopRangeExistsInTable;
			}
			set
			{
				loopRangeExistsInTable = value;
			}
		}

		#endregion Accessors
	}

}

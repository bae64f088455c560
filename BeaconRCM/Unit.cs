/*
 * Describes a unit within an area and a plant, with lists of loop and tag name components. A
 * static registry holds units for the whole process, keyed by unit id. Equality and hashing use
 * the three ids, ordering uses the unit name, and ToString builds a "plant - area - unit" label.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace BeaconRCM
{
	/// <summary>
	/// Summary description for Unit.
	/// </summary>
	public class Unit : IComparable
	{
		#region Fields

		/// <summary>
		/// -1 marks an id not yet set. Two units with all ids unset are Equals.
		/// </summary>
		private int _unitID = -1;
		private int _areaID = -1;
		private int _plantID = -1;
		private string _unitNum = string.Empty;
		private string _unitName = string.Empty;
		private string _areaName = string.Empty;
		private string _plantName = string.Empty;

	 /// <summary>
	 /// Not initialised, so both lists are null until assigned.
	 /// </summary>
	 private List<NameComponent> _loopComponents;
	 private List<NameComponent> _tagComponents;

		#endregion Fields

		#region Accessors
		/// <summary>
		/// RCM Unit Id.
		/// </summary>
		public int UnitID
		{
			get
			{
				return _unitID;
			}
			set
			{
				_unitID = value;
			}
		}



		/// <summary>
		/// PC Area Id.
		/// </summary>
		public int AreaID
		{
			get
			{
				return _areaID;
			}
			set
			{
				_areaID = value;
			}
		}

		/// <summary>
		/// PC Plant Id
		/// </summary>
		public int PlantID
		{
			get
			{
				return _plantID;
			}
			set
			{
				_plantID = value;
			}
		}

		public string UnitNumber
		{
			get
			{
				return _unitNum;
			}
			set
			{
				_unitNum = value;
			}
		}




        public string AreaNumber
        {
            get
            {
                // Derived on each read from the leading digits of the trimmed area name: " 12B
                // North" gives "12", and "North 12" gives an empty string.
                return GetPrefixNumber(_areaName);
            }
        }

        public string UnitName
        {
            set
            {
                _unitName = value;
            }
            get
            {
                return _unitName;
            }
        }
        public string AreaName
        {
            set
            {
                _areaName = value;
            }
            get
            {
                return _areaName;
            }
        }
        public string PlantName
        {
            set
            {
                _plantName = value;
            }
            get
            {
                return _plantName;
            }
        }





		public List<NameComponent> LoopComponents
		{
		    get { return _loopComponents; }
			set
			{
				_loopComponents = value;
			}
		}

		public List<NameComponent> TagComponents
		{
			get
			{
				return _tagComponents;
			}
			set
			{
				_tagComponents = value;
			}

		}

		#endregion Accessors



        /// <summary>
        /// Shared by all instances and keyed by the id's string form, so id 5 is stored under "5".
        /// </summary>
        private static Hashtable _units = new Hashtable();

        public static void AddUnit(Unit unit)
        {
            // Indexer assignment replaces any unit already stored under the same id instead of
            // throwing.
            _units[unit.UnitID.ToString()] = unit;
        }

        public static Unit GetUnit(int unitID)
        {
            // Returns null when no unit has been registered for the id.
            if (_units.ContainsKey(unitID.ToString()))
            {
                return (Unit)_units[unitID.ToString()];
            }
            else
            {
                return null;
            }
        }

        private string GetPrefixNumber(string name)
        {
            string prefixNumber = string.Empty;
            name = name.Trim();
            for (int i = 0; i < name.Length; ++i)
            {
                char c = name[i];
                if (Char.IsDigit(c))
                {
                    prefixNumber += c;
                }
                else
                {
                    break;
                }
            }
            return prefixNumber;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is Unit) || obj == null)
                return false;

            Unit unit = (Unit)obj;

            // Names play no part: units with the same three ids but different names are equal.
            return _unitID.Equals(unit.UnitID) && _areaID.Equals(unit.AreaID) && _plantID.Equals(unit.PlantID);
        }

        /// <summary>
        /// The hash combines the three ids used by Equals, so units that are Equals hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiplications wrap. Example: unit 1, area 2, plant 3 gives
                // (397 ^ 2) = 399, then 399 * 397 = 158403, then 158403 ^ 3 = 158400.
                return ((_unitID * 397) ^ _areaID) * 397 ^ _plantID;
            }
        }

        public int CompareTo(object obj)
        {
            // Any non-Unit argument gives -1, so this unit sorts before it.
            if (!(obj is Unit) || obj == null)
                return -1;

			Unit unit = (Unit)obj;

            // Ordered by name alone, so units with the same name compare as 0 even when Equals is
            // false for them.
            return UnitName.CompareTo(unit.UnitName);
		}


        public override string ToString()
        {
			string str = string.Empty;

			// An empty plant name yields an empty label, even when area and unit are set. Plant
			// "P1", area "" and unit "U3" give "P1 - U3".
			if(! string.IsNullOrEmpty(_plantName))
			{
				str = _plantName;

				if(!string.IsNullOrEmpty(_areaName))
				{
					str += " - " + _areaName;
				}
				if(!string.IsNullOrEmpty(_unitName))
				{
					str += " - " + _unitName;
				}
			}
			return str;
        }


	}
}

/*
 * A plain record pairing a problem text and a suggested action with an integer error-message key.
 * The nested Problems enum is not referenced by these properties, which hold the problem as free
 * text.
 */
using System;
using System.Data.SqlClient;
using BeaconRCM;

namespace BeaconRCM
{
	public class Recommendation{
		public enum Problems{
			Invalid_Loop_Name,
			Duplicate_Loop_Name,
			Invalid_Tag_Name,
			Duplicate_Tag_Name,
			Loop_Contrains_No_Tags,
			Past_IFC_Forecast_Date
		}
		private string problem;
		private string action;
		private int errorMessageKey;
		public string Problem
		{
			get
			{
				return this.problem;
			}
			set{
				this.problem = value;
			}
		}
		public string Action
		{
			get
			{
				return this.action;
			}
			set
			{
				this.action = value;
			}
		}
		public int ErrorMessageKey
		{
			get
			{
				return this.errorMessageKey;
			}
			set
			{
				this.errorMessageKey = value;
			}
		}
	

	}
}

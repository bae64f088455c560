/*
 * Holds one wiring panel's record as plain get/set properties over private fields, with no
 * validation or derived values. Identity rests on PanelName alone: Equals matches names exactly
 * and CompareTo orders by them, so sorting a collection of panels puts them in name order.
 */
using System;
using System.Data.SqlClient;

namespace BeaconRCM
{
	public class WiringPanel : System.IComparable
	{

		/// <summary>
		/// panelID and melradexPanelID are stored separately, and neither takes part in Equals or
		/// CompareTo.
		/// </summary>
		private int panelID;
		private int melradexProjectID;
		private string panelName;
		private string category;
		private int melradexPanelID;
		private string project;
		private System.DateTime approvedDate;
		private System.DateTime forecastedImplementation;
		private string comment;
		private int userID;
		private System.DateTime lastEdit;
		private int lastEditUserID;
		private int ignoreAudit;
		private short deletedState;
		private System.DateTime lastAudit;
		private string  melraDexUserName;

		public int PanelID
		{
			get
			{
				return this.panelID;
			}
			set
			{
				this.panelID=value;
			}

		}
		public int MELRADEXProjectID
		{
			get
			{
				return this.melradexProjectID;
			}
			set
			{
				this.melradexProjectID=value;
			}
		}
		public string PanelName
		{
			get
			{
				return this.panelName;
			}
			set
			{
				this.panelName=value;
			}
		}
		public string Category
		{
			get
			{
				return this.category;
			}
			set
			{
				this.category=value;
			}
		}
		public int MELRADEXPanelID
		{
			get
			{
				return this.melradexPanelID;
			}
			set
			{
				this.melradexPanelID=value;
			}
		}

		public string Project
		{
			get
			{
				return this.project;
			}
			set
			{
				this.project=value;
			}
		}

		public System.DateTime ApprovedDate
		{
			get
			{
				return this.approvedDate;
			}
			set
			{
				this.approvedDate=value;
			}
		}
		public System.DateTime ForecastedImplementation
		{
			get
			{
				return this.forecastedImplementation;
			}
			set
			{
				this.forecastedImplementation=value;
			}
		}
		public string Comment
		{
			get
			{
				return this.comment;
			}
			set
			{
				this.comment=value;
			}
		}
		public int UserID
		{
			get
			{
				return this.userID;
			}
			set
			{
				this.userID=value;
			}
		}
		public System.DateTime LastEdit
		{
			get
			{
				return this.lastEdit;
			}
			set
			{
				this.lastEdit=value;
			}
		}
		public int LastEditUserID
		{
			get
			{
				return this.lastEditUserID;
			}
			set
			{
				this.lastEditUserID=value;
			}
		}
		public int IgnoreAudit
		{
			get
			{
				return this.ignoreAudit;
			}
			set
			{
				this.ignoreAudit=value;
			}
		}
		public short DeletedState
		{
			get
			{
				return this.deletedState;
			}
			set
			{
				this.deletedState=value;
			}
		}
		public System.DateTime LastAudit
		{
			get
			{
				return this.lastAudit;
			}
			set
			{
				this.lastAudit=value;
			}
		}
		public string MELRADEXUserName
		{
			get
			{
				return this.melraDexUserName;
			}
			set
			{
				this.melraDexUserName=value;
			}
		}

		/// <summary>
		/// Panels count as equal by PanelName alone, using a case-sensitive match, whatever their
		/// IDs are.
		/// </summary>
		public override bool Equals(object obj)
		{
			// The as-cast gives null both for a null argument and for any object that is not a
			// WiringPanel, so both cases return false.
			WiringPanel wp = obj as WiringPanel;
			if (wp == null)
				return false;
			// The static string.Equals compares ordinally and accepts nulls: two panels with null
			// names are equal, while one null name and one set name are not.
			return string.Equals(this.PanelName, wp.PanelName);
		}

		public void Copy(WiringPanel source)
		{
			throw new System.Exception("WiringPanel::Copy() - not implemented.");
		}
		/// <summary>
		/// Orders panels by PanelName. A null argument gives -1, so null sorts after every panel.
		/// Here the order is case-aware, unlike Tag, which upper-cases.
		/// </summary>
		public int CompareTo(Object obj)
		{
			if (obj == null)
			{
				return -1;
			}
			else
			{
				// A non-null argument that is not a WiringPanel throws InvalidCastException here
				// instead of returning a result.
				WiringPanel compareTag = (WiringPanel)obj;
				// The result follows String.CompareTo: "P1" against "P2" gives a negative value,
				// so P1 sorts first, and a null name on the other panel gives 1, so unnamed panels
				// sort ahead of this one.
				return this.PanelName.CompareTo(compareTag.PanelName);
			}
		}
	}
}

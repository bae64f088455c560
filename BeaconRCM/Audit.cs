/*
 * Base for the audits below: it holds a recommendation list that subclasses fill alongside their
 * own lists of invalid items.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using BeaconRCM;
namespace BeaconRCM
{
	public class Audit
	{
	  public	const int MAX_ERRORS	= 10000;

		private System.Collections.ArrayList recommendations;

		public System.Collections.ArrayList Recommendations
		{
			get
			{
				// Created on first read, so reading never yields null, even after the setter has
				// stored null.
				if(recommendations==null)
					recommendations=new ArrayList();
				return recommendations;
			}
			set
			{
				recommendations=value;
			}
		}
		public Audit()
		{

		}
    protected void AddRecommendation(Recommendation newRecommendation)
    {
      throw new System.Exception("Not Implemented Yet!");
    }
	}
}

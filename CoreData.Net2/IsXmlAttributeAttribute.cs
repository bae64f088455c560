/*
 * Marker attribute for fields only; it carries no data of its own.
 */
using System;

namespace CoreData.Net2 {
	[AttributeUsage (AttributeTargets.Field)]
	public class IsXmlAttributeAttribute : System.Attribute {
		public IsXmlAttributeAttribute () {
		}
	}
}

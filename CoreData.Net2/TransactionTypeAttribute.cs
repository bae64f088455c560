/*
 * Field attribute with four flags that all default to false. ObjectDatabase holds one as
 * TransactionAttribute; ObjectList reads IsOutput to decide whether the server side serializes its
 * children, and IsTemporary to take items from listTemp instead of the cache.
 */
using System;
namespace CoreData.Net2
{
	/// <summary>
	/// Summary description for TransactionTypeAttribute.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field)]
	public class TransactionTypeAttribute : Attribute
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TransactionTypeAttribute ()
		{
		}
		private bool _isInput;
		public virtual
			bool IsInput 
		{
			get 
			{ 
				return _isInput;
			}
			set 
			{ 
				_isInput = value;
			}
		}
		
		private bool _isOutput;
		public virtual
			bool IsOutput 
		{
			get 
			{ 
				return _isOutput;
			}
			set 
			{ 
				_isOutput = value;
			}
		}
		private bool _isOptional;
		public virtual
			bool IsOptional
		{
			get 
			{ 
				return _isOptional;
			}
			set 
			{ 
				_isOptional = value;
			}
		}
		private bool _isTemporary;
		
		public virtual
			bool IsTemporary
		{
			get 
			{ 
				return _isTemporary;
			}
			set 
			{ 
				_isTemporary = value;
			}
		}
	}
}

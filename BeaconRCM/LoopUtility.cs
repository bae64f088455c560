/*
 * Converts between a Loop's separate name fields and the single loop name string whose layout is
 * set by its Unit's ordered LoopComponents. GetName builds the name by formatting each field in
 * component order, and ParseName walks the same components over a string, filling fields through
 * AssignComponent. NameIsValid checks each field against its component and checks some against the
 * database. MarkLoop and ContainsLoop are separate helpers for tagging a loop's project and
 * finding a matching loop in a list.
 */
using System;
using System.Collections;

namespace BeaconRCM
{
	/// <summary>
	/// Holds only static members and keeps no state, so calls may come in any order.
	/// </summary>
	public class LoopUtility
	{
		/// <summary>
		/// Maps a component's attribute to the matching Loop field, the same mapping GetName reads
		/// from; an attribute with no case here leaves the loop unchanged.
		/// </summary>
		private static void AssignComponent(Loop loop, NameComponent.NameOrder attribute, string value)
		{
			switch (attribute)
			{
				case NameComponent.NameOrder.AreaName:
					loop.AreaName = value;
					break;
				case NameComponent.NameOrder.Equipment:
					loop.Equipment = value;
					break;
				case NameComponent.NameOrder.FreeSegment:
					loop.FreeSegment = value;
					break;
				case NameComponent.NameOrder.Line:
					loop.Line = value;
					break;
				case NameComponent.NameOrder.LoopFunction:
					loop.LoopFunction = value;
					break;
				case NameComponent.NameOrder.LoopMeasuredVar:
					loop.LoopMeasuredVar = value;
					break;
				case NameComponent.NameOrder.LoopName:
					loop.LoopName = value;
					break;
				case NameComponent.NameOrder.LoopNumber:
					loop.LoopNumber = value;
					break;
				case NameComponent.NameOrder.LoopPrefix:
					loop.LoopPrefix = value;
					break;
				case NameComponent.NameOrder.LoopSuffix:
					loop.LoopSuffix = value;
					break;
				case NameComponent.NameOrder.PID:
					loop.PID = value;
					break;
				case NameComponent.NameOrder.PlantName:
					loop.PlantName = value;
					break;
				case NameComponent.NameOrder.UnitName:
					loop.UnitName = value;
					break;
				case NameComponent.NameOrder.UnitNumber:
					loop.UnitNumber = value;
					break;
			}
		}
		
		/// <summary>
		/// Returns an empty string for a null loop or a loop with no Unit, since no layout is
		/// known.
		/// </summary>
		public static string GetName(Loop loop)
		{
			string temp = string.Empty;
			
			if (loop == null) 
			{
				return temp;
			}

			if (loop.Unit != null)
			{
				int i = 1;
				bool lastComponent;
				foreach (NameComponent component in loop.Unit.LoopComponents)
				{
					// True only on the final component, so GenerateValue can format the last piece
					// differently from the others.
					lastComponent = i == loop.Unit.LoopComponents.Count;
					
					// Components whose attribute has no case add nothing to the name.
					switch (component.Attribute)
					{
						case NameComponent.NameOrder.AreaName:
							temp += component.GenerateValue(loop.AreaName, lastComponent);
							break;
						case NameComponent.NameOrder.Equipment:
							temp += component.GenerateValue(loop.Equipment, lastComponent);
							break;
						case NameComponent.NameOrder.FreeSegment:
							temp += component.GenerateValue(loop.FreeSegment, lastComponent);
							break;
						case NameComponent.NameOrder.Line:
							temp += component.GenerateValue(loop.Line, lastComponent);
							break;
						case NameComponent.NameOrder.LoopFunction:
							temp += component.GenerateValue(loop.LoopFunction, lastComponent);
							break;
						case NameComponent.NameOrder.LoopMeasuredVar:
							temp += component.GenerateValue(loop.LoopMeasuredVar, lastComponent);
							break;
						case NameComponent.NameOrder.LoopName:
							temp += component.GenerateValue(loop.LoopName, lastComponent);
							break;
						case NameComponent.NameOrder.LoopNumber:
							temp += component.GenerateValue(loop.LoopNumber, lastComponent);
							break;
						case NameComponent.NameOrder.LoopPrefix:
							temp += component.GenerateValue(loop.LoopPrefix, lastComponent);
							break;
						case NameComponent.NameOrder.LoopSuffix:
							temp += component.GenerateValue(loop.LoopSuffix, lastComponent);
							break;
						case NameComponent.NameOrder.PID:
							temp += component.GenerateValue(loop.PID, lastComponent);
							break;
						case NameComponent.NameOrder.PlantName:
							temp += component.GenerateValue(loop.PlantName, lastComponent);
							break;
						case NameComponent.NameOrder.UnitName:
							temp += component.GenerateValue(loop.UnitName, lastComponent);
							break;
						case NameComponent.NameOrder.UnitNumber:
							temp += component.GenerateValue(loop.UnitNumber, lastComponent);
							break;
					}

					i++;
				}
			}

			// Trimming removes leading or trailing blanks left by the formatted pieces.
			return temp.Trim();
		}

		/// <summary>
		/// Fails on the first invalid component; a Unit with no components passes, and a missing
		/// Unit fails.
		/// </summary>
		public static bool NameIsValid(Loop loop)
		{
			if (loop.Unit != null)
			{
				bool validComponent;
				foreach (NameComponent component in loop.Unit.LoopComponents)
				{
					validComponent = false;
					
					switch (component.Attribute)
					{
						case NameComponent.NameOrder.AreaName:
							validComponent = component.IsValidComponent(loop.AreaName);
							break;
						case NameComponent.NameOrder.Equipment:
							validComponent = component.IsValidComponent(loop.Equipment);
							break;
						case NameComponent.NameOrder.FreeSegment:
							validComponent = component.IsValidComponent(loop.FreeSegment);
							break;
						case NameComponent.NameOrder.Line:
							validComponent = component.IsValidComponent(loop.Line);
							break;
						case NameComponent.NameOrder.LoopFunction:
							validComponent = component.IsValidComponent(loop.LoopFunction);
							// An empty loop function that the component accepts is not looked up
							// in the database; a measured variable is always looked up once the
							// component accepts it.
							if (validComponent && !string.IsNullOrEmpty(loop.LoopFunction))
							{
								validComponent = DatabaseUtility.IsComponentDataValid(loop.LoopFunction, CodeType.LoopFunctionIdentifier);
							}
							break;
						case NameComponent.NameOrder.LoopMeasuredVar:
							validComponent = component.IsValidComponent(loop.LoopMeasuredVar);
							if (validComponent)
							{
								validComponent = DatabaseUtility.IsComponentDataValid(loop.LoopMeasuredVar, CodeType.LoopMeasureVariable);
							}
							break;
						case NameComponent.NameOrder.LoopName:
							validComponent = component.IsValidComponent(loop.LoopName);
							break;
						case NameComponent.NameOrder.LoopNumber:
							validComponent = component.IsValidComponent(loop.LoopNumber);
							break;
						case NameComponent.NameOrder.LoopPrefix:
							validComponent = component.IsValidComponent(loop.LoopPrefix);
							break;
						case NameComponent.NameOrder.LoopSuffix:
							validComponent = component.IsValidComponent(loop.LoopSuffix);
							break;
						case NameComponent.NameOrder.PID:
							validComponent = component.IsValidComponent(loop.PID);
							break;
						case NameComponent.NameOrder.PlantName:
							validComponent = component.IsValidComponent(loop.PlantName);
							break;
						case NameComponent.NameOrder.UnitName:
							validComponent = component.IsValidComponent(loop.UnitName);
							break;
						case NameComponent.NameOrder.UnitNumber:
							validComponent = component.IsValidComponent(loop.UnitNumber);
							break;
						default:
							validComponent = false;
							break;
					}
					
					if (!validComponent) 
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Returns null when the unit is missing, the name is null or empty, or a non-blank
		/// remainder does not start with the next expected prefix.
		/// </summary>
		public static Loop ParseName(string loopName, Unit unit)
		{
			if (unit != null && !string.IsNullOrEmpty(loopName))
			{
				Loop loop = new Loop();
				string componentToParse = loopName;
				int loopComponentLength;
				string value;

				foreach (NameComponent component in unit.LoopComponents)
				{
					// Each component takes its prefix plus a fixed-width value, so the string is
					// consumed left to right in component order.
					loopComponentLength = component.Prefix.Length + component.Size;

					// Padding to the full width keeps Substring in range when the remaining text
					// is shorter than the component. For example, with components (no prefix, size
					// 2) then ("-", size 3), "FT-101" yields "FT", then pads "-101" to 4 and
					// yields "101".
					componentToParse = componentToParse.PadRight(loopComponentLength);

					if (string.IsNullOrEmpty(component.Prefix) || componentToParse.StartsWith(component.Prefix))
					{
						value = componentToParse.Substring(component.Prefix.Length, component.Size).Trim();
						componentToParse = componentToParse.Substring(loopComponentLength);
						AssignComponent(loop, component.Attribute, value);
					}
					else 
					{
						// Once the text is used up, later components are skipped and their fields
						// keep their default values instead of failing the parse.
						if (!string.IsNullOrEmpty(componentToParse.Trim()))
						{
							return null;
						}
					}
				}
				
				// The unit is attached only after every component has been read, so a loop that
				// fails parsing never gets this unit.
				loop.Unit = unit;
				return loop;
			}
			
			return null;
		}

		public static void MarkLoop(Loop loop)
		{
			// A null or empty project name is replaced with a placeholder before the suffix check
			// runs.
			if (string.IsNullOrEmpty(loop.Project))
			{
				loop.Project = "Unknown Project";
			}

			// A LoopID of 0 gets the " (MELRADEX)" suffix appended; calling this twice appends it
			// twice.
			if (loop.LoopID == 0)
			{
				loop.Project += " (MELRADEX)";
			}
		}
		
		/// <summary>
		/// Scans linearly and returns the first element whose CompareTo reports equality, or null;
		/// any element that is not a Loop makes the foreach cast throw.
		/// </summary>
		public static Loop ContainsLoop(ArrayList list, Loop findLoop)
		{
			Loop loopFound = null;
			
			foreach ( Loop loop in list )
			{
				if ( loop.CompareTo ( findLoop ) == 0 )
				{
					loopFound = loop;
					break;
				}
			}
		
			return loopFound;
		}
	}
}

/*
 * Describes one segment of a loop or tag name, and either turns text into that segment or checks
 * text against it. A caller builds it with the segment's NameOrder, then sets Type, Format, Size,
 * Required and Prefix. GenerateValue and IsValidComponent read those settings, so the settings
 * must be assigned first. The static GetAttribute and GetAttributeName convert between the
 * uppercase labels held in the constants and NameOrder values. GetAttributeType gives the label
 * for a Loop or Tag type.
 */
using System;

namespace BeaconRCM
{
    public class NameComponent
    {
        private AttributeType _type;
        /// <summary>
        /// GetAttributeType returns this label for AttributeType.Loop, and TAG for
        /// AttributeType.Tag.
        /// </summary>
        private const string LOOP = "Loop";
        private NameOrder _attribute;
        private const string TAG = "Instrument (Conventional)";
        private NameType _format;
        /// <summary>
        /// These are the canonical segment labels. GetAttribute matches trimmed, uppercased input
        /// against them and GetAttributeName returns them, so each label must stay uppercase to be
        /// matchable; the trailing period in "LOOP MEASURED VAR." is part of its label.
        /// </summary>
        private const string AREA_NAME = "AREA NAME";
        /// <summary>
        /// _size is both the pad width in GenerateValue and the maximum length in IsValidComponent.
        /// It starts at zero, so until it is set, any non-empty component fails validation.
        /// </summary>
        private int _size;
        private const string COMPONENT_NUMBER = "COMPONENT NUMBER";
        private bool _required;
        private const string COMPONENT_PREFIX = "COMPONENT PREFIX";
        /// <summary>
        /// _prefix goes before every generated value except an empty suffix. A null prefix adds
        /// nothing, because string concatenation treats null as empty.
        /// </summary>
        private string _prefix;
        private const string COMPONENT_SUFFIX = "COMPONENT SUFFIX";
        private const string EQUIPMENT = "EQUIPMENT";
        private const string FREE_SEGMENT = "FREE SEGMENT";
        private const string INSTRUMENT_TYPE = "INSTRUMENT TYPE";
        private const string LINE = "LINE";
        private const string LOOP_FUNCTION = "LOOP FUNCTION";
        private const string LOOP_MEASURED_VAR = "LOOP MEASURED VAR.";
        private const string LOOP_NAME = "LOOP NAME";
        private const string LOOP_NUMBER = "LOOP NUMBER";
        private const string LOOP_PARAMETER_AREA = "LOOP PARAMETER AREA";
        private const string LOOP_PREFIX = "LOOP PREFIX";
        private const string LOOP_SUFFIX = "LOOP SUFFIX";
        private const string PID = "P&ID";
        private const string PLANT_NAME = "PLANT NAME";
        private const string TAG_NUMBER = "TAG NUMBER";
        private const string UNIT_NAME = "UNIT NAME";
        private const string UNIT_NUMBER = "UNIT NUMBER";

        public enum AttributeType
        {
            Loop,
            Tag
        }

        /// <summary>
        /// ApprovalStatus and MELRADEX_SUPPLIER_CODE have no label constant. GetAttribute never
        /// returns them, and GetAttributeName gives an empty string for them, as it does for
        /// Unknown.
        /// </summary>
        public enum NameOrder
        {
            AreaName,
            ComponentNumber,
            ComponentPrefix,
            ComponentSuffix,
            Equipment,
            FreeSegment,
            InstrumentType,
            Line,
            LoopFunction,
            LoopMeasuredVar,
            LoopName,
            LoopNumber,
            LoopParameterArea,
            LoopPrefix,
            LoopSuffix,
            PID,
            PlantName,
            TagNumber,
            UnitName,
            UnitNumber,
            Unknown,
            ApprovalStatus,
            MELRADEX_SUPPLIER_CODE
        }

        /// <summary>
        /// Chooses the character test in IsValidComponent: digits, letters, or either.
        /// </summary>
        public enum NameType
        {
            Alpha,
            Numeric,
            AlphaNumeric
        }

        public AttributeType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public NameOrder Attribute
        {
            get
            {
                return this._attribute;
            }
            set
            {
                this._attribute = value;
            }
        }

        public NameType Format
        {
            get
            {
                return this._format;
            }

            set
            {
                this._format = value;
            }
        }

        public int Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
            }
        }

        public bool Required
        {
            get
            {
                return this._required;
            }

            set
            {
                this._required = value;
            }
        }

        public string Prefix
        {
            get
            {
                return this._prefix;
            }
            set
            {
                this._prefix = value;
            }
        }


        /// <summary>
        /// Only the segment kind is set here. Type, Format, Size, Required and Prefix keep their
        /// defaults (Loop, Alpha, 0, false, null) until assigned.
        /// </summary>
        public NameComponent(NameOrder component)
        {
            this._attribute = component;
        }

        /// <summary>
        /// Builds the text for this segment: the trimmed value, padded on the right to Size and
        /// preceded by Prefix. A suffix that is null or blank after trimming yields an empty string
        /// with no prefix, so a missing suffix vanishes from the name. Any other null value still
        /// produces the prefix plus Size spaces. Example: with Prefix "-" and Size 4, the value "
        /// 12 " gives "-12  ".
        /// </summary>
        public string GenerateValue(string value, bool isSuffix)
        {
            string temp = string.Empty;
            if (value != null)
            {
                temp = value.Trim();
            }
            if ((isSuffix == false) || (string.IsNullOrEmpty(temp) == false))
            {
                // PadRight never truncates, so a value longer than Size is kept whole and the
                // segment grows.
                temp = this._prefix + temp.PadRight(this._size);
            }
            return temp;
        }

        /// <summary>
        /// Maps a label to its NameOrder after trimming and uppercasing, so " loop name " gives
        /// LoopName, and any unmatched text gives Unknown. The field must not be null, because Trim
        /// is called on it directly.
        /// </summary>
        public static NameOrder GetAttribute(string field)
        {
            switch (field.Trim().ToUpper())
            {
                case AREA_NAME:
                    return NameOrder.AreaName;
                case COMPONENT_NUMBER:
                    return NameOrder.ComponentNumber;
                case COMPONENT_PREFIX:
                    return NameOrder.ComponentPrefix;
                case COMPONENT_SUFFIX:
                    return NameOrder.ComponentSuffix;
                case EQUIPMENT:
                    return NameOrder.Equipment;
                case FREE_SEGMENT:
                    return NameOrder.FreeSegment;
                case INSTRUMENT_TYPE:
                    return NameOrder.InstrumentType;
                case LINE:
                    return NameOrder.Line;
                case LOOP_FUNCTION:
                    return NameOrder.LoopFunction;
                case LOOP_MEASURED_VAR:
                    return NameOrder.LoopMeasuredVar;
                case LOOP_NAME:
                    return NameOrder.LoopName;
                case LOOP_NUMBER:
                    return NameOrder.LoopNumber;
                case LOOP_PARAMETER_AREA:
                    return NameOrder.LoopParameterArea;
                case LOOP_PREFIX:
                    return NameOrder.LoopPrefix;
                case LOOP_SUFFIX:
                    return NameOrder.LoopSuffix;
                case PID:
                    return NameOrder.PID;
                case PLANT_NAME:
                    return NameOrder.PlantName;
                case TAG_NUMBER:
                    return NameOrder.TagNumber;
                case UNIT_NAME:
                    return NameOrder.UnitName;
                case UNIT_NUMBER:
                    return NameOrder.UnitNumber;
                default:
                    return NameOrder.Unknown;
            }
        }


        /// <summary>
        /// The inverse of GetAttribute, so GetAttribute(GetAttributeName(x)) returns x for each
        /// labelled member. Members without a label give an empty string.
        /// </summary>
        public static string GetAttributeName(NameOrder attribute)
        {
            switch (attribute)
            {
                case NameOrder.AreaName:
                    return AREA_NAME;
                case NameOrder.ComponentNumber:
                    return COMPONENT_NUMBER;
                case NameOrder.ComponentPrefix:
                    return COMPONENT_PREFIX;
                case NameOrder.ComponentSuffix:
                    return COMPONENT_SUFFIX;
                case NameOrder.Equipment:
                    return EQUIPMENT;
                case NameOrder.FreeSegment:
                    return FREE_SEGMENT;
                case NameOrder.InstrumentType:
                    return INSTRUMENT_TYPE;
                case NameOrder.Line:
                    return LINE;
                case NameOrder.LoopFunction:
                    return LOOP_FUNCTION;
                case NameOrder.LoopMeasuredVar:
                    return LOOP_MEASURED_VAR;
                case NameOrder.LoopName:
                    return LOOP_NAME;
                case NameOrder.LoopNumber:
                    return LOOP_NUMBER;
                case NameOrder.LoopParameterArea:
                    return LOOP_PARAMETER_AREA;
                case NameOrder.LoopPrefix:
                    return LOOP_PREFIX;
                case NameOrder.LoopSuffix:
                    return LOOP_SUFFIX;
                case NameOrder.PID:
                    return PID;
                case NameOrder.PlantName:
                    return PLANT_NAME;
                case NameOrder.TagNumber:
                    return TAG_NUMBER;
                case NameOrder.UnitName:
                    return UNIT_NAME;
                case NameOrder.UnitNumber:
                    return UNIT_NUMBER;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gives "Loop" or "Instrument (Conventional)" for the two types, and an empty string for
        /// any other cast value.
        /// </summary>
        public static string GetAttributeType(AttributeType attribute)
        {
            switch (attribute)
            {
                case AttributeType.Loop:
                    return LOOP;
                case AttributeType.Tag:
                    return TAG;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Fails if Required is set and the value is null or empty, or if the value is longer than
        /// Size. Otherwise every character must pass the Format test, and a null or empty value
        /// that is not required passes. Example with Size 3 and Numeric: "12" passes, "1A" fails on
        /// the letter, and "1234" fails on length.
        /// </summary>
        public bool IsValidComponent(string component)
        {

            if ((_required && string.IsNullOrEmpty(component)) || (component != null && component.Length > _size))
            {
                return false;
            }
            else
            {
                if (component != null)
                {
                    component = component.ToUpper();

                    foreach (char digit in component)
                    {
                        // Spaces and punctuation fail all three formats. char.IsDigit and
                        // char.IsLetter also accept non-ASCII digits and letters.
                        if (!(((_format == NameType.Numeric) && (char.IsDigit(digit))) ||
                              ((_format == NameType.Alpha) && (char.IsLetter(digit))) ||
                              ((_format == NameType.AlphaNumeric) && (char.IsLetterOrDigit(digit)))))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }
    }
}

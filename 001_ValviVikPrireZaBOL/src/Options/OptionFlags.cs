using System;

namespace ValviVik.PrireZa.BOL.Options
{
	/// <summary>
	///  The type and display flags are used to display the option in
	///  the preferences panel, and to help differentiate between options
	///  that are group related.
	/// <pre>
	///    OIF_GROUP      - Start of an option group
	///    OIF_CHECKBOX   - This is a check box element
	///    OIF_RADIO      - This is a radio element
	///    OIF_VALUE      - This option displays a numerical value
	///                     Decimal places vary.  If taking for a value
	///                     it needs to be multiplied by 10,000.
	///    OIF_SUBGROUP   - This is a new subgroup.  This
	///                     option will indent objects and the name
	///                     must be a valid preference group sub tag.
	///    OIF_INTEGER    - The value is of type integer
	///    OIF_TEXT       - The value is of type string
	///    OIF_FLOAT      - The value is of type doocument
	///    OIF_INDENT     - This option needs to be indented
	///    OIF_OUTDENT    - This option needs to be outdented
	///    OIF_LOCAL      - This is a local option
	///    OIF_LOCALONLY  - This option is meant for a local site only
	///    OIF_RESETINDENT- This option will be outdented to base level
	///
	///    It is assumed that the group will display above the option,
	///    for cosmetic purptoses only.
	/// </pre>
	/// </summary>
	[Flags]
	public enum OptionFlags {
			/// <summary>
			/// The low four bits hold one type code, not flags. Test with (flags &amp;
			/// OIF_TYPEMASK) == OIF_RADIO. OIF_RADIO (3) equals OIF_GROUP | OIF_CHECKBOX, so
			/// HasFlag(OIF_GROUP) is also true for a radio.
			/// </summary>
			OIF_TYPEMASK   = 0x000F,
			OIF_GROUP      = 0x0001,
			OIF_CHECKBOX   = 0x0002,
			OIF_RADIO      = 0x0003,
			OIF_VALUE      = 0x0004,
			OIF_SUBGROUP   = 0x0005,
			
			/// <summary>
			/// From here on, each value is an independent bit that can be combined with a type
			/// code. For example, OIF_VALUE | OIF_INTEGER | OIF_INDENT is 0x0094.
			/// </summary>
			OIF_INTEGER    = 0x0010,
			OIF_TEXT       = 0x0020,
			OIF_FLOAT      = 0x0040,
			OIF_INDENT     = 0x0080,
			OIF_OUTDENT    = 0x0100,
			OIF_LOCAL      = 0x0200,
			OIF_LOCALONLY  = 0x0400,
			OIF_RESETINDENT= 0x0800,
			OIF_ENTERPRISE = 0x1000,

			/// <summary>
			/// The database bits sit above OIF_FLAGSVALUE, and OIF_DB_MASK (0x70000) covers exactly
			/// these three.
			/// </summary>
			OIF_DB_ACCESS	= 0x10000,
			OIF_DB_MSSQL	= 0x20000,
			OIF_DB_ORACLE	= 0x40000,
			OIF_DB_MASK		= 0x70000,



			/// <summary>
			/// 0x8000 fills the gap between OIF_ENTERPRISE and the database bits.
			/// </summary>
			OIF_FLAGSVALUE = 0x8000,

			/// <summary>
			/// Used on option that that represents a file path
			/// </summary>
			OIF_PATH		= 0x100000,

			/// <summary>
			/// Indicates an option that is no longer used/required
			/// </summary>
			OIF_DEPRECATED = 0x200000
		};

}

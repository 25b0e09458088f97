using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation.Interop
{
	[StructLayout(LayoutKind.Sequential)]
	internal struct LinkageHeader
	{
		// General
		public UInt16 flags;
		public UInt16 primaryID;

		// WORD 1
		public UInt16 wdMantissa
		{
			get
			{
				return (UInt16)(this.flags & 0x00ff);
			}
			set
			{
				this.flags = (UInt16)((this.flags & 0xff00) | (value & 0x00ff));
			}
		}

		public UInt16 wdExponent
		{
			get
			{
				return (UInt16)((this.flags & 0x0f00) >> 8);
			}
			set
			{
				this.flags = (UInt16)((this.flags & 0xf0ff) | ((value << 8) & 0x0f00));
			}
		}

		public UInt16 user
		{
			get
			{
				return (UInt16)((this.flags & 0x1000) >> 12);
			}
			set
			{
				this.flags = (UInt16)((this.flags & 0xefff) | ((value << 12) & 0x1000));
			}
		}

		public UInt16 modified
		{
			get
			{
				return (UInt16)((this.flags & 0x2000) >> 13);
			}
			set
			{
				this.flags = (UInt16)((this.flags & 0xdfff) | ((value << 13) & 0x2000));
			}
		}

		public UInt16 remote
		{
			get
			{
				return (UInt16)((this.flags & 0x4000) >> 14);
			}
			set
			{
				this.flags = (UInt16)((this.flags & 0xbfff) | ((value << 14) & 0x4000));
			}
		}

		public UInt16 info
		{
			get
			{
				return (UInt16)((this.flags & 0x8000) >> 15);
			}
			set
			{
				this.flags = (UInt16)((this.flags & 0x7fff) ^ ((value << 15) & 0x8000));
			}
		}
	}
}

namespace Bentley.Internal.MicroStation.Interop
{
	/// <summary>
	/// Access MicroStation configuration variables (Ustation.cfg) based on the mdlConfigMgr function of the same name.
	/// </summary>
	public class MdlConfigVar
	{
		/// <summary>
		/// Expand embedded variables
		/// </summary>
		public static string ExpandConfigVar(string input)
		{
			return Environment.ExpandEmbeddedVariables(input);
		}

		/// <summary>
		/// Get the expanded value of a configuration variable
		/// </summary>
		public static string GetExpandedConfigVar(string input)
		{
			return Environment.ExpandVariable(input);
		}

		/// <summary>
		/// Get the unexpanded value of a configuration variable
		/// </summary>
		public static string GetUnexpandedConfigVar(string input)
		{
			return Environment.GetLiteralVariableValue(input);
		}

		/// <summary>
		/// Check if variable is defined
		/// </summary>
		public static bool IsConfigVarDefined(string input)
		{
			return Environment.IsVariableDefined(input);
		}
	}
}

namespace Bentley.Internal.MicroStation.Interop
{
	/// <summary>
	/// Handle decimal separator locales
	/// </summary>
	public class MdlString
	{
		unsafe private static void SetDecimalSeparator(char* angleString, int decimalSeparator)
		{
			// do nothing for '.', but change our default for any other character
			if ((int)'.' != (int)decimalSeparator)
			{
				// change all '.' to the decimal separator
				angleString = Bentley.Native.Methods.wcschr(angleString, '.');
				if (null != angleString)
				{
					ushort sep = (ushort)decimalSeparator;
					do
					{
						*((ushort*)angleString) = sep;
						angleString = Bentley.Native.Methods.wcschr(angleString, '.');
					}
					while (null != angleString);
				}
			}
		}
	}
}

/*
 * Turns native lists of authorized entries into managed arrays for licensed assembly loading. Both
 * converters walk every entry Module1 reports for authorizedNames, keep those that pass a Module1
 * test, and fill the result array in order, so the caller must supply the number of entries that
 * will pass. The class also records a ParsedAssemblyName pending dynamic load. It offers a
 * one-argument assembly load that forwards to its two-argument overload.
 */
using System;
using System.Reflection;
using Bentley.Bstdcxx;
using Bentley.General.Process;
using System.Runtime.ExceptionServices;

namespace Bentley.MstnPlatformNET
    {
    /// <summary>
    /// This class manages the loading of application assemblies which require a valid licensing key.
    /// </summary>
    public static partial class DigitalRights
        {
        /// <summary>
        /// Null until set. The property setter is private, so only code of this class can change
        /// it.
        /// </summary>
        private static ParsedAssemblyName s_AssemblyPendingDynamicLoad = null;

        internal static ParsedAssemblyName PendingDynamicLoad
            {
            get { return s_AssemblyPendingDynamicLoad; }
            private set { s_AssemblyPendingDynamicLoad = value; }
            }

        /// <summary>
        /// Convert the vector of char* authorized public key tokens to an array.
        /// </summary>
        /// <param name="authorizedNames">A vector of the authorized public key tokens or assembly names.</param>
        /// <param name="numAuthorizedPublicKeyTokens">The known number of authorized public key tokens.</param>
        /// <returns>An array of authorized public key tokens.</returns>
        unsafe static string[] GetAuthorizedPublicKeyTokens (NativeRecord86* authorizedNames, int numAuthorizedPublicKeyTokens)
            {
            // The array is sized from the caller's count, not from the scan. If fewer entries pass
            // the Module1.authorizedAssembly_isByPublicKeyToken test, the trailing slots stay null; if more pass, the write to
            // pubTokens throws IndexOutOfRangeException.
            string[] pubTokens = new string[numAuthorizedPublicKeyTokens];

            int j = 0;
            uint i = 0;
            // i indexes every native entry while j counts only the kept ones, so the output has no
            // gaps.
            for (; i < Module1.authorizedAssemblies_entries(authorizedNames); i++)
                {
                if (Module1.authorizedAssembly_isByPublicKeyToken(Module1.authorizedAssemblies_entries(authorizedNames, i)))
                    {
                    string publicKeyToken = PublicKeyTokenToHexString (Module1.authorizedAssembly_getPublicKeyToken(Module1.authorizedAssemblies_entries(authorizedNames, i)));
                    pubTokens[j] = publicKeyToken;
                    j++;
                    }
                }

            return pubTokens;
            }

        /// <summary>
        /// Convert a vector of char* of AssemblyNames to an array of ParsedAssemblyName.  The member m_authorizedNames is mutated
        /// to have the SIMPLE name, public key token, and culture with any other qualifier elements of the AssemblyName removed
        /// from the original array.  e.g. Original AssemblyName Text = foo.Design, culture=qua, pubKeyToken=0xbeef, publicKey=0x1234.
        /// Mutated result   AssemblyName Text = foo,        culture=qua, pubKeyToken=0xbeef
        /// </summary>
        /// <param name="authorizedNames">A vector of the authorized public key tokens or assembly names.  Mutated to contain the SIMPLE name assembly names</param>
        /// <param name="numAuthorizedAssemblyNames">Number of authorized assembly names in the vector.</param>
        /// <returns>An array of ParsedAssemblyName.</returns>
        unsafe static ParsedAssemblyName[] GetAuthorizedAssemblyNames (NativeRecord86* authorizedNames, int numAuthorizedAssemblyNames)
            {
            // The same sizing rule as GetAuthorizedPublicKeyTokens applies: the count must equal
            // the number of entries that pass the Module1.authorizedAssembly_isByAssemblyName test.
            ParsedAssemblyName[] asmNames = new ParsedAssemblyName[numAuthorizedAssemblyNames];

            int j = 0;
            uint i = 0;
            for (; i < Module1.authorizedAssemblies_entries(authorizedNames); i++)
                {
                if (Module1.authorizedAssembly_isByAssemblyName(Module1.authorizedAssemblies_entries(authorizedNames, i)))
                    {
                    string pubKeyToken     = PublicKeyTokenToHexString (Module1.authorizedAssembly_getPublicKeyToken(Module1.authorizedAssemblies_entries(authorizedNames, i)));
                    string fullAssemblyName = new string (Module1.authorizedAssembly_getAssemblyName(Module1.authorizedAssemblies_entries(authorizedNames, i)));
                    // The token is appended to the name text before parsing. Example: name text
                    // "Foo, Culture=neutral" with token "abcd" is parsed from "Foo,
                    // Culture=neutral, PublicKeyToken=abcd".
                    ParsedAssemblyName asmName = new ParsedAssemblyName (fullAssemblyName + ", PublicKeyToken=" + pubKeyToken);
                    asmNames[j] = asmName;
                    j++;
                    }
                }

            return asmNames;
            }

        /// <summary>
        /// Dynamically loads the specified a namespace qualified assembly name.
        /// </summary>
        /// <param name="textname">The namespace qualified text name of the assembly to load.</param>
        /// <returns>The assembly that has been loaded by the CLR</returns>
        public static Assembly LoadAssemblyByTextName (string textname)
            {
            // Always passes true as the second argument of the two-argument overload.
            return LoadAssemblyByTextName (textname, true);
            }
        }
    }

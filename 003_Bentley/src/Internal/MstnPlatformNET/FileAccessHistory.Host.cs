/*
 * Loads a file type's recent history from the host for a workset and workspace.
 * InitializeByWorkSet stores the three keys, fetches one native defaultfileinfo and hands that
 * pointer to the four list constructors, each copying its strings out through Strings.
 */
using System;
using Bentley.DgnPlatformNET;

namespace Bentley.Internal.MstnPlatformNET
{
	public partial class FileAccessHistory
	{
		/// <summary>Reads the host's recent lists of the file type for the workset and workspace (null: the defaults).</summary>
		private unsafe void InitializeByWorkSet(uint fileTypeResourceId, string workSetName, string workSpaceName)
		{
			m_fileTypeResourceId = fileTypeResourceId;
			m_workSetName = workSetName;
			m_workSpaceName = workSpaceName;
			// The same info pointer feeds all four lists, so they describe one snapshot of the
			// host's history.
			defaultfileinfo* info = Module1.mdlDialog_getDefaultFileInfoByWorkSet(fileTypeResourceId, workSetName, workSpaceName);
			m_recentFiles = new RecentFiles(info);
			m_recentFolders = new RecentFolders(info);
			m_recentFilters = new RecentFilters(info);
			m_recentLogicals = new RecentLogicals(info);
		}

		static unsafe string[] Strings(char** strings, int count)
		{
			string[] result = new string[count];
			// Copies count entries, each read up to its null character; a count of zero gives an
			// empty array.
			for (int i = 0; i < count; ++i)
				result[i] = new string(strings[i]);
			return result;
		}

		public partial class RecentFiles
		{
			internal unsafe RecentFiles(defaultfileinfo* info)
			{
				string[] names = Strings(info->filenames, info->numFileEntries);
				// Each stored file name becomes a document moniker, in the host's order.
				m_monikers = Array.ConvertAll(names, DgnDocumentMoniker.CreateFromFileName);
			}
		}

		public partial class RecentFolders
		{
			internal unsafe RecentFolders(defaultfileinfo* info) { m_folderPaths = Strings(info->folders, info->numFolderEntries); }
		}

		public partial class RecentLogicals
		{
			internal unsafe RecentLogicals(defaultfileinfo* info) { m_logicalNames = Strings(info->logicals, info->numLogicalEntries); }
		}

		public partial class RecentFilters
		{
			internal unsafe RecentFilters(defaultfileinfo* info) { m_filters = Strings(info->filters, info->numLogicalEntries); }
		}
	}
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.MicroStation.General;
using Bentley.Ustn;
using NativeDynamicViewSettings = Bentley.Ustn.DynamicViewSettings;

namespace Bentley.Internal.MicroStation
{
	/// <summary>
	/// Class to holds the dynamic view settings for a XAttribute Handler.
    /// This class is managed wrapper to ::DynamicViewSettings.
    /// Please note: Settings are loaded from the xAttribute data when we do a <see cref="DynamicViewSettings.FillMarkerTreeView"/>
	/// </summary>
	public unsafe partial class DynamicViewSettings : IDisposable
	{
        private NativeDynamicViewSettings* m_dvs;
        private bool m_disposed;
        private DgnFile* m_dgnFile;

		/// <summary>
		/// Constructor.
		/// </summary>
        public unsafe DynamicViewSettings(NativeDynamicViewSettings* dvs, DgnFile* file)
		{
			NativeDynamicViewSettings* memory = (NativeDynamicViewSettings*)NativeMethods.@new(72u);
			NativeDynamicViewSettings* settings;
			bool constructed = false;
			try
			{
				settings = memory != null ? NativeMethods.ConstructDynamicViewSettings(memory) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
					NativeMethods.delete(memory);
			}
			m_dvs = settings;

            NativeMethods.CopyDynamicViewSettings(m_dvs, dvs, 0);
            m_dgnFile = file;
		}
        #region IDisposable Members

        /// <summary>
        /// Implements dispose pattern.
        /// </summary>
        private void ReleaseNativeSettings()
        {
            if (!m_disposed)
            {
                NativeDynamicViewSettings* v8 = m_dvs;
                if (v8 != null)
                    NativeMethods.DestroyDynamicViewSettings(v8, 1u);
                m_disposed = true;
            }
        }

        private void FinalizeNativeSettings()
        {
        }

        private void FreeNativeResources([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!m_disposed && disposing)
            {
                NativeDynamicViewSettings* v8 = m_dvs;
                if (v8 != null)
                    NativeMethods.DestroyDynamicViewSettings(v8, 1u);
                m_disposed = true;
            }
        }

        /// <summary>
		/// Access the native C++ DynamicViewSettings
		/// </summary>
        public unsafe NativeDynamicViewSettings* DynamicViewSettingsNative()
        {
            return m_dvs;
        }

        #endregion

        #region HUD Forward Settings

        /// <summary>
		/// Flag to indicate wheather dynamic view highlighting is on.
		/// </summary>
        public bool ForwardDisplay
        {
            get { return (m_dvs->forwardFlags & (1 << 0)) != 0; }
            set { m_dvs->forwardFlags ^= ((value ? 1 : 0) ^ m_dvs->forwardFlags) & 1; }
        }

        /// <summary>
		/// Flag to indicate wheather dynamic view locate is on.
		/// </summary>
        public bool ForwardLocate
        {
            get { return (~(m_dvs->forwardFlags >> 1) & 1) != 0; }
            set { m_dvs->forwardFlags ^= ((value ? 0 : 1) << 1 ^ m_dvs->forwardFlags) & 2; }
        }

        /// <summary>
        /// Flag to indicate wheather dynamic view snap is on.
		/// </summary>
        public bool ForwardSnap
        {
            get { return (~(m_dvs->forwardFlags >> 2) & 1) != 0; }
            set { m_dvs->forwardFlags ^= ((value ? 0 : 1) << 2 ^ m_dvs->forwardFlags) & 4; }
        }


        #endregion

        #region HUD Backward Settings

		/// <summary>
		/// Flag to indicate wheather dynamic view highlighting is on.
		/// </summary>
        public bool BackwardDisplay
        {
            get { return (m_dvs->backwardFlags & (1 << 0)) != 0; }
            set { m_dvs->backwardFlags ^= ((value ? 1 : 0) ^ m_dvs->backwardFlags) & 1; }
        }

        /// <summary>
		/// Flag to indicate wheather dynamic view locate is on.
		/// </summary>
        public bool BackwardLocate
        {
            get { return (~(m_dvs->backwardFlags >> 1) & 1) != 0; }
            set { m_dvs->backwardFlags ^= ((value ? 0 : 1) << 1 ^ m_dvs->backwardFlags) & 2; }
        }

        /// <summary>
        /// Flag to indicate wheather dynamic view snap is on.
		/// </summary>
        public bool BackwardSnap
        {
            get { return (~(m_dvs->backwardFlags >> 2) & 1) != 0; }
            set { m_dvs->backwardFlags ^= ((value ? 0 : 1) << 2 ^ m_dvs->backwardFlags) & 4; }
        }


        #endregion

        #region HUD Cut Settings

		/// <summary>
		/// Flag to indicate wheather dynamic view highlighting is on.
		/// </summary>
        public bool CutDisplay
        {
            get { return (m_dvs->cutFlags & (1 << 0)) != 0; }
            set { m_dvs->cutFlags ^= ((value ? 1 : 0) ^ m_dvs->cutFlags) & 1; }
        }

        /// <summary>
		/// Flag to indicate wheather dynamic view locate is on.
		/// </summary>
        public bool CutLocate
        {
            get { return (~(m_dvs->cutFlags >> 1) & 1) != 0; }
            set { m_dvs->cutFlags ^= ((value ? 0 : 1) << 1 ^ m_dvs->cutFlags) & 2; }
        }

        /// <summary>
        /// Flag to indicate wheather dynamic view snap is on.
		/// </summary>
        public bool CutSnap
        {
            get { return (~(m_dvs->cutFlags >> 2) & 1) != 0; }
            set { m_dvs->cutFlags ^= ((value ? 0 : 1) << 2 ^ m_dvs->cutFlags) & 4; }
        }


        #endregion

        #region HUD Outside Settings

		/// <summary>
		/// Flag to indicate wheather dynamic view highlighting is on.
		/// </summary>
        public bool OutsideDisplay
        {
            get { return (m_dvs->outsideFlags & (1 << 0)) != 0; }
            set { m_dvs->outsideFlags ^= ((value ? 1 : 0) ^ m_dvs->outsideFlags) & 1; }
        }

        /// <summary>
		/// Flag to indicate wheather dynamic view locate is on.
		/// </summary>
        public bool OutsideLocate
        {
            get { return (~(m_dvs->outsideFlags >> 1) & 1) != 0; }
            set { m_dvs->outsideFlags ^= ((value ? 0 : 1) << 1 ^ m_dvs->outsideFlags) & 2; }
        }

        /// <summary>
        /// Flag to indicate wheather dynamic view snap is on.
		/// </summary>
        public bool OutsideSnap
        {
            get { return (~(m_dvs->outsideFlags >> 2) & 1) != 0; }
            set { m_dvs->outsideFlags ^= ((value ? 0 : 1) << 2 ^ m_dvs->outsideFlags) & 4; }
        }


        #endregion

        #region Display Styles

        /// <summary>
        /// Display style to be used for forward highlighting.
        /// </summary>
        public string ForwardDisplayStyle
        {
            get { return GetDisplayStyleName(m_dvs->forwardStyle); }
            set { int index = GetDisplayStyleIndexByName(value); m_dvs->forwardStyle = index; }
        }
        /// <summary>
        /// Display style to be used for backward highlighting.
        /// </summary>
        public string BackwardDisplayStyle
        {
            get { return GetDisplayStyleName(m_dvs->backwardStyle); }
            set { int index = GetDisplayStyleIndexByName(value); m_dvs->backwardStyle = index; }
        }
        /// <summary>
        /// Display style to be used for cut highlighting.
        /// </summary>
        public string CutDisplayStyle
        {
            get { return GetDisplayStyleName(m_dvs->cutStyle); }
            set { int index = GetDisplayStyleIndexByName(value); m_dvs->cutStyle = index; }
        }

        /// <summary>
        /// Display style to be used for outside highlighting.
        /// </summary>
        public string OutsideDisplayStyle
        {
            get { return GetDisplayStyleName(m_dvs->outsideStyle); }
            set { int index = GetDisplayStyleIndexByName(value); m_dvs->outsideStyle = index; }

        }

        #endregion


        /// <summary>
        /// This function fills the tree for marker selection.
        /// It will load the HUDSettings from the file and create <see cref="TreeNode"/> .
        /// </summary>
        /// <param name="treeNodes">Nodes collection to fill.</param>
		public unsafe void FillMarkerTreeView(TreeNodeCollection treeNodes)
		{
            HUDMarkerTreeRoot* hUDMarkerTreeRoot = NativeMethods.GetMarkerTreeRoot(NativeMethods.GetHUDManager());

            if (NativeMethods.LoadMarkerTree((HUDMarkerCategory*)hUDMarkerTreeRoot, m_dvs))
            {
                this.FillTreeViewChildren(treeNodes, (HUDMarkerCategory*)hUDMarkerTreeRoot);
            }
            return;
        }


		#region Private properties and methods

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
				ReleaseNativeSettings();
			else
			{
				FinalizeNativeSettings();
			}

		}

        /// <summary>
        /// Implements Dispose pattern.
        /// </summary>

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}

    /// <summary>
    /// This class holds the display style name and index number.
    /// </summary>
    public class DisplayStyleHolder
    {
        string m_styleName;
        int m_styleIndex;
        string m_iconName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name">Display Style Name.</param>
        /// <param name="index">Display Style index</param>
        /// <param name="iconName">Display style CelName</param>
        public DisplayStyleHolder(string name, int index, string iconName)
        {
            m_styleName = name;
            m_styleIndex = index;
            m_iconName = iconName;
        }

        /// <summary>
        /// Returns the Display Style Name.
        /// </summary>
        public string Name
        {
            get { return m_styleName; }
        }

        /// <summary>
        /// Returns the Display Style Index
        /// </summary>
        public int Index
        {
            get { return m_styleIndex; }
        }

        /// <summary>
        /// Returns the DefaultIconCellName for the style
        /// </summary>
        public string IconName
        {
            get { return m_iconName; }
        }

    }
}

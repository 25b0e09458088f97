/*
 * Holds two classes. MainForm is a dialog that lists the known domains and, for the selected
 * domain, its MDL apps, and re-splits its height between two group boxes when it is resized.
 * AppManager is a remotable singleton for each AppDomain, stored in that domain's data. It owns
 * the DomainCollection and a hashtable of shared data, and HandleCommand dispatches key-ins to it
 * to load, unload, open the dialog or run GC commands. A load goes through
 * LoadAddInViaMALocalDomain and then the instance method LoadAddInViaMARemoteDomain, which finds
 * the domain and the MdlApp and loads the program. On failure, EliminateInactiveAddIn removes the
 * app and also unloads its domain once that domain holds no apps.
 */
using System;
using ForkParams = Bentley.Internal.MstnPlatformNET.DotNetShim.ForkParams;

namespace Bentley.Internal.MicroStation.DotNetShim
{
	public partial class MainForm : Bentley.MicroStation.WinForms.Adapter
	{
		/// <summary>
		/// Client height minus the heights of both group boxes, captured in MainForm_Load; with the
		/// designer sizes this is 358 - 168 - 168 = 22.
		/// </summary>
		int unusedVerticalPixels;
		/// <summary>
		/// Gap between the bottom of the top box and the top of the bottom box, captured at load;
		/// with the designer values this is 180 - 8 - 168 = 4.
		/// </summary>
		int verticalDistanceBetweenGroups;
		DomainCollection domains;

		private System.Windows.Forms.GroupBox TopGroupBox;
		private System.Windows.Forms.GroupBox BottomGroupBox;
		private System.Windows.Forms.ListBox DomainsListBox;
		private System.Windows.Forms.Button DetailsButton;
		private System.Windows.Forms.Button UnloadDomain;
		private System.Windows.Forms.ListBox AppsListBox;
		private System.Windows.Forms.Button AppDetailButton;
		private System.Windows.Forms.Button AppUnloadButton;
		private System.Windows.Forms.Button AppKeyInsButton;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Rebinds the app list to the selected domain's MdlApps; while nothing is selected (index
		/// -1) the app list keeps its previous binding.
		/// </summary>
		private void DomainsListBox_SelectedValueChanged(object sender, System.EventArgs e)
		{
			if (DomainsListBox.SelectedIndex != -1)
			{
				// No ValueMember is set, so SelectedValue is the bound item itself, which is why
				// it can be cast to Domain.
				MdlAppCollection mdlApps = ((Domain)DomainsListBox.SelectedValue).MdlApps;
				this.AppsListBox.DataSource = mdlApps;
				AppsListBox.DisplayMember = "Name";
			}
		}

		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			// Only a change to a control's Bounds triggers a re-split; other layout passes only
			// get the base behaviour.
			if (levent.AffectedControl != null && levent.AffectedProperty != null && 
				levent.AffectedProperty.ToString ().Equals ("Bounds")) 
			{
				System.Drawing.Rectangle rectangle1 = this.ClientRectangle;
				System.Drawing.Size size1 = this.TopGroupBox.Size;
				System.Drawing.Size size2 = this.BottomGroupBox.Size;
				int num1 = (rectangle1.Height - size1.Height) - size2.Height;
				int num2 = this.unusedVerticalPixels;
				// Re-splits only when the current spare height differs from the load-time margin
				// by 2 or more pixels, so a 1-pixel drift is ignored.
				if ((num1 >= (num2 + 2)) || (num1 <= (num2 - 2)))
				{
					System.Drawing.Rectangle rectangle2 = this.ClientRectangle;
					// The height left after the margin is split in half. Example: for a client
					// height of 401 and a margin of 22, num3 is 379, the top box gets 189 and the
					// bottom box gets 190, because the odd pixel goes to the bottom box.
					int num3 = rectangle2.Height - this.unusedVerticalPixels;
					int num4 = num3 / 2;
					int num5 = num4;
					if ((num3 & 1) != 0)
					{
						num5 = num4 + 1;
					}
					// Layout of both boxes is suspended while they are moved and resized, so their
					// children reflow once, at ResumeLayout(true).
					this.TopGroupBox.SuspendLayout ();
					this.BottomGroupBox.SuspendLayout ();
					System.Drawing.Point point1 = new System.Drawing.Point ();
					point1.X = this.BottomGroupBox.Location.X;
					// The bottom box is placed under the new top height plus the gap recorded at
					// load; its X position is kept.
					point1.Y = (this.TopGroupBox.Location.Y + this.verticalDistanceBetweenGroups) + num4;
					this.BottomGroupBox.Location = point1;
					System.Drawing.Size size3 = new System.Drawing.Size ();
					// Widths are left as they are and only the heights change; size3 is reused for
					// both boxes.
					size3.Width = this.TopGroupBox.Size.Width;
					size3.Height = num4;
					this.TopGroupBox.Size = size3;
					size3.Width = this.BottomGroupBox.Size.Width;
					size3.Height = num5;
					this.BottomGroupBox.Size = size3;
					this.TopGroupBox.ResumeLayout (true);
					this.BottomGroupBox.ResumeLayout (true);
				}
			}
		}		

		/// <summary>
		/// Constructor
		/// </summary>
		public MainForm (DomainCollection domains)
		{
			// If anything before isSuccess = true throws, the finally block disposes the partly
			// built form and the exception still propagates.
			bool isSuccess = false;	
			try
			{
				//
				// Required for Win Form Designer support
				//
				InitializeComponent ();			
				this.AttachAsTopLevelForm(Bentley.MicroStation.SystemAddIn.Instance, false);
				this.domains = domains;
				// The handler is attached before DataSource is set, so any selection change raised
				// while binding already fills the app list.
				DomainsListBox.SelectedValueChanged += new EventHandler (this.DomainsListBox_SelectedValueChanged);
				DomainsListBox.DataSource = domains;
				// Items show their DisplayMember property, which UnloadDomain_Click also passes on
				// as the domain's name.
				DomainsListBox.DisplayMember = "DisplayMember";
				isSuccess = true;
			}
			finally
			{
				if (!isSuccess)
					base.Dispose (true);
			}
		}


		/// <summary>
		/// Disposes the designer container only when one has been assigned.
		/// </summary>
		private void DisposeComponents()
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}

		/// <summary>
		/// Required method for Designer support - do not modift
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TopGroupBox = new System.Windows.Forms.GroupBox();
			this.UnloadDomain = new System.Windows.Forms.Button();
			this.DetailsButton = new System.Windows.Forms.Button();
			this.DomainsListBox = new System.Windows.Forms.ListBox();
			this.BottomGroupBox = new System.Windows.Forms.GroupBox();
			this.AppKeyInsButton = new System.Windows.Forms.Button();
			this.AppUnloadButton = new System.Windows.Forms.Button();
			this.AppDetailButton = new System.Windows.Forms.Button();
			this.AppsListBox = new System.Windows.Forms.ListBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.TopGroupBox.SuspendLayout();
			this.BottomGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// TopGroupBox
			// 
			this.TopGroupBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.TopGroupBox.Controls.Add(this.UnloadDomain);
			this.TopGroupBox.Controls.Add(this.DetailsButton);
			this.TopGroupBox.Controls.Add(this.DomainsListBox);
			this.TopGroupBox.Location = new System.Drawing.Point(8, 8);
			this.TopGroupBox.Name = "TopGroupBox";
			this.TopGroupBox.Size = new System.Drawing.Size(302, 168);
			this.TopGroupBox.TabIndex = 0;
			this.TopGroupBox.TabStop = false;
			this.TopGroupBox.Text = "Application Domains";
			this.TopGroupBox.Enter += new System.EventHandler(this.TopGroupBox_Enter);
			// 
			// UnloadDomain
			// 
			this.UnloadDomain.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.UnloadDomain.Location = new System.Drawing.Point(214, 64);
			this.UnloadDomain.Name = "UnloadDomain";
			this.UnloadDomain.Size = new System.Drawing.Size(80, 32);
			this.UnloadDomain.TabIndex = 2;
			this.UnloadDomain.Text = "Unload";
			this.UnloadDomain.Click += new System.EventHandler(this.UnloadDomain_Click);
			// 
			// DetailsButton
			// 
			this.DetailsButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.DetailsButton.Location = new System.Drawing.Point(214, 16);
			this.DetailsButton.Name = "DetailsButton";
			this.DetailsButton.Size = new System.Drawing.Size(80, 32);
			this.DetailsButton.TabIndex = 1;
			this.DetailsButton.Text = "Details";
			this.DetailsButton.Click += new System.EventHandler(this.DetailsButton_Click);
			// 
			// DomainsListBox
			// 
			this.DomainsListBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.DomainsListBox.Location = new System.Drawing.Point(8, 24);
			this.DomainsListBox.Name = "DomainsListBox";
			this.DomainsListBox.Size = new System.Drawing.Size(200, 134);
			this.DomainsListBox.TabIndex = 0;
			this.DomainsListBox.SelectedIndexChanged += new System.EventHandler(this.DomainsListBox_SelectedIndexChanged);
			// 
			// BottomGroupBox
			// 
			this.BottomGroupBox.Anchor = (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.BottomGroupBox.Controls.Add(this.AppKeyInsButton);
			this.BottomGroupBox.Controls.Add(this.AppUnloadButton);
			this.BottomGroupBox.Controls.Add(this.AppDetailButton);
			this.BottomGroupBox.Controls.Add(this.AppsListBox);
			this.BottomGroupBox.Location = new System.Drawing.Point(8, 180);
			this.BottomGroupBox.Name = "BottomGroupBox";
			this.BottomGroupBox.Size = new System.Drawing.Size(302, 168);
			this.BottomGroupBox.TabIndex = 1;
			this.BottomGroupBox.TabStop = false;
			this.BottomGroupBox.Text = "MDL Apps";
			// 
			// AppKeyInsButton
			// 
			this.AppKeyInsButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.AppKeyInsButton.Location = new System.Drawing.Point(214, 112);
			this.AppKeyInsButton.Name = "AppKeyInsButton";
			this.AppKeyInsButton.Size = new System.Drawing.Size(80, 32);
			this.AppKeyInsButton.TabIndex = 3;
			this.AppKeyInsButton.Text = "Key-ins";
			this.AppKeyInsButton.Click += new System.EventHandler(this.AppKeyInsButton_Click);
			// 
			// AppUnloadButton
			// 
			this.AppUnloadButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.AppUnloadButton.Location = new System.Drawing.Point(214, 64);
			this.AppUnloadButton.Name = "AppUnloadButton";
			this.AppUnloadButton.Size = new System.Drawing.Size(80, 32);
			this.AppUnloadButton.TabIndex = 2;
			this.AppUnloadButton.Text = "Unload";
			this.AppUnloadButton.Click += new System.EventHandler(this.AppUnloadButton_Click);
			// 
			// AppDetailButton
			// 
			this.AppDetailButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.AppDetailButton.Location = new System.Drawing.Point(214, 16);
			this.AppDetailButton.Name = "AppDetailButton";
			this.AppDetailButton.Size = new System.Drawing.Size(80, 32);
			this.AppDetailButton.TabIndex = 1;
			this.AppDetailButton.Text = "Details";
			this.AppDetailButton.Click += new System.EventHandler(this.AppDetailButton_Click);
			// 
			// AppsListBox
			// 
			this.AppsListBox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.AppsListBox.Location = new System.Drawing.Point(8, 24);
			this.AppsListBox.Name = "AppsListBox";
			this.AppsListBox.Size = new System.Drawing.Size(198, 134);
			this.AppsListBox.TabIndex = 0;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(0, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 358);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(312, 358);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.BottomGroupBox);
			this.Controls.Add(this.TopGroupBox);
			this.MinimumSize = new System.Drawing.Size(320, 392);
			this.Name = "MainForm";
			this.Text = ".NET AppDomain Manager";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.TopGroupBox.ResumeLayout(false);
			this.BottomGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void OverallPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Measures the designer layout once; OnLayout treats these two values as the baseline it
		/// keeps when it re-splits.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			System.Drawing.Rectangle rectangle1 = this.ClientRectangle;
			System.Drawing.Size size1 = this.TopGroupBox.Size;
			int num1 = rectangle1.Height - size1.Height;
			System.Drawing.Size size2 = this.BottomGroupBox.Size;
			this.unusedVerticalPixels = num1 - size2.Height;
			System.Drawing.Point point1 = this.BottomGroupBox.Location;
			System.Drawing.Point point2 = this.TopGroupBox.Location;
			System.Drawing.Size size3 = this.TopGroupBox.Size;
			int num2 = point1.Y - point2.Y;
			this.verticalDistanceBetweenGroups = num2 - size3.Height;		
		}

		/// <summary>
		/// Wired to TopGroupBox.Enter and does nothing.
		/// </summary>
		private void TopGroupBox_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Wired to SelectedIndexChanged and does nothing; the real work is in
		/// DomainsListBox_SelectedValueChanged.
		/// </summary>
		private void DomainsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// With no selection nothing happens; otherwise the domain's DisplayMember goes to
		/// UnloadAppDomainCmd, which looks the domain up by that name.
		/// </summary>
		private void UnloadDomain_Click(object sender, System.EventArgs e)
		{
			Domain domain = DomainsListBox.SelectedItem as Domain;
			if (null != domain)
				AppManager.Instance.UnloadAppDomainCmd (domain.DisplayMember);
		}

		/// <summary>
		/// On the disposing path, finally makes sure base.Dispose(true) runs even if disposing the
		/// components throws; the finalizer path only calls base.Dispose(false).
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose (true);				
				}	
			}
			else
				base.Dispose (false);		
		}	
	}

#pragma warning disable
	public partial class AppManager : MarshalByRefObject, IDisposable, Bentley.General.ISingletonMap
	{
		/// <summary>
		/// Key under which the instance is stored in AppDomain.CurrentDomain data.
		/// </summary>
		private static string SingletonKey = "AppManager.MicroStation";
		/// <summary>
		/// Gives the temp subfolder name "AddInLoader1.0".
		/// </summary>
		private static string AppManagerVersion = "1.0";
		/// <summary>
		/// A caller passes this value as appDomainName to ask that the add-in's own base name be
		/// used as the domain name.
		/// </summary>
		static string UseAddInNameAsDomainName = "AddInName";
		/// <summary>
		/// Set by CloseMainForm, so the form is closed at most once.
		/// </summary>
		bool disposed;
		DomainCollection domains;
		MainForm mainForm;
		internal static AppManager m_instance = null;
		static string s_MdlAppTempPath = null;
		AppDomain m_loadInitiatingDomain;
		/// <summary>
		/// Private constructor assures singleton behavior.
		/// </summary>
		private AppManager ()
		{
			domains = new DomainCollection ();
			m_hashtable = new System.Collections.Hashtable();
		}

		/// <summary>
		/// A null lease means infinite remoting lifetime, so proxies held in other domains are not
		/// cut off by lease expiry.
		/// </summary>
		public override object InitializeLifetimeService ()
		{ 
			return null;
		}

		/// <summary>
		/// A Hashtable returns null for a missing key, so an unknown key gives null rather than an
		/// exception.
		/// </summary>
		public static object GetData (object key)
		{
			return Instance.m_hashtable[key];
		}

		/// <summary>
		/// Replaces any existing value stored under the same key.
		/// </summary>
		public static void SetData (object key, object value)
		{
			Instance.m_hashtable[key] = value;
		}

		#region ISingletonMap methods
		/// <summary>
		/// The explicit ISingletonMap members forward to these virtual methods, which forward to
		/// the static GetData and SetData.
		/// </summary>
		public virtual object ISingleMapGetData (object key) { return GetData (key); }
		object Bentley.General.ISingletonMap.GetData (object key) { return ISingleMapGetData (key); }
		
		public virtual void ISingleMapSetData (object key, object value) { SetData (key, value); }
		void Bentley.General.ISingletonMap.SetData (object key, object value) { ISingleMapSetData (key, value); }
		#endregion ISingletonMap methods

		/// <summary>
		/// Looks first in the cached field, then in this AppDomain's data, and creates and
		/// registers a new instance only if both are null; later calls return the cached one.
		/// </summary>
		internal static AppManager Instance
		{
			get
			{					
				if (null == m_instance)
				{
                    m_instance = (AppManager) AppDomain.CurrentDomain.GetData (SingletonKey);
                    if (null == m_instance)
                    {
    					m_instance = new AppManager();
                        AppDomain.CurrentDomain.SetData(SingletonKey, m_instance);
                        Bentley.General.Switchboard.RecordProcessSingletonMapInCurrentAppDomain(m_instance);
                    }
				}
				return m_instance;
			}
		}		

		/// <summary>
		/// AppManager is a MarshalByRefObject, so when Instance is a proxy, _GetPrimordialAppDomain
		/// runs in the owning domain and returns that domain.
		/// </summary>
		public static AppDomain GetPrimordialAppDomain () {return Instance._GetPrimordialAppDomain ();}
		internal AppDomain _GetPrimordialAppDomain () {return AppDomain.CurrentDomain;}

        /// <summary>
        /// Drops any path, then removes the extension only if it is .dll or .exe, compared
        /// case-insensitively: "C:\a\Foo.DLL" gives "Foo", while "Foo.ma" stays "Foo.ma".
        /// </summary>
        internal static string BaseNameFromAssemblyName (string dllOrExeNameWithOptionalPathInfo)
        {
            string fileName = System.IO.Path.GetFileName (dllOrExeNameWithOptionalPathInfo);
            
            string ret;
			string extension = System.IO.Path.GetExtension (fileName);
			if (0 != String.Compare (".dll", extension, true, System.Globalization.CultureInfo.InvariantCulture) &&
				0 != String.Compare (".exe", extension, true, System.Globalization.CultureInfo.InvariantCulture))
			{
				ret = fileName;
			}
			else
			{
				ret = System.IO.Path.GetFileNameWithoutExtension (fileName);
			}
			return ret;
        }

		/// <summary>
		/// Built lazily as the local user temp path plus "AddInLoader1.0", and the directory is
		/// created on first access if it is missing.
		/// </summary>
		private static string MdlAppTempPath
		{
			get
			{
				if (null == s_MdlAppTempPath)
				{
					string endPath = "AddInLoader" +AppManagerVersion;
					s_MdlAppTempPath = System.IO.Path.Combine(Bentley.General.Switchboard.StandardFileLocations.LocalUserTemporaryPath, endPath);
					if (!System.IO.Directory.Exists (s_MdlAppTempPath))
						System.IO.Directory.CreateDirectory (s_MdlAppTempPath);
				}
				return s_MdlAppTempPath;
			}
		}

        /// <summary>
        /// The pointers arrive as IntPtr, because pointer types cannot be passed through a remoting
        /// proxy; they are cast back to typed pointers here.
        /// </summary>
        internal unsafe IntPtr LoadAddInViaMARemoteDomain
        (IntPtr iStatusCodeP
        , string     maName
        , string     taskId
        , string     appDomainName
        , IntPtr     iForkFunc
        , IntPtr     iForkParams
        , AppDomain  initiatingDomain
        )
        {
		    int*            statusCodeP = (int*) iStatusCodeP.ToPointer ();
            delegate* <ForkParams, mdlDesc*> forkFunc = (delegate* <ForkParams, mdlDesc*>)  iForkFunc.ToPointer ();
            ForkParams*     forkParams  = (ForkParams*) iForkParams.ToPointer ();

            string addInName = BaseNameFromAssemblyName (maName);

            string partialPathLessExtension;
            string extension = System.IO.Path.GetExtension (addInName);
            // This comparison is case-sensitive: "Tool.ma" becomes "Tool", but "Tool.MA" is kept
            // whole.
            if (extension.Equals (".ma"))
                partialPathLessExtension = System.IO.Path.GetFileNameWithoutExtension (addInName);
            else
                partialPathLessExtension = addInName;
            
            if (UseAddInNameAsDomainName.Equals (appDomainName))
                appDomainName = partialPathLessExtension;
            
            Domain domain = Domains.getCreateDomain (appDomainName, initiatingDomain);

            // The app key is "<name>,<taskId>", for example "Tool,T1", which is the form
            // IsAddInLoaded looks up.
            MdlApp mdlApp = domain.getCreateMdlApp (String.Join (",", new string[]{partialPathLessExtension, taskId}));
            
            mdlDesc* mdlDescriptor = mdlApp.LoadMdlProgram (statusCodeP, partialPathLessExtension, taskId, forkFunc, forkParams);
            // A null descriptor or a nonzero status counts as failure. The status is saved and
            // written back after cleanup, so the caller still sees the load's own code.
            if (IntPtr.Zero == (IntPtr) mdlDescriptor || 0 != (*statusCodeP))
            {
                int suppressedStatus = *statusCodeP;
                EliminateInactiveAddIn (mdlApp);
                *statusCodeP = suppressedStatus;
            }

            return (IntPtr) mdlDescriptor;
        }

        /// <summary>
        /// Wraps the typed pointers as IntPtr and calls through Instance, which may be a proxy into
        /// another domain.
        /// </summary>
        internal static unsafe mdlDesc* LoadAddInViaMALocalDomain (int* statusCodeP, string maName, string taskId, string appDomainName, delegate* <ForkParams, mdlDesc*> forkFunc, ForkParams* forkParams, AppDomain initiatingDomain)
        {
	        IntPtr  iStatusCodeP    = (IntPtr) statusCodeP;
            IntPtr  iForkFunc       = (IntPtr) forkFunc;
            IntPtr  iForkParams     = (IntPtr) forkParams;

            IntPtr mdlDesc = Instance.LoadAddInViaMARemoteDomain (iStatusCodeP, maName, taskId, appDomainName, iForkFunc, iForkParams, initiatingDomain);
            return (global::mdlDesc*) mdlDesc.ToPointer ();
        }

        /// <summary>
        /// Removes the app from its domain; when that leaves the domain empty, the domain is also
        /// removed from Domains and its AppDomain is unloaded.
        /// </summary>
        void EliminateInactiveAddIn (MdlApp mdlApp)
        {
            Domain domain = mdlApp.Domain;
            domain.MdlApps.Remove (mdlApp);
            if (0 == domain.MdlApps.Count)
            {
                Domains.Remove (domain);
                domain.UnloadAppDomain ();
            }
        }

		/// <summary>
		/// Returns IntPtr.Zero when no app is registered under that "&lt;name&gt;,&lt;taskId&gt;"
		/// key.
		/// </summary>
		internal IntPtr IsAddInLoaded (string nameCommaTaskID)
		{
			MdlApp mdlApp = Domains.FindMdlAppByName (nameCommaTaskID);
			if (null == mdlApp)
				return IntPtr.Zero;
			return mdlApp.MdlDescriptor;
		}

		internal Launcher _FindLauncherByTaskId (string taskId)
		{
			MdlApp mdlApp = Domains.FindMdlAppByTaskId (taskId);
			return (null == mdlApp ? null : mdlApp.Launcher);
		}

		internal static Bentley.MicroStation.AddIn FindAddInByTaskId (string taskId)
		{
			Launcher launcher = Instance._FindLauncherByTaskId (taskId);
			return (null == launcher  ? null : launcher.AddIn);
		}

		public static AppDomain GetAppDomainForTaskId (string taskId)
		{
			Launcher launcher = Instance._FindLauncherByTaskId (taskId);
			return (null == launcher  ? null : launcher.GetAppDomain ());
		}

        /// <summary>
        /// Returns false when no app has this task id. Otherwise it unloads the program, passing
        /// keepStub on, and then removes the app and possibly its domain.
        /// </summary>
        internal bool UnloadAddInByTaskId(string taskId, int keepStub)
        {
            MdlApp domain = Domains.FindMdlAppByTaskId(taskId);
            if (null == domain)
                return false;

            domain.UnloadMdlProgram(keepStub);
            EliminateInactiveAddIn(domain);
            return true;
        }

        /// <summary>
        /// Tries a fuzzy name match first and falls back to a task-id match; if neither finds an
        /// app, the command is silently ignored.
        /// </summary>
        internal unsafe void UnloadAddInCmd(string unparsed)
        {
            MdlApp mdlApp = Domains.FindMdlAppByNameFuzzy (unparsed);
            if (null == mdlApp)
            {
                mdlApp = Domains.FindMdlAppByTaskId (unparsed);
                if (null == mdlApp)
                    return;
            }
            IntPtr mdlDesc = mdlApp.MdlDescriptor;

            const int UNLDTROG = 1;
            global::Module1.ustnmdl_remove ((global::mdlDesc*)mdlDesc.ToPointer (), UNLDTROG);
        }


        /// <summary>
        /// Walks the apps from last to first, so the loop stays within bounds even if a removal
        /// shrinks domain.MdlApps during the call.
        /// </summary>
        internal unsafe void UnloadAppDomainCmd(string unparsed)
        {
            Domain domain = Domains.FindByName (unparsed);
            if (null != domain)
            {
                for (int i = domain.MdlApps.Count; i > 0;)
                {
                    --i; // index of last item in collection.
                    IntPtr mdlDesc = domain.MdlApps[i].MdlDescriptor;
                    const int UNLDTROG = -6;           // Unload without log.
                    global::Module1.ustnmdl_remove ((global::mdlDesc*)mdlDesc.ToPointer (), UNLDTROG);
                }
            }
        }

        /// <summary>
        /// Opens a new modeless form only if there is none or the previous one was disposed; the
        /// unparsed argument is ignored.
        /// </summary>
        private void OpenDialogCmd(string unparsed)
        {
            if (null == mainForm || mainForm.IsDisposed)
            {
                MainForm form = new MainForm (domains);
			    mainForm = form;
			    form.Show ();
            }
        }

		private void CloseMainForm ()
		{
			if (!disposed)
			{
				MainForm mf = mainForm;		// forms need to be closed in the domain that created them and not in the primordial domain that's reponsible for the Collect out of this AppDomain.
				if (null != mf)
				{
					mf.Close ();
					mainForm = null;
				}
			}
			// Set even when no form was open, so later calls do nothing.
			disposed = true;
		}

        internal DomainCollection Domains
        {
            get {return domains;}
        }

        /// <summary>
        /// cmdClass is 1-based, so subtracting 1 maps classes 1 to 4 onto cases 0 to 3; unknown
        /// classes and command numbers are ignored. The two load commands are static calls, while
        /// the others go through Instance.
        /// </summary>
        internal unsafe static void HandleCommand(global::command* cmd, string unparsed, int cmdSource)
        {
            switch (cmd->cmdClass - 1)
            {
            case 0: // managedLoadAddInCmd
		        switch (cmd->cmdNumber)        // load ma_file.ma
		        {
                    case 1: LoadAddInCmd          (unparsed); break;                     
                    case 2: LoadConfigListCmd     (unparsed); break;
		        }
                break;
            case 1: // managedUnloadAppDomainCmd
		        switch (cmd->cmdNumber)        // unload udname
		        {
                    case 1:  Instance.UnloadAddInCmd (unparsed); break;
                    case 2:  Instance.UnloadAppDomainCmd (unparsed); break;
                    default: break;
                }                   
                break;
            case 2: // managedOpenDialogCmd   
                Instance.OpenDialogCmd (unparsed);
                break;
            case 3: // manageD2GCCmd
                switch (cmd->cmdNumber)        // gc {Collect | GetTotalMemory} [Elapsed]
                {
                    case 1: Instance.GCCollectCmd (unparsed); break;
                    case 2: Instance.GCGetTotalMemoryCmd (unparsed); break;
                }
                break;
            default: break;
            }
        }

		protected virtual void Dispose(bool disposing)
		{	
			if (disposing)
				CloseMainForm ();			
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);		// domain unload can finalize us out of order.
		}
		/// <summary>
		/// Backing store for GetData and SetData; the Interop singletons keep their instances here
		/// under their own keys.
		/// </summary>
		public System.Collections.Hashtable m_hashtable;
#pragma warning restore		
	}
#pragma warning restore
}

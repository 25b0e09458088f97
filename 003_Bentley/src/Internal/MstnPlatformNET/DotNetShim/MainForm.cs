/*
 * Lays out a window with two group boxes: the top one lists the application domains from a shared
 * DomainCollection, and the bottom one lists MDL apps with Details, Unload and Key-ins buttons.
 * Each button column sits at x 214 and is 32 pixels tall, with 16-pixel gaps, so the second button
 * starts at 64 and the third at 112. The constructor builds the controls before binding the
 * collection. Disposal runs through Dispose(bool) into DisposeComponents, which releases the
 * designer container.
 */
using System; 
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MstnPlatformNET.DotNetShim
{
    /// <summary>
    /// Summary description for MainForm.
    /// </summary>
    public partial class MainForm : System.IDisposable
    {
        int unusedVerticalPixels;
        int verticalDistanceBetweenGroups;
        DomainCollection domains;
        
        private System.Windows.Forms.GroupBox TopGroupBox;
        private System.Windows.Forms.GroupBox BottomGroupBox;
        private System.Windows.Forms.ListBox  DomainsListBox;
        private System.Windows.Forms.Button   DetailsButton;
        private System.Windows.Forms.Button   UnloadDomain;
        private System.Windows.Forms.ListBox  AppsListBox;
        private System.Windows.Forms.Button   AppDetailButton;
        private System.Windows.Forms.Button   AppUnloadButton;
        private System.Windows.Forms.Button   AppKeyInsButton;
        private System.Windows.Forms.Splitter splitter1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Constructor for the main DotNetShim form
        /// </summary>
        public MainForm(DomainCollection domains)
        {
            // The controls must exist first, because the next lines set properties on
            // DomainsListBox.
            InitializeComponent();
            this.domains = domains;
            // Binding makes the list box read its items straight from the collection, so the list
            // shows what the collection holds rather than a copy.
            DomainsListBox.DataSource = domains;
            // Each item's own property named DisplayMember supplies the text shown for it.
            DomainsListBox.DisplayMember = "DisplayMember";
            // Keeps this object reachable until the end of the constructor.
            GC.KeepAlive(this);
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void DisposeComponents()
        {
            // InitializeComponent never creates a container, so this guard stops a null
            // dereference when components was never set.
            if (components != null)
            {
                components.Dispose();
            }
            GC.KeepAlive(this);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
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
            // 
            // TopGroupBox
            // 
            this.TopGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
					    | System.Windows.Forms.AnchorStyles.Right);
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
    		this.UnloadDomain.Location = new System.Drawing.Point(214, (16 * 2 + 32));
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
            // 
            // DomainsListBox
            // 
            this.DomainsListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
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
            this.AppKeyInsButton.Location = new System.Drawing.Point(214, (16 * 3 + 32 * 2));
            this.AppKeyInsButton.Name = "AppKeyInsButton";
            this.AppKeyInsButton.Size = new System.Drawing.Size(80, 32);
            this.AppKeyInsButton.TabIndex = 3;
            this.AppKeyInsButton.Text = "Key-ins";
            // 
            // AppUnloadButton
            // 
            this.AppUnloadButton.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.AppUnloadButton.Location = new System.Drawing.Point(214, (16 * 2 + 32));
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
            // 
            // AppsListBox
            // 
            this.AppsListBox.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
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
            this.TopGroupBox.ResumeLayout(false);
            this.BottomGroupBox.ResumeLayout(false);
            GC.KeepAlive(this);
            }
    #endregion
    private void groupBox1_Enter(object sender, System.EventArgs e)
    {

    }


    private void OverallPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
    {

    }



    private void MainForm_Load(object sender, System.EventArgs e)
    {

    }


    private void TopGroupBox_Enter(object sender, System.EventArgs e)
    {

    }

    private void DomainsListBox_SelectedIndexChanged(object sender, System.EventArgs e)
    {

    }

    private void UnloadDomain_Click(object sender, System.EventArgs e)
    {

    }

    /// <summary>
    /// Only the disposing path releases anything; a false argument leaves every member untouched.
    /// MarshalAs U1 marshals the flag as a single byte.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DisposeComponents();
        }
    }
    public void Dispose()
    {
        Dispose(true);
        // Tells the runtime not to run a finalizer for this object once it has been disposed
        // explicitly.
        GC.SuppressFinalize(this);
        GC.KeepAlive(this);
    }
} // End of main form class.

} // End of namespace

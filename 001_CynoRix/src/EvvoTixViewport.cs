/*
 * Hosts a map and image viewer control in a dockable MicroStation panel and keeps it and the
 * active design file in step in both directions. Static fields hold the single open viewport and
 * the state its static helpers share: per-view extent outlines, the selected point, the overlay
 * permission flag and the overlay level names. These helpers do nothing while no viewport is open.
 * Viewer events reread each active view's extents and rebuild three helper levels in the design
 * file that draw those extents and the selected point. When overlays are permitted, displayed
 * levels are pushed to the viewer as styled vector layers, filled with the elements found inside
 * each view's total extent. Measurement events write values as tags onto selected elements, and
 * after a MicroStation redraw the viewer can be moved to the centre of the first open view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Blom.Urbex.Controls.Ext;

using Bentley.MicroStation.WinForms;
using Bentley.Windowing;
using Bentley.Interop.MicroStationDGN;
using MSPoint3d = Bentley.Interop.MicroStationDGN.Point3d; 

namespace CynoRix
{
    /// <summary>
    /// Dockable viewport hosting the image viewer control.
    /// </summary>
	internal partial class EvvoTixViewport : Bentley.MicroStation.WinForms.Adapter, IViewUpdateEvents
	{
		private const string ViewTypeOrtho = "MOSAIC";
		/// <summary>
		/// View type string that GetViewType reports for oblique views; such views get
		/// TransformFeatures per layer instead of DrawLayer, and in the permission and reload
		/// handlers RedrawViewer instead of RepaintViewer.
		/// </summary>
		private const string ViewTypeOblique = "DISCRETE";

		/// <summary>
		/// The one open viewport. ShowForm will not create a second while this is set, and every
		/// static helper returns at once while it is null, so calls made before ShowForm or after
		/// closing do nothing.
		/// </summary>
		private static EvvoTixViewport s_current;
		/// <summary>
		/// Visible-extent outline for each of the viewer's five views, stored at view number minus
		/// one. Slots left null, by InitializeAllBounds or because a view was inactive, are skipped
		/// when outlines are drawn.
		/// </summary>
		private static Bound[]           s_visibleExtents = new Bound[5];
		/// <summary>
		/// Same layout as s_visibleExtents, but holding each view's total extent instead of only
		/// its visible part.
		/// </summary>
		private static Bound[]           s_totalExtents   = new Bound[5];
		/// <summary>
		/// A value of -999.0 in both coordinates means no point has been selected yet. RefreshLayer
		/// draws the selection cross only when both coordinates differ from it.
		/// </summary>
		private static double            s_selectedX      = -999.0;
		private static double            s_selectedY      = -999.0;
        /// <summary>
        /// Set only by OverlaysPermissionChanged. While it is false, layout changes, oblique loads
        /// and reload clicks do not push design-file levels into the viewer.
        /// </summary>
        private static bool              s_overlays       = false;
        /// <summary>
        /// Names of displayed design-file levels, minus the three helper levels. GetLayerNames
        /// fills it, and the names serve as viewer vector layer names.
        /// </summary>
        private static List<string>      s_layernames     = new List<string>();

		/// <summary>
		/// Docked content returned by DockPanel; CloseForm closes the panel through this rather
		/// than through the form itself.
		/// </summary>
		private WindowContent            m_windowContent;
        private Bentley.MicroStation.AddIn m_addIn;
        private MultiMapFrame urbexViewer1;

		/// <summary>
		/// Helper constructor to initialize the component and set the properties.
		/// </summary>
		public EvvoTixViewport()
		{
			// Only builds the control. It does not subscribe to FormClosed or register for view
			// update events, so AfterRedraw is never called on an instance built this way.
			InitializeComponent();
		}

        internal EvvoTixViewport(Bentley.MicroStation.AddIn addIn)
        {
            m_addIn = addIn;
            InitializeComponent();

            // FormClosed disposes the current instance and clears s_current, so that ShowForm can
            // later open a fresh viewport.
            this.FormClosed += new FormClosedEventHandler(EvvoTixViewport_FormClosed);
            // Identifies the host to the viewer, then registers this form for view update events
            // so that AfterRedraw runs after redraws. Dispose removes that registration again.
            urbexViewer1.SetProductNameAndVersion("EvvoTix plug-in for MicroStation 8i", "2.5.2");

			// Register for the View Events
			CynoRix.ComApp.AddViewUpdateEventsHandler(this);
        }

		/// <summary>
		/// Clean up any resources being used. Tell WinForms to do its part of the cleanup as well.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Unregisters only on explicit disposal, which pairs with the registration made in the
			// add-in constructor; base.Dispose runs in both cases.
			if (disposing)
				CynoRix.ComApp.RemoveViewUpdateEventsHandler(this);
			base.Dispose(disposing);
		}

		/// <summary>
		/// Helper function for (re)initializing the component.
		/// </summary>
		private void InitializeComponent()
		{
            this.urbexViewer1 = new Blom.Urbex.Controls.Ext.MultiMapFrame();
            this.SuspendLayout();
            // 
            // urbexViewer1
            // 
            this.urbexViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.urbexViewer1.Location = new System.Drawing.Point(0, 0);
            this.urbexViewer1.Name = "urbexViewer1";
            this.urbexViewer1.Size = new System.Drawing.Size(585, 501);
            this.urbexViewer1.TabIndex = 0;
            this.urbexViewer1.SelectedPointChanged += new Blom.Urbex.Controls.Ext.MultiMapFrame.SelectedPointChangedEventHandler(this.urbexViewer1_SelectedPointChanged);
            this.urbexViewer1.AreaMeasured += new Blom.Urbex.Controls.Ext.MultiMapFrame.AreaMeasuredEventHandler(this.urbexViewer1_AreaMeasured);
            this.urbexViewer1.DistanceMeasured += new Blom.Urbex.Controls.Ext.MultiMapFrame.DistanceMeasuredEventHandler(this.urbexViewer1_DistanceMeasured);
            this.urbexViewer1.HeightMeasured += new Blom.Urbex.Controls.Ext.MultiMapFrame.HeightMeasuredEventHandler(this.urbexViewer1_HeightMeasured);
            this.urbexViewer1.LocationYMeasured += new Blom.Urbex.Controls.Ext.MultiMapFrame.LocationYMeasuredEventHandler(this.urbexViewer1_LocationYMeasured);
            this.urbexViewer1.ReloadOverlaysClicked += new Blom.Urbex.Controls.Ext.MultiMapFrame.ReloadOverlaysClickedEventHandler(this.urbexViewer1_ReloadOverlaysClicked);
            this.urbexViewer1.ElevationMeasured += new Blom.Urbex.Controls.Ext.MultiMapFrame.ElevationMeasuredEventHandler(this.urbexViewer1_ElevationMeasured);
            this.urbexViewer1.BearingMeasured += new Blom.Urbex.Controls.Ext.MultiMapFrame.BearingMeasuredEventHandler(this.urbexViewer1_BearingMeasured);
            this.urbexViewer1.LayoutChanged += new Blom.Urbex.Controls.Ext.MultiMapFrame.LayoutChangedEventHandler(this.urbexViewer1_LayoutChanged);
            this.urbexViewer1.ExtentChanged +=new MultiMapFrame.ExtentChangedEventHandler(this.urbexViewer1_ExtentChanged);
            this.urbexViewer1.ModeChanged+=new MultiMapFrame.ModeChangedEventHandler(this.urbexViewer1_ModeChanged);
            this.urbexViewer1.LocationXMeasured += new MultiMapFrame.LocationXMeasuredEventHandler(this.urbexViewer1_LocationXMeasured);
            this.urbexViewer1.ObliqueLoaded+=new MultiMapFrame.ObliqueLoadedEventHandler(this.urbexViewer1_ObliqueLoaded);
            this.urbexViewer1.OverlaysPermissionChanged+=new MultiMapFrame.OverlaysPermissionChangedEventHandler(this.urbexViewer1_OverlaysPermissionChanged);
            // 
            // EvvoTixViewport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(585, 501);
            this.Controls.Add(this.urbexViewer1);
            this.Name = "EvvoTixViewport";
            this.Text = "EvvoTix Viewport";
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Show a modeless dialog.
		/// </summary>
		internal static void ShowForm(Bentley.MicroStation.AddIn addIn)
		{
			// Only one viewport may exist at a time, so a second call while it is open does
			// nothing.
			if (s_current != null)
				return;

            s_current = new EvvoTixViewport(addIn);

            // When MicroStation shuts down, it's nice if the position of this dialog is persisted as a user preference.
            s_current.AttachAsTopLevelForm((Bentley.ResourceManagement.IMatchLifetime)addIn, true);

            s_current.AutoOpen = true;
            s_current.AutoOpenKeyin = "mdl load CynoRix";
            s_current.NETDockable = true;

            WindowManager sWindowManager = WindowManager.GetForMicroStation();
            // Docks on the right, using the form name as both key and title. The returned content
            // is kept so CloseForm can close it.
            s_current.m_windowContent = sWindowManager.DockPanel(s_current, s_current.Name, s_current.Name, DockLocation.Right);
            s_current.m_windowContent.CanDockHorizontally = false;
		}

		/// <summary>
		/// Close a modeless dialog.
		/// </summary>
		internal static void CloseForm()
		{
			if (s_current == null)
				return;

            // Closes the docked content, then clears s_current so that a later ShowForm creates a
            // new viewport.
            s_current.m_windowContent.Close();
            s_current = null;
		}

        private void EvvoTixViewport_FormClosed(object sender, EventArgs e)
        {
            // Reached however the panel closes. Disposing removes the view update handler, and
            // clearing s_current lets ShowForm start over.
            if (s_current != null) s_current.Dispose(true);
            s_current = null;
        }

        /// <summary>
        /// Prompts for one data point and returns its X and Y through the ref parameters. isok is
        /// true only when a data point was entered; a reset leaves x and y unchanged with isok
        /// false. Exceptions are swallowed, so isok keeps its last assigned value, which is the
        /// caller's own value if the failure happens before the prompt is shown.
        /// </summary>
        internal static void GetInput(ref double x, ref double y, ref bool isok)
        {
            try
            {
                CynoRix.ComApp.ShowCommand("Search EvvoTix images");
                CynoRix.ComApp.ShowPrompt("Enter a point. Enter reset to exit.");
                CynoRix.ComApp.ShowStatus("");
                isok = false;

                // Get Input From User
                CadInputMessage cadInputMessagePoint;
                // Blocks until the user enters either a data point or a reset. Both branches
                // restart the default command, which ends this prompt.
                cadInputMessagePoint = CynoRix.ComApp.CadInputQueue.GetInput(
                            MsdCadInputType.msdCadInputTypeDataPoint,
                            MsdCadInputType.msdCadInputTypeReset,
                            MsdCadInputType.msdCadInputTypeAny,
                            MsdCadInputType.msdCadInputTypeAny);

                // Only X and Y are kept; the point's Z is dropped.
                if (cadInputMessagePoint.InputType == MsdCadInputType.msdCadInputTypeDataPoint)
                {
                    MSPoint3d myP1 = cadInputMessagePoint.Point;
                    x = myP1.X;
                    y = myP1.Y;
                    CynoRix.ComApp.ShowStatus("Point : " + x.ToString() + " ; " + y.ToString());
                    CynoRix.ComApp.CommandState.StartDefaultCommand();
                    isok = true;
                }
                else
                {
                    CynoRix.ComApp.ShowStatus("");
                    CynoRix.ComApp.CommandState.StartDefaultCommand();
                    isok = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// For each tag set in the active design file that has at least one tag definition, sends
        /// the viewer one comma-joined string: the set name followed by its definition names. For
        /// example, set "Roof" with "Area" and "Height" gives "Roof,Area,Height". Sets with no
        /// definitions are skipped. SaveMeasurement later looks up tag sets and definitions by the
        /// table and field names the viewer reports.
        /// </summary>
        internal static void SetTableInfo()
        {
            if (s_current == null)
                return;

            TagSets oTagSets = CynoRix.ComApp.ActiveDesignFile.TagSets;

            string strInfo;
            bool bTagSetUsed;
            foreach (TagSet oTagSet in oTagSets)
            {
                strInfo = string.Empty;
                bTagSetUsed = false;
                strInfo = oTagSet.Name;

                foreach (TagDefinition oTagDefinition in oTagSet.TagDefinitions)
                {
                    bTagSetUsed = true;
                    strInfo += "," + oTagDefinition.Name;
                }

                if (bTagSetUsed)
                    s_current.urbexViewer1.AddTableInfo(strInfo);
            }
        }

        internal static void GoToCoord(double x, double y)
        {
            if (s_current == null)
                return;

            s_current.urbexViewer1.GoToCoord(x, y);
        }

		/// <summary>
		/// Rereads bounds and redraws the helper levels without clearing old slots first, so a view
		/// that has gone inactive keeps its last stored outline here.
		/// </summary>
		internal static void UpdateMapElements()
		{
            if (s_current == null)
                return;

			UpdateAllBounds();
			RefreshMap();
		}

        /// <summary>
        /// All seven measurement handlers forward unchanged to SaveMeasurement; only the target
        /// table and field matter, not the kind of measurement.
        /// </summary>
        private void urbexViewer1_AreaMeasured(double measure, string tablename, string fieldname)
		{
			SaveMeasurement(measure, tablename, fieldname);
		}

        private void urbexViewer1_BearingMeasured(double measure, string tablename, string fieldname)
        {
			SaveMeasurement(measure, tablename, fieldname);
		}

        private void urbexViewer1_DistanceMeasured(double measure, string tablename, string fieldname)
        {
			SaveMeasurement(measure, tablename, fieldname);
		}

        private void urbexViewer1_ElevationMeasured(double measure, string tablename, string fieldname)
        {
			SaveMeasurement(measure, tablename, fieldname);
		}

        private void urbexViewer1_HeightMeasured(double measure, string tablename, string fieldname)
        {
			SaveMeasurement(measure, tablename, fieldname);
		}

        private void urbexViewer1_LocationXMeasured(double measure, string tablename, string fieldname)
        {
			SaveMeasurement(measure, tablename, fieldname);
		}

        private void urbexViewer1_LocationYMeasured(double measure, string tablename, string fieldname)
        {
			SaveMeasurement(measure, tablename, fieldname);
        }

		/// <summary>
		/// Reacts to a new viewer layout by resetting and rebuilding the extent outlines and, when
		/// overlays are allowed, rebuilding every overlay layer from the current design-file
		/// levels. Any failure is silently ignored.
		/// </summary>
		private void urbexViewer1_LayoutChanged(string layout)
		{
			try
			{
                if (s_current == null)
                    return;

                // Clearing comes first because UpdateAllBounds writes only the slots of active
                // views. Without it, a view dropped by the new layout would still have its old
                // outline drawn.
                InitializeAllBounds();
                UpdateAllBounds();
                RefreshMap();

				// remove all overlay layers, keep measurements, delayed vertex setup
				s_current.urbexViewer1.RemoveLayers(0, true, true, true);

				// Layers are rebuilt from scratch: reread the displayed levels, add each as a
				// vector layer with view index 0, then send features to each active view and draw
				// them.
				if (s_overlays)
				{
                    InitLayerNames();
					GetLayerNames();
					AddLayers(0, false);

					// Views are numbered 1 to 5, matching the five extent slots.
					for (int iMapID = 1; iMapID < 6; iMapID++)
					{
                        if (s_current.urbexViewer1.IsViewActive(iMapID))
						{
							AddFeatures(iMapID, true);
                            bool bOblique = s_current.urbexViewer1.GetViewType(iMapID) == ViewTypeOblique;

							foreach (string strLayerName in s_layernames)
							{
                                // set layer features using the .DrawLayer() method, which needs a few seconds after
								// AddLayers(), otherwise it wouldn't include newly added layers, and will not
								// repeat vertex setup. If it is complicated to call .DrawLayer() (e.g. when
								// it is not called from BeforeRedraw()/AfterRedraw()) then . RepaintViewer()
								// can be called manually, but only if vertex setup is enabled with repeat.

                                if (bOblique)
                                {
                                    s_current.urbexViewer1.TransformFeatures(strLayerName, iMapID, true);
                                }
                                else
                                {
                                    s_current.urbexViewer1.DrawLayer(strLayerName, iMapID, true);
                                }
							}

							// currently overlay on the top of MUF
							s_current.urbexViewer1.RepaintViewer(iMapID);
						}
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// A mode change resets and redraws the extent outlines just like a layout change, but
		/// leaves the viewer's overlay layers untouched.
		/// </summary>
		private void urbexViewer1_ModeChanged(string mode, int ViewIndex)
		{
			try
			{
                if (s_current == null)
                    return;

                InitializeAllBounds();
                UpdateAllBounds();
                RefreshMap();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps existing slots and overwrites only those of active views before redrawing the
		/// helper levels.
		/// </summary>
		private void urbexViewer1_ExtentChanged(int ViewIndex)
		{
			try
			{
                if (s_current == null)
                    return;

				UpdateAllBounds();
				RefreshMap();
			}
			catch
			{
			}
		}

		/// <summary>
		/// After an oblique image loads, bounds are read back from the viewer and the helper levels
		/// redrawn. Features are re-sent only to the view that loaded the image, and only when
		/// overlays are on and that view is active and oblique.
		/// </summary>
		private void urbexViewer1_ObliqueLoaded(string id, int width, int height, double ulx, double uly, double urx, double ury, double llx, double lly, double lrx, double lry, int ViewIndex)
		{
			try
			{
                if (s_current == null)
                    return;

				UpdateAllBounds();
				RefreshMap();

				if (s_overlays == true && s_current.urbexViewer1.IsViewActive(ViewIndex) && s_current.urbexViewer1.GetViewType(ViewIndex) == ViewTypeOblique)
				{
					// select one oblique image in Oblique View only, ignore the rest
					AddFeatures(ViewIndex, true);

					foreach (string strLayerName in s_layernames)
					{
						s_current.urbexViewer1.TransformFeatures(strLayerName, ViewIndex, true);
					}

                    // This path repaints after transforming, whereas the permission and reload
                    // handlers call RedrawViewer for oblique views.
                    s_current.urbexViewer1.RepaintViewer(ViewIndex);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Overlays were allowed or disallowed in the viewer.
		/// </summary>
		/// <param name="accept"></param>
		private void urbexViewer1_OverlaysPermissionChanged(bool accept)
		{
			try
			{
                if (s_current == null)
                    return;

				// The flag is stored first so that later layout, oblique and reload events follow
				// it. Layers are removed whether overlays were accepted or refused, so turning
				// overlays off clears them from the viewer.
				s_overlays = accept;

				// remove all overlay layers, keep measurements, delayed vertex setup
				s_current.urbexViewer1.RemoveLayers(0, true, true, true);

				if (s_overlays)
				{
                    InitLayerNames();
					GetLayerNames();
					AddLayers(0, false);

					for (int iMapID = 1; iMapID < 6; iMapID++)
					{
						if (s_current.urbexViewer1.IsViewActive(iMapID))
						{
							AddFeatures(iMapID, true);
                            bool bOblique = s_current.urbexViewer1.GetViewType(iMapID) == ViewTypeOblique;

							foreach (string strLayerName in s_layernames)
							{
                                // set layer features using the .DrawLayer() method, which needs a few seconds after
								// AddLayers(), otherwise it wouldn't include newly added layers, and will not
								// repeat vertex setup. If it is complicated to call .DrawLayer() (e.g. when
								// it is not called from BeforeRedraw()/AfterRedraw()) then . RepaintViewer()
								// can be called manually, but only if vertex setup is enabled with repeat.
								// RedrawViewer() refreshes the top level MUF images, or causes them to jump
								// back on the top if Discrete View is active. Don't use it with a series of
								// layers, call it only once after the series situation is determined.

                                if (bOblique) 
                                {
									s_current.urbexViewer1.TransformFeatures(strLayerName, iMapID, true);
								}
								else 
								{
									s_current.urbexViewer1.DrawLayer(strLayerName, iMapID, true);
								}
							}

                            // Once all layers of a view are done, oblique views get one
                            // RedrawViewer call and other views one RepaintViewer call.
                            if (bOblique)
                            {
                                s_current.urbexViewer1.RedrawViewer(iMapID);
                            }
                            else 
                            {
                                s_current.urbexViewer1.RepaintViewer(iMapID);
                            }
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Unlike the other handlers, failures here are reported to the user in a message
				// box instead of being swallowed.
				MessageBox.Show(ex.Message);
			}
		}

		private void urbexViewer1_SelectedPointChanged(double x, double y)
		{
			try
			{
                if (s_current == null)
                    return;

				// Redraws only when the point actually moves. A repeat report of the same
				// coordinates, for example (100, 200) twice, triggers no redraw.
				if (s_selectedX != x || s_selectedY != y)
				{
					s_selectedX = x;
					s_selectedY = y;
					RefreshMap();
				}
			}
			catch
			{
			}
		}

		private void urbexViewer1_ReloadOverlaysClicked()
		{
			try
			{
                if (s_current == null)
                    return;

				// Reload does nothing while overlays are not permitted.
				if (s_overlays == false)
				{
					return;
				}

				// remove all layers, not only overlay layers, delayed vertex setup
				s_current.urbexViewer1.RemoveLayers(0, true, true, true);
                InitLayerNames();
				GetLayerNames();
				AddLayers(0, false);

				for (int iMapID = 1; iMapID < 6; iMapID++)
				{
					if (s_current.urbexViewer1.IsViewActive(iMapID))
					{
						AddFeatures(iMapID, true);
                        bool bOblique = s_current.urbexViewer1.GetViewType(iMapID) == ViewTypeOblique;

						foreach (string strLayerName in s_layernames)
						{
                            // set layer features using the .DrawLayer() method, which needs a few seconds after
							// AddLayers(), otherwise it wouldn't include newly added layers, and will not
							// repeat vertex setup. If it is complicated to call .DrawLayer() (e.g. when
							// it is not called from BeforeRedraw()/AfterRedraw()) then . RepaintViewer()
							// can be called manually, but only if vertex setup is enabled and repeated.

                            if (bOblique)
                            {
                                s_current.urbexViewer1.TransformFeatures(strLayerName, iMapID, true);
                            }
                            else
                            {
                                s_current.urbexViewer1.DrawLayer(strLayerName, iMapID, true);
                            }
						}

                        if (bOblique)
                        {
                            s_current.urbexViewer1.RedrawViewer(iMapID);
                        }
                        else
                        {
                            s_current.urbexViewer1.RepaintViewer(iMapID);
                        }
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Nulls all five slots in both arrays, so RefreshLayer draws no outline for a view until
		/// UpdateAllBounds fills its slot again.
		/// </summary>
		private static void InitializeAllBounds()
		{
			for (int i = 0; i < 5; i++)
			{
				s_visibleExtents[i] = null;
				s_totalExtents[i]   = null;
			}
		}

		/// <summary>
		/// For each active view from 1 to 5, reads the total and visible corner coordinates from
		/// the viewer and stores each as a new Bound. Slots of inactive views keep whatever they
		/// held before.
		/// </summary>
		private static void UpdateAllBounds()
		{
            if (s_current == null)
                return;

			for (int iView = 1; iView <= 5; iView++)
			{
                if (s_current.urbexViewer1.IsViewActive(iView))
				{
					// Corners are passed in the order upper-left, upper-right, lower-right,
					// lower-left; ExtentChanged forwards them to Bound.SetValues in that same
					// order.
					ExtentChanged(s_current.urbexViewer1.GetTotalULx(iView),
						s_current.urbexViewer1.GetTotalULy(iView),
						s_current.urbexViewer1.GetTotalURx(iView),
						s_current.urbexViewer1.GetTotalURy(iView),
						s_current.urbexViewer1.GetTotalLRx(iView),
						s_current.urbexViewer1.GetTotalLRy(iView),
						s_current.urbexViewer1.GetTotalLLx(iView),
						s_current.urbexViewer1.GetTotalLLy(iView),
						s_totalExtents,
						iView);

					ExtentChanged(s_current.urbexViewer1.GetVisibleULx(iView),
						s_current.urbexViewer1.GetVisibleULy(iView),
						s_current.urbexViewer1.GetVisibleURx(iView),
						s_current.urbexViewer1.GetVisibleURy(iView),
						s_current.urbexViewer1.GetVisibleLRx(iView),
						s_current.urbexViewer1.GetVisibleLRy(iView),
						s_current.urbexViewer1.GetVisibleLLx(iView),
						s_current.urbexViewer1.GetVisibleLLy(iView),
						s_visibleExtents,
						iView);
				}
			}
		}

		/// <summary>
		/// Builds a new Bound on every call and stores it at viewIndex minus one: view 1 goes to
		/// index 0 and view 5 to index 4. A viewIndex outside 1 to 5 raises
		/// IndexOutOfRangeException, which the callers' handlers swallow.
		/// </summary>
		private static void ExtentChanged(double ULx, double ULy, double URx, double URy, double LRx, double LRy, double LLx, double LLy, Bound[] bounds, int viewIndex)
		{
			Bound bound = new Bound();
			bound.SetValues(ULx, ULy, URx, URy, LRx, LRy, LLx, LLy);

			bounds[viewIndex - 1] = bound;
		}

		/// <summary>
		/// Each helper level is rebuilt when the viewer's matching display flag is on and deleted
		/// from the design file when it is off. The selected-point level is drawn whenever either
		/// extent flag is on. Afterwards, every open MicroStation view is redrawn.
		/// </summary>
		private static void RefreshMap()
		{
			try
			{
                if (s_current == null)
                    return;

				if (s_current.urbexViewer1.ShowVisibleExtents == true)
				{
					RefreshLayer("EvvoTixVisibleExtent");
				}
				else
				{
					DeleteLayer("EvvoTixVisibleExtent");
				}

				if (s_current.urbexViewer1.ShowTotalExtents == true)
				{
					RefreshLayer("EvvoTixTotalExtent");
				}
				else
				{
					DeleteLayer("EvvoTixTotalExtent");
				}

				if (s_current.urbexViewer1.ShowVisibleExtents == true || s_current.urbexViewer1.ShowTotalExtents == true)
				{
					RefreshLayer("EvvoTixSelectedPoint");
				}
				else
				{
					DeleteLayer("EvvoTixSelectedPoint");
				}

				// MicroStation views are numbered 1 to 8; only the open ones are redrawn.
				for (int i = 1; i <= 8; i++)
				{
					if (CynoRix.ComApp.ActiveModelReference.DesignFile.Views[i].IsOpen)
						CynoRix.ComApp.ActiveModelReference.DesignFile.Views[i].Redraw();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Finds the named level or creates it with line weight 2, removes everything on it, then
		/// draws the visible extents, total extents or selection cross according to the name. Names
		/// are compared without regard to case.
		/// </summary>
		private static void RefreshLayer(string layername)
		{
			try
			{
                if (s_current == null)
                    return;

                if (!CynoRix.ComApp.HasActiveDesignFile)
                    return;

				Level oLevel = CynoRix.ComApp.ActiveDesignFile.Levels.Find(layername, null) as Level;
				if (oLevel == null) 
				{
					oLevel = CynoRix.ComApp.ActiveDesignFile.AddNewLevel(layername);
					oLevel.ElementLineWeight = 2;
				}

				// Guard: the found level's name must match the requested name ignoring case;
				// otherwise nothing is drawn.
				if (oLevel.Name.ToUpper() != layername.ToUpper())
				{
					// should not be
					return;
				}

				// Clearing first makes each refresh replace the level's elements rather than add
				// to them.
				DeleteAll(oLevel);

				switch (layername.ToUpper())
				{
					case "EVVOTIXVISIBLEEXTENT":
						oLevel.ElementColor = 3; // green

						for (int i = 0; i < 5; i++)
						{
							if (s_visibleExtents[i] != null)
							{
                                // Only slots whose Bound reports initialized are drawn. Each
                                // becomes a polyline on this level, is added to the active model
                                // and redrawn.
                                if (s_visibleExtents[i].initialized)
                                {
                                    Bentley.Interop.MicroStationDGN.Element oExtent = s_visibleExtents[i].AsPolyline();
                                    oExtent.Level = oLevel;
                                    CynoRix.ComApp.ActiveModelReference.AddElement(oExtent);
                                    oExtent.Redraw(MsdDrawingMode.msdDrawingModeNormal);
                                }
							}
						}

						break;

					case "EVVOTIXTOTALEXTENT":
						oLevel.ElementColor = 1; // red

						for (int i = 0; i < 5; i++)
						{
							if (s_totalExtents[i] != null)
							{
                                if (s_totalExtents[i].initialized)
                                {
                                    Bentley.Interop.MicroStationDGN.Element oExtent = s_totalExtents[i].AsPolyline();
                                    oExtent.Level = oLevel;
                                    CynoRix.ComApp.ActiveModelReference.AddElement(oExtent);
                                    oExtent.Redraw(MsdDrawingMode.msdDrawingModeNormal);
                                }
							}
						}

						break;

					case "EVVOTIXSELECTEDPOINT":
						oLevel.ElementColor = 3; // green

						if (s_selectedX != -999.0 && s_selectedY != -999.0)
						{
							// Each cross arm reaches 2% of view 1's X extent to either side. For a
							// view 500 units wide, cellsize is 10, giving a 20-unit horizontal
							// line and a 20-unit vertical line crossing at the selected point.
							double cellsize = CynoRix.ComApp.ActiveDesignFile.Views[1].Extents.X * 0.02;

							MSPoint3d[] vertexes = new MSPoint3d[2];
							vertexes[0] = new MSPoint3d();
							vertexes[1] = new MSPoint3d();

							vertexes[0].X = s_selectedX - cellsize;
							vertexes[0].Y = s_selectedY;
							vertexes[1].X = s_selectedX + cellsize;
							vertexes[1].Y = s_selectedY;

							Bentley.Interop.MicroStationDGN.Element oSelectedPoint = CynoRix.ComApp.CreateLineElement1(null, ref vertexes);

							// ByLevel symbology makes the cross take its color, style and weight
							// from the level set above.
							oSelectedPoint.LineStyle  = CynoRix.ComApp.ByLevelLineStyle();
							oSelectedPoint.LineWeight = CynoRix.ComApp.ByLevelLineWeight();
							oSelectedPoint.Color      = CynoRix.ComApp.ByLevelColor();

							oSelectedPoint.Level = oLevel;

							CynoRix.ComApp.ActiveModelReference.AddElement(oSelectedPoint);
							oSelectedPoint.Redraw(MsdDrawingMode.msdDrawingModeNormal);

							// The same vertex array is reused for the vertical arm.
							vertexes[0].X = s_selectedX;
							vertexes[0].Y = s_selectedY - cellsize;
							vertexes[1].X = s_selectedX;
							vertexes[1].Y = s_selectedY + cellsize;

							oSelectedPoint = CynoRix.ComApp.CreateLineElement1(null, ref vertexes);

							oSelectedPoint.LineStyle  = CynoRix.ComApp.ByLevelLineStyle();
							oSelectedPoint.LineWeight = CynoRix.ComApp.ByLevelLineWeight();
							oSelectedPoint.Color      = CynoRix.ComApp.ByLevelColor();

							oSelectedPoint.Level = oLevel;

							CynoRix.ComApp.ActiveModelReference.AddElement(oSelectedPoint);
							oSelectedPoint.Redraw(MsdDrawingMode.msdDrawingModeNormal);
						}

						break;

				}
            }
            catch
            {
            }
        }

		/// <summary>
		/// Scans the active model for elements on this one level only and removes each of them;
		/// other levels are left alone.
		/// </summary>
		private static void DeleteAll(Level oSaveLevel)
		{
			try
			{
                if (s_current == null)
                    return;

                ElementScanCriteria oScanCriteria = new ElementScanCriteriaClass();

                oScanCriteria.ExcludeAllLevels();
                oScanCriteria.IncludeLevel(oSaveLevel);

                ElementEnumerator elementEnum = CynoRix.ComApp.ActiveModelReference.Scan(oScanCriteria);
                while (elementEnum.MoveNext())
                {
                    Bentley.Interop.MicroStationDGN.Element oElement = elementEnum.Current;
                    CynoRix.ComApp.ActiveModelReference.RemoveElement(oElement);
                }
            }
            catch
            {
            }
        }

		/// <summary>
		/// Removes the level's elements and then the level itself. Does nothing if the level is not
		/// found.
		/// </summary>
		private static void DeleteLayer(string layername)
		{
			try
			{
                if (s_current == null)
                    return;

                if (!CynoRix.ComApp.HasActiveDesignFile)
                    return;

                Level oLevel = CynoRix.ComApp.ActiveDesignFile.Levels.Find(layername, null) as Level;
				if (oLevel != null)
				{
					DeleteAll(oLevel);
					CynoRix.ComApp.ActiveDesignFile.DeleteLevel(oLevel);
				}
			}
			catch
			{
			}
		}

		private static void InitLayerNames()
		{
            // Replaces the list with a new empty one, so repeated rebuilds through GetLayerNames
            // never collect duplicate names.
            s_layernames = new List<string>();
		}

		/// <summary>
		/// Appends every displayed level except the three helper levels, compared ignoring case, so
		/// the outlines and cross are never sent back to the viewer as overlays. With no viewport
		/// or no active design file, the list stays empty.
		/// </summary>
		private static void GetLayerNames()
		{
			try
			{
                if (s_current == null)
                    return;

                if (!CynoRix.ComApp.HasActiveDesignFile)
                    return;

                string strLayer;

                foreach (Level oLevel in CynoRix.ComApp.ActiveDesignFile.Levels)
                {
					strLayer = oLevel.Name;

                    if (strLayer.ToUpper() != "EVVOTIXVISIBLEEXTENT" &&
                        strLayer.ToUpper() != "EVVOTIXTOTALEXTENT" &&
                        strLayer.ToUpper() != "EVVOTIXSELECTEDPOINT" &&
						oLevel.IsDisplayed == true)
                    {
                        s_layernames.Add(strLayer);
                    }
                }
            }
			catch
			{
			}
		}

		private static void AddLayers(int viewIndex, bool activeViews)
		{
			try
			{
                if (s_current == null)
                    return;

                // Adds each name as a vector layer, walking the list from its last entry to its
                // first.
                for (int i = (s_layernames.Count - 1); i >= 0; i--)
                {
                    s_current.urbexViewer1.AddVectorLayer(s_layernames[i], viewIndex, activeViews, false, false);
                }
            }
            catch
            {
            }
        }

		/// <summary>
		/// For each active view, removes every layer except those with an empty name or the name
		/// "Measurements".
		/// </summary>
		private static void RemoveAllLayersExceptMeasurements()
		{
			try
			{
                if (s_current == null)
                    return;

                for (int iView = 1; iView < 6; iView++)
                {
                    if (s_current.urbexViewer1.IsViewActive(iView))
                    {
                        // Walks from the highest index down, so removing a layer never shifts the
                        // indexes still to be visited.
                        for (int i = s_current.urbexViewer1.GetLayerCount(iView) - 1; i >= 0; i--)
                        {
                            string strLayer = s_current.urbexViewer1.GetLayerName(i, iView);

                            if (strLayer != string.Empty && strLayer != "Measurements")
                            {
                                s_current.urbexViewer1.RemoveLayer(strLayer, iView, true);
                            }
                        }
                    }
                }
			}
			catch
			{
			}
		}
				
		/// <summary>
		/// For each layer name, optionally removes earlier features, clears its style and sets a
		/// pen from the level. It then builds a closed filled shape from the view's total extent,
		/// defines the design-file fence from it in view 1 and sends every element the fence
		/// returns to the viewer. Finally the fence is undefined, and a running count shows in the
		/// status bar.
		/// </summary>
		private static void AddFeatures(int viewIndex, bool removePrevious)
		{
			try
			{
                if (s_current == null)
                    return;

                if (!CynoRix.ComApp.HasActiveDesignFile)
                    return;

				ColorTable oColors = CynoRix.ComApp.ActiveDesignFile.ExtractColorTable();

                foreach (string strLayerName in s_layernames) 
				{
					// remove the same named layer, which is already in a layer in the control
					if (removePrevious)
					{
						s_current.urbexViewer1.RemoveAllFeatures(strLayerName, viewIndex, true);
					}

                    Level oLevel = CynoRix.ComApp.ActiveDesignFile.Levels.Find(strLayerName, null) as Level;
                    if (oLevel != null)
                    {
						s_current.urbexViewer1.ClearSymbolsInLayerStyle(strLayerName, 0, false);
						s_current.urbexViewer1.ClearPensInLayerStyle(strLayerName, 0, false);
						s_current.urbexViewer1.ClearBrushesInLayerStyle(strLayerName, 0, false);

                        SetLayerStyle(oLevel, oColors, viewIndex);
                    }
                }

				double ULx = s_current.urbexViewer1.GetTotalULx(viewIndex);
				double ULy = s_current.urbexViewer1.GetTotalULy(viewIndex);
				double URx = s_current.urbexViewer1.GetTotalURx(viewIndex);
				double URy = s_current.urbexViewer1.GetTotalURy(viewIndex);
				double LLx = s_current.urbexViewer1.GetTotalLLx(viewIndex);
				double LLy = s_current.urbexViewer1.GetTotalLLy(viewIndex);
				double LRx = s_current.urbexViewer1.GetTotalLRx(viewIndex);
				double LRy = s_current.urbexViewer1.GetTotalLRy(viewIndex);

				// Five vertices in the order UL, UR, LR, LL, then UL again, so the ring closes on
				// its first corner.
				MSPoint3d[] vertexes = new MSPoint3d[5];
				vertexes[0] = new MSPoint3d();
				vertexes[1] = new MSPoint3d();
				vertexes[2] = new MSPoint3d();
				vertexes[3] = new MSPoint3d();
				vertexes[4] = new MSPoint3d();

				vertexes[0].X = ULx;
				vertexes[0].Y = ULy;
				vertexes[0].Z = 0.0; 

				vertexes[1].X = URx;
				vertexes[1].Y = URy;
				vertexes[1].Z = 0.0; 

				vertexes[2].X = LRx;
				vertexes[2].Y = LRy;
				vertexes[2].Z = 0.0; 

				vertexes[3].X = LLx;
				vertexes[3].Y = LLy;
				vertexes[3].Z = 0.0; 

				vertexes[4].X = ULx;
				vertexes[4].Y = ULy;
				vertexes[4].Z = 0.0; 

				// The shape is never added to the model; it serves only to define the fence.
				Bentley.Interop.MicroStationDGN.Element oElement = CynoRix.ComApp.CreateShapeElement1(null, ref vertexes, MsdFillMode.msdFillModeFilled);
			  
				Bentley.Interop.MicroStationDGN.Fence oFence = CynoRix.ComApp.ActiveDesignFile.Fence;
				oFence.DefineFromElement(CynoRix.ComApp.ActiveDesignFile.Views[1], oElement);

				// Clip is off so elements come back whole, and overlap is on so elements crossing
				// the fence boundary are included too.
				CynoRix.ComApp.ActiveSettings.FenceClip = false;
				CynoRix.ComApp.ActiveSettings.FenceOverlap = true;

				ElementEnumerator elementEnum = oFence.GetContents(false, true);
				int iFeatures = 0;
				while (elementEnum.MoveNext())
				{
					iFeatures += 1;
					CynoRix.ComApp.ShowStatus("Adding " + iFeatures);
					Bentley.Interop.MicroStationDGN.Element oElem = elementEnum.Current;
					AddVectorFeature2(oElem, viewIndex, true);
				}

				CynoRix.ComApp.ActiveDesignFile.Fence.Undefine();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Saves only when the viewer's save button is checked and the field name is not
		/// "&lt;None&gt;". The tag set and definition are looked up by name, and the user is told
		/// if either is missing. The measure is written as a tag on every selected graphical
		/// element, each in its own try so that one failure does not stop the rest.
		/// </summary>
		private static void SaveMeasurement(double measure, string tablename, string fieldname)
		{
			try
			{
                if (s_current == null)
                    return;

                if (!s_current.urbexViewer1.SaveButtonChecked)
					return;

				if (fieldname == "<None>")
					return;

				TagSet oTagSet = GetTagSet(tablename);
				if (oTagSet == null) 
				{
					MessageBox.Show("TagSet " + tablename + " not found and measurement will not be saved.");
					return;
				}

				TagDefinition oTagDefinition = GetTagDefinition(oTagSet, fieldname);
                if (oTagDefinition == null)
                {
                    MessageBox.Show("TagDefinition " + fieldname + " not found and measurement will not be saved.");
                    return;
                }

                ElementEnumerator elementEnum = CynoRix.ComApp.ActiveModelReference.GetSelectedElements();
				while (elementEnum.MoveNext())
				{
					Bentley.Interop.MicroStationDGN.Element oElement = elementEnum.Current;
					if (oElement.IsGraphical)
					{
						try
						{
							// Attaches the tag, sets its value, then redraws it and rewrites it to
							// the file.
							Bentley.Interop.MicroStationDGN.TagElement tag = oElement.AddTag(oTagDefinition);
							tag.Value = measure;
							tag.Redraw(MsdDrawingMode.msdDrawingModeNormal);
							tag.Rewrite();
						}
						catch (Exception ex)
						{
							MessageBox.Show("Measurement could not be saved for a selected element: " + ex.Message);
						}
					}
				}

                // The selection is cleared even if no element got a tag, so a selection receives
                // at most one save.
                CynoRix.ComApp.ActiveModelReference.UnselectAllElements();
            }
            catch
            {
            }
        }

		private static TagSet GetTagSet(string strName)
		{
			try
			{
                // Returns null when the indexer throws or yields something other than a TagSet,
                // which lets SaveMeasurement report the missing name.
                TagSet oTagSet = CynoRix.ComApp.ActiveDesignFile.TagSets[strName] as TagSet;
                return oTagSet;
            }
			catch
			{
			}
			return null;
		}

		private static TagDefinition GetTagDefinition(TagSet oTagSet, string strName)
		{
			try
			{
                // Returns null in the same cases as GetTagSet, here for the definition lookup.
                TagDefinition oTagDefinition = oTagSet.TagDefinitions[strName] as TagDefinition;
                return oTagDefinition;
            }
			catch
			{
			}
			return null;
		}

		private static void AddVectorFeature2(Bentley.Interop.MicroStationDGN.Element elem, int viewIndex, bool IsByLayer)
		{
			try
			{
                if (s_current == null)
                    return;

                // Called on every entry, recursive ones included, before any vertices of this
                // element are added.
                s_current.urbexViewer1.StartAddingVertexes();

                // Complex elements are unpacked by recursing into their sub-elements. Vertex-list
                // elements become one polyline each, and elements of any other type send nothing.
                if (elem.IsComplexElement())
                {
                    ElementEnumerator elementEnum = elem.AsComplexElement().GetSubElements();
                    while (elementEnum.MoveNext())
                    {
                        Bentley.Interop.MicroStationDGN.Element oSubElem = elementEnum.Current;
                        AddVectorFeature2(oSubElem, viewIndex, IsByLayer);
                    }
                }
                else if (elem.IsVertexList())
                {
                    Bentley.Interop.MicroStationDGN.VertexList vertexList = elem.AsVertexList();

                    MSPoint3d[] pPoint = vertexList.GetVertices();

                    // Only X and Y of each vertex reach the viewer; Z is dropped.
                    for (int i = 0; i < pPoint.Length; i++)
                    {
                        double x = pPoint[i].X;
                        double y = pPoint[i].Y;
                        s_current.urbexViewer1.AddVertex(x, y);
                    }

                    // The element's level name selects the viewer layer that receives the
                    // polyline.
                    s_current.urbexViewer1.AddPolylineFromVertexes(elem.Level.Name, viewIndex, true, IsByLayer);
                }
            }
            catch
            {
            }
        }

        //
        // Layer Style Methods
        //
		private static void SetLayerStyle(Level oLevel, ColorTable ct, int viewIndex)
		{
			try
			{
                if (s_current == null)
                    return;

                // The pen color comes from the color table entry at the level's color index. A
                // line weight below 1 is raised to 1, so a level with weight 0 gets a 1-wide pen.
                int nColorIndex = oLevel.ElementColor;
                int nUnusedCT = ct.GetColorAtIndex(nColorIndex);

                int nLineWeight = oLevel.ElementLineWeight;
                if (nLineWeight < 1)
                {
                    nLineWeight = 1;
                }

                // FromWin32 reads the table value as a Win32 COLORREF; its R, G and B go to the
                // pen with alpha 255.
                Color crColor = ColorTranslator.FromWin32(nUnusedCT);
                s_current.urbexViewer1.AddPenInLayerStyle(
									oLevel.Name, viewIndex, true, 
						            crColor.R, crColor.G, crColor.B, 255, 
                                    "Flat",
                                    0,
                                    "Solid",
                                    "Flat", 
                                    "Flat", 
                                    "Miter", 
                                    nLineWeight);
            }
			catch
			{
			}
		}
        /// <summary>
        /// When the viewer's CenterViewAtMap is set, takes the centre of the first open
        /// MicroStation view and moves the viewer there. It skips the move if IsNearToLastCoord,
        /// given a tolerance argument of 30, reports the centre as near the last coordinate. Only
        /// that first open view is ever checked.
        /// </summary>
        public void AfterRedraw(ref Bentley.Interop.MicroStationDGN.View[] TheViews, ref Bentley.Interop.MicroStationDGN.ModelReference[] TheModels, MsdDrawingMode DrawMode)
        {
            if (s_current == null)
                return;

            if (!s_current.urbexViewer1.CenterViewAtMap)
                return;

            for (int i = 1; i <= 8; i++)
            {
                if (CynoRix.ComApp.ActiveDesignFile.Views[i].IsOpen)
                {
                    MSPoint3d oPoint = CynoRix.ComApp.ActiveDesignFile.Views[i].Center;
                    if (s_current.urbexViewer1.IsNearToLastCoord(oPoint.X, oPoint.Y, 30))
                    {
                        break;
                    }
                    s_current.urbexViewer1.GoToCoord(oPoint.X, oPoint.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// Required by IViewUpdateEvents; nothing is done before a redraw.
        /// </summary>
        public void BeforeRedraw(ref Bentley.Interop.MicroStationDGN.View[] TheViews, ref Bentley.Interop.MicroStationDGN.ModelReference[] TheModels, MsdDrawingMode DrawMode)
        {
        }
	}
}

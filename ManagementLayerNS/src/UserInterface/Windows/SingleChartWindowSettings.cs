/*
 * Provides a base dialog for a single chart window. Derived windows override the virtual hooks,
 * and the constructor calls them in a fixed order. Once registered with the notification center,
 * the window receives management messages and routes them to those hooks. It also holds shared
 * helpers for a decimal display format, printing, copying the chart to the clipboard as a
 * metafile, and applying the global cursor and grid colours to a chart area.
 */
using System;
using System.Windows.Forms;
using InterfaceFactoryNS;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.CommonTypes;
using RalvivoCommon;
using QuickSetSettings = InterfaceFactoryNS.QuickSetSettings;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;

namespace ManagementLayerNS.UserInterface.Windows
	{
	/// <summary>
	/// Derived classes supply the chart and its behaviour through the virtual hooks below; each
	/// default does nothing or returns null.
	/// </summary>
	public class SingleChartWindowSettings : DialogBaseClass
		{
		#region Const Strings

		protected const string Channel_STRING = "Channel";
		protected const string SP = " ";
		protected const string ZOOM_STRING = "Zoom";
		protected const string SECONDS_STRING = "Seconds";

		//****************************
		// ZOOM Window constants
		protected const string ZOOM_WINDOWS_TITLE_STRING = "Zoom Window: Channel ";
		
		//**********		
		// Graph types
		protected const string Line_STRING = "Line";
		protected const string Point_STRING = "Point";
		protected const string Spline_STRING = "Spline";
		protected const string StepLine_STRING = "StepLine";

		//**********		
		// XY Window constants
		protected const string LEFT_STRING = "left";
		protected const string RIGHT_STRING = "right";
		protected const string XY_WINDOWS_TITLE_STRING = "XY Window:";


		#endregion ConstStstrings

		protected IDataSource MDataSource;
		protected ECorderSpeed Speed;			// set in CalcChartingSeries()
		protected double StartTime;
		protected const long MaxSamples = 20000;

		private Chart myChart;

		#region Virtual Methods
		// Hooks you can override in your child class
		protected virtual void SelectionHasChanged(SelectionV2C newSelections)
			{ }
		protected virtual Chart GetChart() // must have
			{ return null; }
		protected virtual ChartArea GetChartArea()
			{ return null; }
		protected virtual void InitWindow()
			{ }
		protected virtual void SetUpChart()
			{ }
		protected virtual void NoSelection()
			{ }
		protected virtual void ReLoadSettings()		// called on notification of new RalvivoCommonLib.settings.
			{ }
		protected virtual void ReLoadChart()
			{ }

		#endregion  Virtual Methods


		/// <summary>
		/// Handler registered with the notification center: a selection change with a Selection
		/// payload goes to SelectionHasChanged, received data triggers ReLoadChart, and a user
		/// selection change triggers ReLoadSettings; other message ids are ignored.
		/// </summary>
		protected void ManagementEvent(object sender, EventMessageV2 e)
			{
			switch (e.MessageId)
				{
				case MessageId.SelectionChangedE:
					if (e.PayLoadType == PayLoadType.Selection)
						SelectionHasChanged(e.MessageData as SelectionV2C);
					break;

				case MessageId.DataRecevicedE:
					ReLoadChart();
					break;

				case MessageId.SelectionChangedUser:
					ReLoadSettings();
					break;
				}
			}

		#region Find Dec Place Helper

		/// <summary>
		/// Counts how many times v must be multiplied by ten before its integer part is positive,
		/// adding one decimal place each time and capping at six extra places. For example, 0.05
		/// becomes 0.5 and then 5, so it returns 3 with format "###,##0.000". Any value of 1 or
		/// more returns 1 with "###,##0.0". Zero or a negative value never passes the test and
		/// returns 7.
		/// </summary>
		protected int FindDecPlace(double v, out string format)
			{						
			// code taken from oscilloscope display
			format = "###,##0.0";

			int dp = 1;
			// we want 6 digits
			int count = 6;
			while (count-- > 0)
				{
				double floor = Math.Floor(v);
				if (floor > 0)
					{
					return dp;
					}
				else
					{
					dp++;
					format += '0';
					v *= 10;
					}
				}
			return dp;
			}

		#endregion  Find Dec Place Helper


		#region Ctors and Dtor

		protected SingleChartWindowSettings() 
			{ 
			InitWindow();
			}

		/// <summary>
		/// Order matters here: the UI is built and InitWindow runs before the chart is set up, and
		/// the selection hook runs last. These virtual calls run the derived overrides before the
		/// derived constructor body has run.
		/// </summary>
		protected SingleChartWindowSettings(IDataSource storagetLayer, SelectionV2C currentSelection)
			{
			SetupUI(DialogStyeE.SizableE);

			InitWindow();

			this.MDataSource = storagetLayer;

			NotificationCenterV2.GetNc().Register(ManagementEvent, ClassId.ManagementLayerE);
			NotificationCenterV2.GetNc().Register(ManagementEvent, ClassId.ChartViewE);

			SetUpChart();

			// A missing or empty selection takes the NoSelection path, so the window always starts
			// in one of the two states.
			if (currentSelection != null && currentSelection.HasSelection)
				SelectionHasChanged(currentSelection);
			else
				this.NoSelection();
			}

		/// <summary>
		/// Removes both registrations made by the data-source constructor so the notification
		/// center stops calling this instance.
		/// </summary>
		~SingleChartWindowSettings()
			{
			NotificationCenterV2.GetNc().DeRegister(ManagementEvent, ClassId.ManagementLayerE);
			NotificationCenterV2.GetNc().DeRegister(ManagementEvent, ClassId.ChartViewE);
			}

		#endregion  Ctors and Dtor


		#region Printing Methods

		/// <summary>
		/// Renders myChart to a bitmap of its own size and draws it at the top-left of the page;
		/// printDoc must set myChart before printing starts.
		/// </summary>
		protected void Doc_PrintPage(object sender, PrintPageEventArgs e)
			{
			using (Bitmap bm = new Bitmap(myChart.Width, myChart.Height))
				{
				myChart.DrawToBitmap(bm, new System.Drawing.Rectangle(0,0, bm.Width, bm.Height));
				e.Graphics.DrawImage(bm, new System.Drawing.Rectangle(0, 0, bm.Width, bm.Height));
				}
			}

		/// <summary>
		/// The first chart title is hidden while printing and shown again afterwards, whether or
		/// not the user cancels either dialog. With preview, printing happens only if the preview
		/// dialog also returns OK.
		/// </summary>
		protected void printDoc(bool preview, Chart chart)
			{
			this.myChart = chart;

			chart.Titles[0].Visible = false;

			PrintDialog p = new PrintDialog();
            PrintDocument doc = new PrintDocument();
            PrinterSettings settings = new PrinterSettings();
			p.Document = doc;
            doc.PrintPage += Doc_PrintPage;

            p.PrinterSettings = settings;
			if (p.ShowDialog() == DialogResult.OK)
				{
				if (preview == true)
					{
					PrintPreviewDialog pd = new PrintPreviewDialog
						{
							Document = doc
						};
					if (pd.ShowDialog() == DialogResult.OK)
						doc.Print();
					}
				else
					doc.Print();
				}
			chart.Titles[0].Visible = true;
			}		
			

		/// <summary>
		/// Builds an enhanced metafile that uses the form's device context as reference. The chart
		/// is painted into the metafile across the client rectangle, and the result goes on the
		/// clipboard with the title hidden.
		/// </summary>
		protected void CopyChartToClipboard (Chart chart)
			{
			chart.Titles[0].Visible = false;

			using (Graphics g = this.CreateGraphics())
				{
				using (System.Drawing.Imaging.Metafile mf = new System.Drawing.Imaging.Metafile(g.GetHdc(), System.Drawing.Imaging.EmfType.EmfPlusDual))
					{
					// The device context is released before the metafile is drawn into, because
					// the graphics object cannot be used while it is held.
					g.ReleaseHdc();
					using (Graphics g1 = Graphics.FromImage(mf))
						{
						// The draw method will fill the background with transparent...
						// We have to save the color before the drawing and replace the 
						// Chart's background color
						Color c = chart.BackColor;
						chart.BackColor = Color.Transparent;
						chart.Printing.PrintPaint(g1, this.ClientRectangle);
						chart.BackColor = c;
						}
					
					// Method copy the enchanced metafile.
					RalvivoCommon.ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, mf);
					}
				}
			chart.Titles[0].Visible = true;

			}

		#endregion End Printing Methods



		//##################################################
		// Used for forms, based on Global settings
		// over ride VRib settings

		protected IVirtualUnits mUnitsVerticalLeft;     // for current selections in left hand dropdown
		protected SelectionV2C mCurrentSelections;      // for current selections


		/// <summary>
		/// Colours both cursors with the global waveform cursor colour and the grids with the
		/// graticule colour, both taken from the quick-set display settings; the secondary axes are
		/// styled only when axis2 is true.
		/// </summary>
		protected void ApplyGlobalSettings(ChartArea chartArea, bool axis1, bool axis2=false)
			{
			System.Windows.Forms.DataVisualization.Charting.Cursor y = chartArea.CursorY;
			System.Windows.Forms.DataVisualization.Charting.Cursor x = chartArea.CursorX;

			// Cursor Properties	
			ApplicationGlobals.ColorListE line = QuickSetSettings.QuickSet_DisplaySettings.Helper_WaveformCursorLine_Color;
			ApplicationGlobals.ColorListE Graticule = QuickSetSettings.QuickSet_DisplaySettings.Helper_Graticule_Color;

			Color vv = ApplicationGlobals.GetColor(line);
			x.LineColor = vv;
			y.LineColor = vv;
			x.LineWidth = 1;
			x.LineDashStyle = ChartDashStyle.Solid;
			// Interval 0 lets the cursor move freely instead of snapping to interval steps.
			x.Interval = 0;

			y.LineWidth = 1;
			y.LineDashStyle = ChartDashStyle.Solid;
			y.Interval = 0;

			Color cc = ApplicationGlobals.GetColor(Graticule);
			chartArea.AxisX.MajorGrid.LineColor = cc;
			chartArea.AxisY.MajorGrid.LineColor = cc;

			chartArea.AxisY.LineWidth = 1;
			chartArea.AxisX.LineWidth = 1;

			if (axis2 == true)
				{
				chartArea.AxisY2.MajorGrid.LineColor = cc;
				chartArea.AxisX2.MinorGrid.LineColor = cc;
				chartArea.AxisX2.MajorGrid.LineColor = cc;
				chartArea.AxisY2.MajorGrid.LineColor = cc;

				chartArea.AxisY2.LineWidth = 1;
				chartArea.AxisX2.LineWidth = 1;
				chartArea.AxisY2.MajorGrid.LineColor = cc;
				chartArea.AxisX2.MinorGrid.LineColor = cc;
				}
			}
		} // end class
	}

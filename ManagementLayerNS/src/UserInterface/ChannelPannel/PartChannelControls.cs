/*
 * A WinForms user control for one channel of a channel panel. It shows the channel name, a gain
 * drop-down, a reading label and an icon whose tooltip sums up the hardware settings, and its
 * functions button opens a menu of input amplifier, arithmetic and unit conversion dialogs. Data
 * comes from the parent panel's storage and device layers, so a parent must be set through
 * SetParent or the one-argument constructor before loading, reading or menu actions. Gain,
 * arithmetic and unit changes go back to storage and usually raise a GraphInvalidE message so the
 * graph redraws. SelectionInfo holds a chart selection and uses Double.MaxValue to mean "not set".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using InterfaceFactoryNS;
using InterfaceFactoryNS.Interfaces;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using InterfaceFactoryNS.QuickSetSettings.NeedWork;

using ManagementLayerNS.Channel_Management;
using ManagementLayerNS.UserInterface.Dialogs;
using ManagementLayerNS.UserInterface.HardWareDialogs;
using ManagementLayerNS.UserInterface.HardWareDialogs.InputAmplifier;

using Arithmetic;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    /// <summary>
    /// Per-channel strip of controls; it reads and writes its settings through the parent panel's
    /// ManagementObjectCollection.
    /// </summary>
    public class PartChannelControls : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label ValueText;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button FunctionsButton;
        private System.Windows.Forms.TextBox ChannelTextBox;
        private System.Windows.Forms.ComboBox DropDownList;
        /// <summary>
        /// Null until SetParent or the one-argument constructor runs; the gain, reading and menu
        /// paths read it, and only the three dialog handlers check it for null first.
        /// </summary>
        private ChannelPannelBase mChartParent;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True only while LoadUI fills the drop-down, so that DropDownList_SelectedIndexChanged
        /// ignores its own selection changes and writes no gain back to storage.
        /// </summary>
        private bool SetupDialog { get; set; }

        /// <summary>
        /// Set by Reload from the channel's marker info; when true, SetValue shows a difference
        /// against the marker instead of the plain reading.
        /// </summary>
        private bool MarkerChannel { get; set; }

        /// <summary>
        /// When this is null, UnitsConversion_EventHandler raises a GraphInvalidE message instead
        /// of calling it.
        /// </summary>
        readonly ScaleChartControl.UpdateGraphDelegate mUpdateGraphDelegate;

        /// <summary>
        /// Parameterless constructor with no parent; the gain list and name stay as set by the
        /// designer until SetParent is called.
        /// </summary>
        public PartChannelControls()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            SetupDialog = false;
            MarkerChannel = false;

            // With null info the tooltip is just the text box's current text, which is the
            // designer default at this point.
            InitPopUp(null);
        }


        public void ResetReading()
        {
            ValueText.Text = "";
        }

        /// <summary>
        /// The gain list needs both conditions (not sampling and hardware connected); the functions
        /// button depends only on sampling.
        /// </summary>
        public void SetSamplingState(Boolean sampling, Boolean hardware_connected)
        {
            DropDownList.Enabled = ((!sampling) & hardware_connected);
            FunctionsButton.Enabled = (!sampling);
        }


        public void SetParent(ChannelPannelBase pannelBase)
        {
            mChartParent = pannelBase;
            LoadUI();
        }

        /// <summary>
        /// Maps the virtual channel to its hardware channel through the default-settings channel
        /// and asks the document quick-set for that channel's gains; an unmapped channel or missing
        /// default settings yields an empty list.
        /// </summary>
        List<String> GainList(out Int32 index)
        {
            IStorage iS = this.mChartParent.ManagementObjectCollection.StoragetLayer;

            DocumentQuickSetI docset = iS.GetDocumentQuickSet();
            HardwareClientChannelIndex channel = HardwareClientChannelIndex.HWChannelNotConnected;

            IVirtualChannelData def_channel = iS.GetDefaultSettingsChannel(mChartParent.RChannel.Channel);

            if (def_channel != null)
            {
                channel = def_channel.HardWareChannelNumber;
            }

            // The out value must be set before the early return; -1 tells LoadUI that nothing is
            // selected.
            index = -1;

            if (channel == HardwareClientChannelIndex.HWChannelNotConnected)
            {

                return new List<String>();
            }

            return docset.GetGainsListForHardwareChannel(channel, out index);
        }
        
        


        /// <summary>
        /// Fills the name box and gain list from the parent; filling the list can raise
        /// SelectedIndexChanged, which SetupDialog suppresses until the end.
        /// </summary>
        void LoadUI()
        {
            SetupDialog = true;

            ChannelTextBox.Text = mChartParent.ChannelName();

            Int32 selected_index;
            List<String> ls = GainList(out selected_index);
            DropDownList.DataSource = ls;
            if (ls.Count > 0)
            {
                // Example: with four gains, an index of 2 shows the third entry, while -1 or 4
                // leaves the box blank.
                if ((selected_index >= 0) && (selected_index < ls.Count))
                {
                    DropDownList.Text = ls[selected_index];
                }
                else
                {
                    DropDownList.Text = "";

                }
            }
            else
            {
                DropDownList.Text = "";
            }
            
            SetupDialog = false;
        
        }

        #region Constructor

        public PartChannelControls(ChannelPannelBase pannelBase)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The parent is set first so the text box already holds the channel name when
            // InitPopUp(null) copies it into the tooltip.
            SetParent(pannelBase);

            InitPopUp(null);

        }
        #endregion Constructor

        /// <summary>
        /// The marker state is read again before the UI reloads, so later SetValue calls use the
        /// current marker setting.
        /// </summary>
        public void Reload()
        {
            ChannelMarkerInfo mi = new ChannelMarkerInfo(mChartParent.RChannel.Channel);
            MarkerChannel = mi.MarkerEnabled;

            LoadUI();
        }
        /// <summary>
        /// Formats a reading with the channel's units, using their decimal places and name, or the
        /// default significant digits and "V" when the channel has no units. NaN clears the label.
        /// </summary>
        public void SetValue(Double v)
        {
            IStorage isto = this.mChartParent.ManagementObjectCollection.StoragetLayer;

            IVirtualUnits ImyUnits = isto.GetUnits(this.mChartParent.RChannel);

            // The check comes after the units lookup, so storage is queried even for NaN.
            if (Double.IsNaN(v))
            {
                this.ValueText.Text = String.Empty;
                return;
            }
           
            Int32 DecimalPlaces   = (Int32)StringFormats.DefaultMouseCursorSignificantDigits;
            String UnitsName = "V";
            
            if (ImyUnits != null)
            {
                DecimalPlaces = ImyUnits.DecimalPlaces;
                UnitsName = ImyUnits.UnitsVName;
            }

            
            // Invariant culture keeps '.' as the decimal separator whatever the locale; this
            // string is used only when no marker is active.
            String astr = CommonTools.FixValues(v,DecimalPlaces).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitsName;

            if (MarkerChannel)
            {
                Single Xmarker;
                Double YMarker;

                isto.GetMarkerValue(mChartParent.RChannel, out Xmarker, out YMarker);


                // Shows "Δ " with the reading minus the marker's X value; e.g. v = 2.5 and marker
                // X = 1.0 pass 1.5 to FixValues before the units are added.
                this.ValueText.Text = "Δ " + CommonTools.FixValues(v - Xmarker,DecimalPlaces).ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitsName;
            }
            else
            {
                this.ValueText.Text = astr;
            }
        }
  
        /// <summary>
        /// Menu action that opens the front-end dialog for this virtual channel;
        /// FunctionsButton_Click adds it only while a device is connected.
        /// </summary>
        private void InputAmplifierButton_Click(object sender, System.EventArgs e)
        {
            if (mChartParent == null) return;

            VirtualChannelIndex Channel = mChartParent.RChannel.Channel;


            ShowInputAmplifier.OpenCorrectFrontEndDialog(mChartParent.ManagementObjectCollection, Channel);

          
        }

        /// <summary>
        /// Expects a menu item whose Tag holds a gain index; the (Int32) unboxing throws
        /// InvalidCastException for any other Tag type.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (sender as ToolStripMenuItem);
            if (item == null) return;
            
            if (item.Tag != null)
            {
                IStorage iS = this.mChartParent.ManagementObjectCollection.StoragetLayer;

                DocumentQuickSetI docset = iS.GetDocumentQuickSet();

                HardwareClientChannelIndex channel = iS.GetDefaultSettingsChannel(mChartParent.RChannel.Channel).HardWareChannelNumber;
                
                // The gain index is stored only for a valid hardware channel.
                if (channel.Valid())
                {
                    if (item.Tag != null)
                    {
                        Int32 index_to_set = (Int32)item.Tag;
                        docset.SetGainMenuIndexForHardwareChannel(channel,index_to_set);
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new ToolTip and attaches it to the warning icon. With no info or no
        /// hardware info it shows only the channel name; otherwise it shows a multi-line summary of
        /// sampling and hardware settings.
        /// </summary>
        public void InitPopUp(VirtualChannelInformation info)
        {
            // Create the ToolTip.
            ToolTip toolTip1 = new ToolTip();

            // Set up the delays for the ToolTip.
            toolTip1.AutoPopDelay = 5000;
            // Delays are in milliseconds: 1 s before showing, 5 s visible (AutoPopDelay), 0.5 s
            // between icons.
            toolTip1.InitialDelay = 1000;
            toolTip1.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            toolTip1.ShowAlways = true;

            if (info == null || info.ChannelHardWareInfo == null)
            {
                toolTip1.SetToolTip(this.pictureBox1, this.ChannelTextBox.Text);
            }
            else
            {
                StringBuilder sb = new StringBuilder();

                sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Sample_Settings", "Sampling settings")+":");

                // The speed line appears only when a speed list exists and SpeedRateIndex is not
                // negative.
                if ((info.ChannelHardWareInfo.SpeedSupported != null) && (info.ChannelHardWareInfo.SpeedRateIndex >= 0))
                {
                    sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Speed", "Speed")  + "=" + info.ChannelHardWareInfo.SpeedSupported[info.ChannelHardWareInfo.SpeedRateIndex]);
                }

                if (info.HardWareChannel.Valid())
                {
                    // The number shown is the value returned by ReturnZero2OneIndex, not the raw
                    // index.
                    sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_Channel", "Hardware Channel") + "=" + info.HardWareChannel.ReturnZero2OneIndex().Value.ToString());
                }
                
                // The gain line appears only when the range list has more entries than RangeIndex.
                if ((info.ChannelHardWareInfo.RangeSupported != null) && (info.ChannelHardWareInfo.RangeSupported.Count() > info.ChannelHardWareInfo.RangeIndex))
                {
                    sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_Gain", "Hardware Gain") + "= +/-" + info.ChannelHardWareInfo.RangeSupported[info.ChannelHardWareInfo.RangeIndex]);
                }

                // A filter value of 0 is shown as "OFF"; any other value is shown as its number.
                sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_Filter", "Filter") + "=" + (info.ChannelHardWareInfo.FilterValue == 0 ? "OFF" : info.ChannelHardWareInfo.FilterValue.ToString()));
                // FrontEndType is cast to an int and used as a position in FrontEndStringList.
                sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_Frontend", "Frontend") + "=" + info.ChannelHardWareInfo.FrontEndStringList[(Int32)info.ChannelHardWareInfo.FrontEndType]);

                sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_Invert", "Invert") + " " + (info.ChannelHardWareInfo.InvertEnabled ? "On" : "Off")); 
                sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_MainsFilter", "Mains Filter") + " " + (info.ChannelHardWareInfo.MainsFilter ? "On" : "Off")); 
                // Any coupling mode other than differential is shown as "Single-ended".
                sb.AppendLine(Panel_LanguageSupport.GetString("Channel_info_Hardware_Coupling_Mode", "Coupling Mode") + "= " + (info.ChannelHardWareInfo.CouplingMode == CouplingModeE.differential ? "Differential" : "Single-ended")); 

                toolTip1.SetToolTip(this.pictureBox1, sb.ToString());
            }

        }

        /// <summary>
        /// Builds a new context menu on each click. The amplifier entry's label is the localized
        /// "Input Amplifier" by default, the hardware front-end name when a device is connected and
        /// the channel is mapped, or "Unknown" when connected but unmapped.
        /// </summary>
        private void FunctionsButton_Click(object sender, EventArgs e)
        {
            String frontend = Panel_LanguageSupport.GetString("Channel_Right_Control_Pannel_Input_Amp", "Input Amplifier");

            IStorage iS = this.mChartParent.ManagementObjectCollection.StoragetLayer;

            IECorder iC = this.mChartParent.ManagementObjectCollection.IeCorderLayer;

            if ((iC != null) && (iC.DeviceConnected()))
            {
                HardwareClientChannelIndex channel = HardwareClientChannelIndex.HWChannelNotConnected;
                IVirtualChannelData def_channel = iS.GetDefaultSettingsChannel(mChartParent.RChannel.Channel);

                if (def_channel != null)
                {
                    channel = def_channel.HardWareChannelNumber;
                }

                frontend = channel != HardwareClientChannelIndex.HWChannelNotConnected ? iC.DeviceInterfaceI().HardwareCapabilitiesInterface.FrontendChannelName(channel) : "Unknown";

            }

            ContextMenuStrip dw = new System.Windows.Forms.ContextMenuStrip();
            dw.Items.Clear();

            // The amplifier entry is added only with a connected device; Arithmetic and Units
            // Conversion are always listed.
            if ((iC != null) && (iC.DeviceConnected()))
            {
                dw.Items.Add(frontend, null, new System.EventHandler(this.InputAmplifierButton_Click));
            }
            dw.Items.Add(Panel_LanguageSupport.GetString("Channel_Right_Control_DropDown_Arithmetic", "Arithmetic"), null, new System.EventHandler(this.Arithmetic_EventHandler));
            
            dw.Items.Add(Panel_LanguageSupport.GetString("Channel_Right_Control_DropDown_UnitConversion", "Units Conversion"), null, new System.EventHandler(this.UnitsConversion_EventHandler));

            // The menu opens just below the button's lower-left corner.
            dw.Show(this.FunctionsButton, new Point(0, FunctionsButton.Height));
        }

        /// <summary>
        /// Opens the unit conversion dialog for this channel and the panel's current selection;
        /// after OK the graph is refreshed through the delegate or a GraphInvalidE message.
        /// </summary>
        private void UnitsConversion_EventHandler(object sender, EventArgs e)
        {
            if (this.mChartParent == null) return;

            IStorage iS = this.mChartParent.ManagementObjectCollection.StoragetLayer;


            RecordVChannelIndex Channel = mChartParent.RChannel;
            
            SelectionV2C Selection = mChartParent.GetSelection();

            

            UnitConversion UnitC = new UnitConversion(this.mChartParent.ManagementObjectCollection, Channel.Channel, Selection);

            DialogResult result = UnitC.ShowDialog();

            if (result == DialogResult.OK)
            {
                if (mUpdateGraphDelegate == null)
                {
                    EventMessageV2 UpdateCurrentEntry = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.CurrentThread, MessageId.GraphInvalidE);
                    NotificationCenterV2.GetNc().RegisterEvent(UpdateCurrentEntry);
                    return;
                }

                mUpdateGraphDelegate();
            }
            

        }

        /// <summary>
        /// Edits the channel's global calculation settings. The dialog starts from the stored
        /// expression and enabled flag, and both are written back only after OK.
        /// </summary>
        private void Arithmetic_EventHandler(object sender, EventArgs e)
        {
            if (this.mChartParent == null) return;

            IStorage iS = this.mChartParent.ManagementObjectCollection.StoragetLayer;


            RecordVChannelIndex Channel = mChartParent.RChannel;

            IGlobalChannelSettings globals = iS.GetMasterDataStore().GlobalSettingForChannels.ChannelGlobalSetting(Channel.Channel);

            ArithmeticUI_Debug arithmeticUI = new ArithmeticUI_Debug(Channel.Channel)
            {
                Expression = globals.CalculationString,
                EnabledExpression = globals.CalculationEnabled
            };

            if (arithmeticUI.ShowDialog() == DialogResult.OK)
            {
                // The calculation stays enabled only if the user enabled it and the expression is
                // valid; an invalid expression is still saved but turned off.
                if (arithmeticUI.EnabledExpression&&arithmeticUI.ValidExpression)
                {
                    globals.CalculationEnabled = arithmeticUI.EnabledExpression;
                }
                else
                {
                    globals.CalculationEnabled = false;
                }
                globals.CalculationString = arithmeticUI.Expression;
                    
                EventMessageV2 UpdateCurrentEntry = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.CurrentThread, MessageId.GraphInvalidE);
                NotificationCenterV2.GetNc().RegisterEvent(UpdateCurrentEntry);
            }
        }

        /// <summary>
        /// Writes a user-chosen gain index to the quick-set and asks for a redraw; it does nothing
        /// while LoadUI runs or when SelectedIndex is -1 (no selection).
        /// </summary>
        private void DropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SetupDialog) return;

            Int32 index_select = DropDownList.SelectedIndex;
            if (index_select >= 0)
            {
                IStorage iS = this.mChartParent.ManagementObjectCollection.StoragetLayer;

                DocumentQuickSetI docset = iS.GetDocumentQuickSet();

                HardwareClientChannelIndex channel = iS.GetDefaultSettingsChannel(mChartParent.RChannel.Channel).HardWareChannelNumber;

                // Storage is updated only for a valid hardware channel, but the redraw message
                // below is raised in either case.
                if (channel.Valid())
                {
                  docset.SetGainMenuIndexForHardwareChannel(channel,index_select);
                }

                EventMessageV2 UpdateCurrentEntry = new EventMessageV2(ClassId.ManagementLayerE, ClassId.ManagementLayerE, RalvivoThreadsV2.CurrentThread, MessageId.GraphInvalidE);
                NotificationCenterV2.GetNc().RegisterEvent(UpdateCurrentEntry);

            }

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
       


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ValueText = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.FunctionsButton = new System.Windows.Forms.Button();
            this.ChannelTextBox = new System.Windows.Forms.TextBox();
            this.DropDownList = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ValueText
            // 
            this.ValueText.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ValueText.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ValueText.Location = new System.Drawing.Point(6, 32);
            this.ValueText.Name = "ValueText";
            this.ValueText.Size = new System.Drawing.Size(116, 28);
            this.ValueText.TabIndex = 11;
            this.ValueText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ManagementLayerNS.Properties.Resources.ErrProvWarning;
            this.pictureBox1.Location = new System.Drawing.Point(93, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(29, 26);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 12;
            this.pictureBox1.TabStop = false;
            // 
            // FunctionsButton
            // 
            this.FunctionsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FunctionsButton.Image = global::ManagementLayerNS.Properties.Resources.ArrowLarge;
            this.FunctionsButton.Location = new System.Drawing.Point(99, 63);
            this.FunctionsButton.Name = "FunctionsButton";
            this.FunctionsButton.Size = new System.Drawing.Size(22, 24);
            this.FunctionsButton.TabIndex = 16;
            this.FunctionsButton.UseVisualStyleBackColor = true;
            this.FunctionsButton.Click += new System.EventHandler(this.FunctionsButton_Click);
            // 
            // ChannelTextBox
            // 
            this.ChannelTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ChannelTextBox.Location = new System.Drawing.Point(6, 63);
            this.ChannelTextBox.Name = "ChannelTextBox";
            this.ChannelTextBox.ReadOnly = true;
            this.ChannelTextBox.Size = new System.Drawing.Size(87, 24);
            this.ChannelTextBox.TabIndex = 17;
            this.ChannelTextBox.Text = "Channel 1";
            // 
            // DropDownList
            // 
            this.DropDownList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DropDownList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DropDownList.FormattingEnabled = true;
            this.DropDownList.Location = new System.Drawing.Point(6, 3);
            this.DropDownList.Name = "DropDownList";
            this.DropDownList.Size = new System.Drawing.Size(81, 26);
            this.DropDownList.TabIndex = 18;
            this.DropDownList.SelectedIndexChanged += new System.EventHandler(this.DropDownList_SelectedIndexChanged);
            // 
            // PartChannelControls
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.DropDownList);
            this.Controls.Add(this.ChannelTextBox);
            this.Controls.Add(this.FunctionsButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.ValueText);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PartChannelControls";
            this.Size = new System.Drawing.Size(125, 110);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion;
	
    }

    /// <summary>
    /// Holds a chart selection: the pointer-down and pointer-up positions in data values and
    /// pixels, plus min, max and average statistics and an offset.
    /// </summary>
    public class SelectionInfo
    {
        public Double DownYPointValue { get;  set; }
        public Double DownXPointValue { get;  set; }
        public int DownYPoint { get;  set; }
        public int DownXPoint { get; set; }
        public Double UpYPointValue { get;  set; }
        public Double UpXPointValue { get; set;}
        public Double MinValuePoint { get; set;}
        public Double MaxValuePoint { get; set;}
        public Double AverageValuePoint { get; set;}
        public Double MinPixelPoint { get; set;}
        public Double MaxPixelPoint { get; set;}
        public Double AveragePixelPoint { get; set;}
        public Double Offset { get; set;}

        /// <summary>
        /// True only when none of the four value coordinates is Double.MaxValue; after Reset it is
        /// false, because UpXPointValue and DownYPointValue are set back to Double.MaxValue.
        /// </summary>
        public Boolean ValidRanges()
        {
            if ((UpYPointValue != Double.MaxValue) && (UpXPointValue != Double.MaxValue) &&
                (DownYPointValue != Double.MaxValue) && (DownXPointValue != Double.MaxValue))
            { 
                return true; 
            }
            
            return false;
        }

        void swap( ref Double a, ref Double b)
        {
            var tmp = a;
            a = b;
            b = tmp;
        }

        /// <summary>
        /// Orders each axis so Down &lt;= Up; e.g. DownY 5 and UpY 2 become 2 and 5, and equal
        /// values stay as they are.
        /// </summary>
        public void CheckXYOrder()
        {
            if (DownYPointValue > UpYPointValue)
            {
                var dwn = DownYPointValue;
                DownYPointValue = UpYPointValue;
                UpYPointValue = dwn;
            }
            if (DownXPointValue > UpXPointValue)
            {
                var dwn = DownXPointValue;
                DownXPointValue = UpXPointValue;
                UpXPointValue = dwn;
            }
            
        }

        /// <summary>
        /// Only the statistics, UpXPointValue and DownYPointValue are reset; DownXPointValue,
        /// UpYPointValue, the integer points and Offset keep their values.
        /// </summary>
        public void Reset()
        {
            MinValuePoint = MaxValuePoint = AverageValuePoint = Double.MaxValue;
            UpXPointValue = DownYPointValue = Double.MaxValue;
            // The pixel fields get Int64.MaxValue converted to double (about 9.22e18), not
            // Double.MaxValue.
            MinPixelPoint = MaxPixelPoint = AveragePixelPoint = Int64.MaxValue;
        }
        /// <summary>
        /// Calling Reset here means a new instance starts with ValidRanges() false.
        /// </summary>
        public SelectionInfo()
        {
            Reset();
        }
    }
}

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public class ChartTableLayoutPanel : System.Windows.Forms.TableLayoutPanel
    {
        private bool mChannelPanelResizing = false;
        private float mMouseDownYLocation = 0;
        private int mPannelRowIndexTracking = -1;
        private readonly InterfaceFactoryNS.CommonTypes.SelectionV2C mCurrentSelection = new InterfaceFactoryNS.CommonTypes.SelectionV2C();
        private UpdateHeights mUpdateHeights_callBack = null;
        private TimeTableLayoutPanel mTimePannel = null;

        public System.Collections.Generic.List<float> TableHeight { get; private set; }

        public ChartTableLayoutPanel()
        {
            this.MouseDown += this.tableLayoutPanel1_MouseDown;
            this.MouseMove += this.tableLayoutPanel1_MouseMove;
            this.MouseUp += this.tableLayoutPanel1_MouseUp;

			this.Resize += this.ResizeEvent;

			this.MouseLeave += this.tableLayoutPanel1_MouseLeave;

			this.TableHeight = new System.Collections.Generic.List<float>();
			for (int index = 0; index < 9; ++index)
			{
				this.TableHeight.Add(0);
			}
		}

        public void Init_SetUpChannels(int toalNumberOfChannels, UpdateHeights updateHeights_callBack)
        {
            mUpdateHeights_callBack = updateHeights_callBack;

            int height = this.Height / toalNumberOfChannels;
			for (int i = 0; i < toalNumberOfChannels; ++i)
			{
				var control = this.GetControlFromPosition(0, i);
				if (control != null)
				{
                    RowStyles[i].SizeType = System.Windows.Forms.SizeType.Absolute;
                    RowStyles[i].Height = height;
                    TableHeight[i] = height;

                    control.Dock = System.Windows.Forms.DockStyle.Fill;
				}
			}
		}

        public float GetHeightPercentage(InterfaceFactoryNS.CommonTypes.VirtualChannelIndex vchan)
        {
            int index = vchan.Value;
			if (index < this.RowStyles.Count && this.Height != 0)
			{
				return this.RowStyles[index].Height / this.Height;
			}
			return -1;
		}

		public void SetHeightPercentage(InterfaceFactoryNS.CommonTypes.VirtualChannelIndex vchan, float height)
		{
			int index = vchan.Value;
			if (index < this.RowStyles.Count && height >= 0 && this.Height != 0)
			{
				this.RowStyles[index].Height = height * this.Height;
			}
		}

		public void AddTimePanel(TimeTableLayoutPanel time)
        {
            mTimePannel = time;
        }

        #region Changing Size
        private void ResizeEvent(object sender, System.EventArgs e)
        {
            int height = this.Height;
            float current_heights = 0;
            for (int i = 0; i < this.RowStyles.Count; i++)
            {
                current_heights += this.RowStyles[i].Height;
            }

            if (height <= 1)
                return;

            this.SuspendLayout();

            for (int i = 0; i < this.RowStyles.Count; i++)
            {
                double percentage = this.RowStyles[i].Height / current_heights * height;
                if (percentage > 0)
                {
                    if (this.RowStyles[i].Height != (int)System.Math.Floor(percentage))
                    {
                        this.RowStyles[i].Height = (int)System.Math.Floor(percentage);
                    }
                }
            }

            int number = this.Controls.Count;
			for (int i = 0; i < number; ++i)
			{
				if (this.Controls[i] is ChannelPannelBase ctrl)
				{
					ctrl.Resizing();
				}
			}
			if(this.mTimePannel != null) { this.mTimePannel.Resizing(); }
			this.ResumeLayout();

            this.Invalidate();
            this.Refresh();
        }

        private void tableLayoutPanel1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                mChannelPanelResizing = true;
            }
        }

        public void MyResetCursor()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void MouseMoved(MyPoints myPoints)
        {
            this.tableLayoutPanel1_MouseMove(null, myPoints.mMouseEvent);
        }

        private void tableLayoutPanel1_MouseLeave(object sender, System.EventArgs e)
        {
            MyResetCursor();
            mChannelPanelResizing = false;
		}

        private void tableLayoutPanel1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int currentLoc = e.Y;
            if (!mChannelPanelResizing)
            {
                float heightLocation = 0;
                for (int i = 0; i < this.RowStyles.Count - 1; i++)
                {
                    heightLocation += this.RowStyles[i].Height;

                    if (currentLoc > (heightLocation - 2) && currentLoc < (heightLocation + 2))
                    {
                        mPannelRowIndexTracking = i;
                        mMouseDownYLocation = e.Y;
                        this.Cursor = System.Windows.Forms.Cursors.HSplit;
                        return;
                    }
                    mPannelRowIndexTracking = -1;
                    this.Cursor = System.Windows.Forms.Cursors.Arrow;
                }
            }
            else
            {
                if (mChannelPanelResizing && mPannelRowIndexTracking > -1)
                {
                    var downDirection = e.Y < mMouseDownYLocation;
                    var heightOfLastMove = System.Math.Abs(e.Y - mMouseDownYLocation);
                    mMouseDownYLocation = e.Y;

                    int indexUp = mPannelRowIndexTracking;
                    int indexDown = mPannelRowIndexTracking + 1;
                    if (!downDirection)
                    {
                        indexUp = mPannelRowIndexTracking + 1;
                        indexDown = mPannelRowIndexTracking;
                    }

                    if (RowStyles[indexUp].Height == 1)
                    {
                        int newIndex = -1;
                        if (!downDirection)
                        {
                            for (int i = indexUp; i < this.RowStyles.Count; i++)
                            {
                                if (this.RowStyles[i].Height > 1)
                                {
                                    newIndex = i;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int i = indexUp; i >= 0; i--)
                            {
                                if (this.RowStyles[i].Height > 1)
                                {
                                    newIndex = i;
                                    break;
                                }
                            }
                        }
                        indexUp = newIndex;
                    }

                    if (mPannelRowIndexTracking > -1 && indexUp > -1 && indexDown > -1)
                    {
                        //Changing the size 
                        float currentHeightUp = RowStyles[indexUp].Height;
                        float newheightUp = (currentHeightUp - heightOfLastMove) >= 1 ? (currentHeightUp - heightOfLastMove) : 1;
                        float newheightDown = currentHeightUp - newheightUp;

                        RowStyles[indexUp].SizeType = System.Windows.Forms.SizeType.Absolute;
                        RowStyles[indexUp].Height = newheightUp;
                        RowStyles[indexDown].SizeType = System.Windows.Forms.SizeType.Absolute;
                        RowStyles[indexDown].Height += newheightDown;

                        if (mUpdateHeights_callBack != null)
                        {
                            mUpdateHeights_callBack(indexUp, (RowStyles[indexUp].Height / this.Height));
                            mUpdateHeights_callBack(indexDown, (RowStyles[indexDown].Height / this.Height));
                        }
                    }
                }
            }
        }

        private void tableLayoutPanel1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                mChannelPanelResizing = false;
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region Selections
        public InterfaceFactoryNS.CommonTypes.SelectionV2C GetSelections()
        {
            InterfaceFactoryNS.CommonTypes.SelectionV2C returnSelection = new InterfaceFactoryNS.CommonTypes.SelectionV2C();
            int number = this.Controls.Count;
            for (int i = 0; i < number; ++i)
            {
                if (this.Controls[i] is ChannelPannelBase ctrl)
                {
                    var get = ctrl.GetSelection();
                    if (get != null)
                    {
                        if (get.SelectionStart.Seconds != get.SelectionEnd.Seconds)
                        {
                            returnSelection.AddSelection(get);
                        }
                    }
                }
            }
            return returnSelection;
        }

        public void UpdateSelectionSelections(InterfaceFactoryNS.CommonTypes.VirtualChannelIndex channel, bool exclude)
        {
            int number = this.Controls.Count;
            bool selectionUpdate = false;

            for (int i = 0; i < number; ++i)
            {
                if (this.Controls[i] is ChannelPannelBase ctrl)
                {
                    if (exclude && channel == ctrl.RChannel.Channel) continue;

                    if (!mCurrentSelection.HasChannelSelected(ctrl.RChannel.Channel))
                    {
                        if (ctrl.ClearSelection())
                        {
                            selectionUpdate = true;
                        }
                    }
                    else
                    {
                        if (ctrl.SetSelection(mCurrentSelection.SelectionStart.Seconds, mCurrentSelection.SelectionEnd.Seconds))
                        {
                            selectionUpdate = true;
                        }
                    }
                }
            }
            if (selectionUpdate)
            {
                InterfaceFactoryNS.EventMessageV2 newEvent = new InterfaceFactoryNS.EventMessageV2(
                    InterfaceFactoryNS.ClassId.ManagementLayerE,
                    InterfaceFactoryNS.ClassId.ChartViewE,
                    InterfaceFactoryNS.RalvivoThreadsV2.MainThread,
                    InterfaceFactoryNS.MessageId.SelectionChangedE,
                    InterfaceFactoryNS.PayLoadType.Selection,
                    mCurrentSelection,
                    InterfaceFactoryNS.PayLoadType.None,
                    null);
                InterfaceFactoryNS.NotificationCenterV2.GetNc().RegisterEvent(newEvent);
            }
        }

        public void ClearAllSelections(InterfaceFactoryNS.CommonTypes.VirtualChannelIndex channel, bool exclude)
        {
            mCurrentSelection.Reset();
            UpdateSelectionSelections(channel, exclude);
        }

        public void AddExtraChannelSelection(InterfaceFactoryNS.CommonTypes.VirtualChannelIndex channel)
        {
            mCurrentSelection.AddSelection(channel);
            UpdateSelectionSelections(channel, false);
        }

        public void SetSelections(InterfaceFactoryNS.CommonTypes.SelectionV2C selection)
        {
            mCurrentSelection.NewSelection(selection);
            UpdateSelectionSelections(InterfaceFactoryNS.CommonTypes.VirtualChannelIndex.UnSetChannel, false);
        }
        #endregion

        public void ChangeZoom(bool enabled, ZoomRatesE samplePerPoint)
        {
            int number = this.Controls.Count;
            for (int i = 0; i < number; ++i)
            {
                (this.Controls[i] as ChannelPannelBase).ChangeZoom(enabled, samplePerPoint);
            }

            if(mTimePannel != null)
            {
                mTimePannel.ChangeZoom(enabled, samplePerPoint);
            }
        }

        public void ZoomWindowMoved(double start, double length)
        {
            int number = this.Controls.Count;
            for (int i = 0; i < number; ++i)
            {
                (this.Controls[i] as ChannelPannelBase).ZoomWindowMoved(start, length);
            }
        }

        #region Not Needed
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ChartTableLayoutPanel
            // 
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Holds one user comment tied to a span of a recording: its text and notes, record index, channel
 * mask, start and end time, where it is placed, a version and an ID. Each value lives in a
 * DataSType wrapper built with MyDataSType and its own number from 1 to 9. The public properties
 * convert between those stored primitives and the richer types RecordIndex, TimeIndex and
 * BitsClass. The selection constructor first runs the default constructor, so every wrapper exists
 * before its setters write to them. Export_Text writes a labelled text summary of the comment.
 */
using System;
using System.Globalization;
using System.Text;

using RalvivoCommon;

using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;

namespace InterfaceFactoryNS.CommonTypes
{
    public class CommentsSettings : FileManagementBase, CommentsSettingsI
    {
        /// <summary>
        /// Version number stamped into every new comment through commentVersionDV.
        /// </summary>
        private const int CommentVersionConst = 1;

        /// <summary>
        /// Backing stores for the properties below; each is created in the default constructor, so
        /// none is null once an instance exists.
        /// </summary>
        private readonly DataSType<string> commentsDV;
        private readonly DataSType<int> recordIndex16DV;
        private readonly DataSType<double> commentIDDV;
        private readonly DataSType<int> commentVersionDV;
        private readonly DataSType<double> startPointDV;
        private readonly DataSType<double> endPointDV;
        private readonly DataSType<int> channelsDV;
        private readonly DataSType<CommentLocationE> commentLocationDV;
        private readonly DataSType<string> commentsNotesDV;


        public override GUID_ID.MyGuid GUIDForClass()
        {
            return GUID_ID.Guid_Block_CommentsSettings;
        }

        /// <summary>
        /// Returns success without reading or writing anything, so this override adds no V2 binary
        /// data of its own.
        /// </summary>
        protected override bool ImportOrExportDataV2(IFileAccessEQ file)
        {
            return true;
        }

        public CommentsSettings()
        {
            // Record, start, end and channels default to -1 until the selection constructor or a
            // setter fills them.
            commentsDV = new DataSType<string>("New Comment", MyDataSType, 1, -1);
            recordIndex16DV = new DataSType<int>(-1, MyDataSType, 2, -1);
            startPointDV = new DataSType<double>(-1, MyDataSType, 3, -1);
            endPointDV = new DataSType<double>(-1, MyDataSType, 4, -1);
            channelsDV = new DataSType<int>(-1, MyDataSType, 5, -1);
            commentLocationDV = new DataSType<CommentLocationE>(CommentLocationE.AtSelection, MyDataSType, 6, -1);
            commentsNotesDV = new DataSType<string>("", MyDataSType, 7, -1);
            commentVersionDV = new DataSType<int>(CommentVersionConst, MyDataSType, 8, -1);
            // The ID is the local creation time as an OLE Automation date, a double counting days,
            // and CommentID's setter is private.
            commentIDDV = new DataSType<double>(DateTime.Now.ToOADate(), MyDataSType, 9, -1);
        }

        /// <summary>
        /// Copies the span, channels and record of a selection into the comment; Selection is set
        /// only here and stays null after the default constructor.
        /// </summary>
        public CommentsSettings(SelectionV2C selection)
            : this()
        {
            Comment = "New Comment";
            CommentNotes = "";
            Channels = selection.ChannelSelected;
            StartPoint = selection.SelectionStart;
            EndPoint = selection.SelectionEnd;
            Selection = new SelectionV2C(selection);
            RecordIndex = selection.Record;
        }

        /// <summary>
        /// Marks the comment to be inserted at the end rather than at the selection, which is the
        /// default placement.
        /// </summary>
        public void AtEnd()
        {
            CommentLocation = CommentLocationE.InsertAtEnd;
        }

        public void Export_Text(ITxtAccessEQ file)
        {
            StringBuilder sb = new StringBuilder();
            file.TxtCommentWithSpace("Scan");
            // Record indexes are written one-based: index 0 prints as "1", and the default -1
            // prints as "0".
            file.TxtCommentWithSpace((RecordIndex.Value + 1).ToString(CultureInfo.InvariantCulture));
            file.TxtCommentWithSpace("Channels");
            file.TxtCommentWithSpace(Channels.ExportTextChannelList());
            file.TxtCommentWithSpace("Start");
            // Start and end are written in seconds as numeric points, not as comment text.
            file.DataPointWithSpace(StartPoint.Seconds);
            file.TxtCommentWithSpace("End");
            file.DataPointWithSpace(EndPoint.Seconds);
            file.TxtCommentWithSpace("Comment");
            file.TxtCommentWithSpace(Comment);
        }

        #region CommentsSettingsI Members

        public string Comment
        {
            get { return commentsDV.Value; }
            set { commentsDV.Value = value; }
        }

        public RecordIndex RecordIndex
        {
            // Each get builds a new wrapper from the stored int, so changing the returned object
            // does not change the comment; assign the property instead.
            get { return new RecordIndex(recordIndex16DV.Value); }
            set { recordIndex16DV.Value = value.Value; }
        }


        public TimeIndex StartPoint
        {
            get { return new TimeIndex(startPointDV.Value); }
            set { startPointDV.Value = value.Seconds; }
        }

        public TimeIndex EndPoint
        {
            get { return new TimeIndex(endPointDV.Value); }
            set { endPointDV.Value = value.Seconds; }
        }

        public SelectionV2C Selection { get; private set; }

        public BitsClass Channels
        {
            get { return new BitsClass(channelsDV.Value); }
            set { channelsDV.Value = value.Value; }
        }

        public CommentLocationE CommentLocation
        {
            get { return commentLocationDV.Value; }
            set { commentLocationDV.Value = value; }
        }

        public string CommentNotes
        {
            get { return commentsNotesDV.Value; }
            set { commentsNotesDV.Value = value; }
        }

        public double CommentID
        {
            get { return commentIDDV.Value; }
            private set { commentIDDV.Value = value; }
        }

        public int CommentVersion
        {
            get { return commentVersionDV.Value; }
            private set { commentVersionDV.Value = value; }
        }

        #endregion
    }
}

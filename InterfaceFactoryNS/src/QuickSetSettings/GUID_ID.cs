/*
 * Keeps a process-wide registry of named settings and data-block GUIDs. Each static MyGuid field
 * built with the singleton's list adds itself during static initialization, so the registry fills
 * in declaration order. FindGuid first looks for an exact match in that registry. If none is
 * found, it asks ObjectFactoryBank to split the id into an original GUID and an index, and returns
 * a copy of the matching entry that carries that index. An Index of -1 means not yet resolved, and
 * 0 marks an exact match.
 */
using System;
using System.Collections.Generic;

namespace InterfaceFactoryNS.QuickSetSettings
{
    public class GUID_ID
    {
        /// <summary>
        /// Sentinel passed by GlobalScanSetting to its base constructor.
        /// </summary>
        public const int ObjectValueNotUsed = -99;

        public static MyGuid FindGuid(Guid id)
        {
            MyGuid myGuid = null;

            // An exact match returns the shared registry entry itself and sets its Index to 0.
            // Every holder of that static field then sees Index 0.
            foreach (MyGuid guid1 in SingletonGL.Instance.GuidList())
            {
                if (guid1.Guid.Equals(id))
                {
                    myGuid = guid1;
                    myGuid.Index = 0;
                    return myGuid;
                }
            }

            // The same id is split again on every iteration, so the result is identical each time.
            // The first registered entry equal to the original GUID wins.
            foreach (MyGuid guid1 in SingletonGL.Instance.GuidList())
            {
                Guid originalGuid;
                int index;

                ObjectFactoryBank.GetOrigianlGuidAndId(id, out originalGuid, out index);

                if (guid1.Guid.Equals(originalGuid))
                {
                    // A copy is returned so the registry entry's Index is not changed by a derived
                    // lookup.
                    MyGuid newGid = new MyGuid(guid1);
                    newGid.Index = index;

                    return newGid;
                }
            }
            // Still null here, because myGuid is assigned only on the exact-match path, which has
            // already returned.
            return myGuid;
        }//FindGuid


        public class MyGuid
        {
            public Guid Guid { get; private set; }
            public string Description { get; private set; }
            public int Index { get; set; }

            /// <summary>
            /// Adds itself to the given list during construction, so a null list throws. Index
            /// starts at -1.
            /// </summary>
            public MyGuid(string guid, List<MyGuid> myGuidList,
                string description)
            {
                this.Guid = new Guid(guid);
                this.Description = description;
                myGuidList.Add(this);
                this.Index = -1;
            }

            /// <summary>
            /// Does not register the copy and resets Index to -1; FindGuid sets the index
            /// afterwards.
            /// </summary>
            public MyGuid(MyGuid myGuid)
            {
                this.Guid = myGuid.Guid;
                this.Description = myGuid.Description;
                this.Index = -1;
            }

            /// <summary>
            /// Builds an entry from an existing Guid without adding it to any list.
            /// </summary>
            public MyGuid(Guid myGuid, string description = "No description given")
            {
                this.Guid = myGuid;
                this.Description = description;
                this.Index = -1;
            }
        }//class


        #region Guid's
         /// <summary>
         /// Static field initializers run in textual order, so each entry below is appended to the
         /// singleton list in the order it is declared. FindGuid's first-match search therefore
         /// favours earlier declarations.
         /// </summary>
         public static MyGuid NULL_Settings = new MyGuid(
            "FAA490D3-7514-4773-0001-000000000000",
            SingletonGL.Instance.GuidList(),
            "NULL Settings - when no setting is found");


        public static MyGuid Guid_DisplaySettings = new MyGuid(
            "FAA490D3-7514-4778-0001-000000000000",
            SingletonGL.Instance.GuidList(),
           "Display Settings");

        public static MyGuid Guid_StimulatorOutPutSettings = new MyGuid(
             "56BB3319-A744-494C-0002-000000000000",
             SingletonGL.Instance.GuidList(),
            "Stimulator Output Settings");

        public static MyGuid Guid_GlobalVirtualChannelSettings= new MyGuid(
            "AE39B712-EA5F-4955-0003-000000000000",
            SingletonGL.Instance.GuidList(),
           "Global Virtual Channel Settings");

        public static MyGuid Guid_GlobalScanSetting = new MyGuid(
            "AE39B713-EA5F-4955-0003-000000000000",
            SingletonGL.Instance.GuidList(),
           "Global Scan Settings");

        public static MyGuid Guid_TriggerSettings= new MyGuid(
            "56BB3319-A744-494D-0002-000000000000",
            SingletonGL.Instance.GuidList(),
           "Trigger sampling Settings");


        public static MyGuid Guid_ECorderInputChannelSettings = new MyGuid(
            "87D66189-F8E1-4352-0005-000000000000",
            SingletonGL.Instance.GuidList(),
           "ECorder Input Channel Settings");

        public static MyGuid Guid_C4DFrontEndKeySettings = new MyGuid(
            "C883E206-EB66-4118-0004-000000000000",
            SingletonGL.Instance.GuidList(),
           "C4D Frontend Settings");

        public static MyGuid Guid_PotentiostatEndKeySettings = new MyGuid(
             "C883E206-EB66-4119-0009-000000000000",
             SingletonGL.Instance.GuidList(),
            "Potentiostat Frontend Settings");

        public static MyGuid Guid_UnUsed_Settings = new MyGuid(
            "C883E206-EB67-4119-0009-000000000000",
            SingletonGL.Instance.GuidList(),
           "Place Holder GUID");

        public static MyGuid Guid_PodInputFrontEndsSettings = new MyGuid(
            "6E9856E6-272C-43DD-0007-000000000000",
            SingletonGL.Instance.GuidList(),
            "Pod Frontends Settings");

        public static MyGuid Guid_ScopeSettings = new MyGuid(
            "E96613BE-272C-43DD-0008-000000000000", 
            SingletonGL.Instance.GuidList(),
            "Application settings");

        public static MyGuid Guid_MenuSettings = new MyGuid(
          "E96613BE-272C-43DD-0009-000000000000",
          SingletonGL.Instance.GuidList(),
          "Menu Settings");

        public static MyGuid Guid_DataPadSettings = new MyGuid(
            "FAA490D3-7514-4778-0010-000000000000",
            SingletonGL.Instance.GuidList(),
           "DataPad Settings");

        public static MyGuid Guid_ZoomWindowSettings = new MyGuid(
           "FAA490D3-7514-4779-0011-000000000000",
           SingletonGL.Instance.GuidList(),
          "Zoom Window Settings");

        public static MyGuid Guid_XYWindowSettings = new MyGuid(
            "FAA490D3-7514-4779-0012-000000000000",
            SingletonGL.Instance.GuidList(),
           "XY Window Settings");

        public static MyGuid Guid_StartOfSettings = new MyGuid(
            "3B3477A1-C7B6-4C4E-9000-000000000000",
            SingletonGL.Instance.GuidList(),
            "Guid_StartOfSettings");

        public static MyGuid Guid_EndOfSettings = new MyGuid(
            "3B3477A1-C7B6-4C4E-9999-000000000000",
            SingletonGL.Instance.GuidList(),
            "Guid_EndOfSettings");

        public static MyGuid Guid_StartOfObjectFactoryBank = new MyGuid(
            "3B3477A1-C7B6-4C4E-9001-000000000000",
            SingletonGL.Instance.GuidList(),
            "Guid_StartOfObjectFactoryBank");


        public static MyGuid Guid_EndOfObjectFactoryBank = new MyGuid(
            "3B3477A1-C7B6-4C4E-9998-000000000000",
            SingletonGL.Instance.GuidList(),
            "Guid_EndOfObjectFactoryBank");

        public static MyGuid Guid_Block_Units = new MyGuid(
           "50000000-0000-0001-0000-000000000000",
           SingletonGL.Instance.GuidList(),
           "Channel units");

        public static MyGuid Guid_Block_CommentsSettings = new MyGuid(
             "50000000-0000-0002-0000-000000000000",
             SingletonGL.Instance.GuidList(),
             "Comment Settings");

        public static MyGuid Guid_Block_CommentsSettingsList= new MyGuid(
           "50000000-0000-0002-0001-000000000000",
           SingletonGL.Instance.GuidList(),
           "Comments Settings Lists");

        public static MyGuid Guid_Block_ObjectFactoryBank = new MyGuid(
             "50000000-0000-0003-0000-000000000000",
             SingletonGL.Instance.GuidList(),
            "ObjectFactoryBank");

        /// <summary>
        /// These later fields reach the same registry through qualified names; the registration is
        /// identical to the entries above.
        /// </summary>
        public static GUID_ID.MyGuid Guid_Block_RecordingSettings = new GUID_ID.MyGuid(
           "50000000-0000-0004-0000-000000000000",
            GUID_ID.SingletonGL.Instance.GuidList(),
           "Recording Settings");

        public static GUID_ID.MyGuid Guid_Block_VirtualChannelData = new GUID_ID.MyGuid(
          "50000000-0000-0005-0000-000000000000",
           GUID_ID.SingletonGL.Instance.GuidList(),
          "Virtual Channel Data");

        public static GUID_ID.MyGuid Guid_Block_ScanIndex = new GUID_ID.MyGuid(
          "50000000-0000-0006-0000-000000000000",
           GUID_ID.SingletonGL.Instance.GuidList(),
          "ScanIndex");

        public static GUID_ID.MyGuid Guid_Block_DataBlockManager = new GUID_ID.MyGuid(
        "50000000-0000-0007-0000-000000000000",
         GUID_ID.SingletonGL.Instance.GuidList(),
         "Data Block Manager");

        public static GUID_ID.MyGuid Guid_Block_Record = new GUID_ID.MyGuid(
       "50000000-0000-0008-0000-000000000000",
        GUID_ID.SingletonGL.Instance.GuidList(),
        "Record");

        public static GUID_ID.MyGuid Guid_Block_DataBlock = new GUID_ID.MyGuid(
         "50000000-0000-0009-0000-000000000000",
        GUID_ID.SingletonGL.Instance.GuidList(),
        "Data Block");

        public static GUID_ID.MyGuid Guid_Block_FrontEndSettings = new GUID_ID.MyGuid(
                "50000000-0000-0010-0000-000000000000",
                 GUID_ID.SingletonGL.Instance.GuidList(),
        "FrontEnd Settings");

        public static GUID_ID.MyGuid Guid_Block_GlobalSettings = new GUID_ID.MyGuid(
               "50000000-0000-0011-0000-000000000000",
                GUID_ID.SingletonGL.Instance.GuidList(),
               "GlobalSettings");

        public static GUID_ID.MyGuid Guid_Block_ScanSettings = new GUID_ID.MyGuid(
             "50000000-0000-0012-0000-000000000000",
              GUID_ID.SingletonGL.Instance.GuidList(),
             "ScanSettings");
        public static GUID_ID.MyGuid Guid_Block_Experiment = new GUID_ID.MyGuid(
           "50000000-0000-0013-0000-000000000000",
            GUID_ID.SingletonGL.Instance.GuidList(),
           "Experiment");

        public static GUID_ID.MyGuid Guid_Block_ExperimentNames = new GUID_ID.MyGuid(
         "50000000-0000-0014-0000-000000000000",
          GUID_ID.SingletonGL.Instance.GuidList(),
         "Experiment Names");

        public static GUID_ID.MyGuid Guid_Block_Tester = new GUID_ID.MyGuid(
        "50000000-0000-0015-0000-000000000000",
         GUID_ID.SingletonGL.Instance.GuidList(),
         "Tester - unit tests");
        
        public static GUID_ID.MyGuid Guid_Master_Block_FileLayout = new GUID_ID.MyGuid(
        "60000000-0000-0001-0000-000000000000",
         GUID_ID.SingletonGL.Instance.GuidList(),
         "This holds info like the number of channels");

        public static GUID_ID.MyGuid Guid_Master_RawDataLayout = new GUID_ID.MyGuid(
           "60000000-0000-0002-0000-000000000000",
            GUID_ID.SingletonGL.Instance.GuidList(),
           "RawDataLayout");

        public static GUID_ID.MyGuid Guid_Block_16 = new GUID_ID.MyGuid(
          "50000000-0000-0016-0000-000000000000",
           GUID_ID.SingletonGL.Instance.GuidList(),
          "");
        #endregion Guid's

        /// <summary>
        /// Holds the single list that every registered MyGuid is added to. The private constructor
        /// leaves the static instance as the only one.
        /// </summary>
        public sealed class SingletonGL
        {
            private static readonly SingletonGL instance = new SingletonGL();
            /// <summary>
            /// Created once in the instance constructor and never replaced, so every caller shares
            /// the same list object.
            /// </summary>
            private readonly List<MyGuid> myGuidList;

            // Explicit static constructor to tell C# compiler
            // not to mark type as beforefieldinit
            static SingletonGL()
            {
            }

            SingletonGL()
            {
                myGuidList = new List<MyGuid>();
            }

            public List<MyGuid> GuidList()
            {
                // Returns the live list rather than a copy, so callers can add entries, as the
                // MyGuid constructor does.
                return myGuidList;
            }

            public static SingletonGL Instance
            {
                get
                {
                    return instance;
                }
            }
        }//class
    }//class
}

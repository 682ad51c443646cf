/*
 * A static registry of settings objects keyed by Guid, where a class Guid combined with an integer
 * object id forms the key. CreateInstance returns the stored object for a key or builds one with
 * Factory.Create and stores it. GetInstance only looks up and never creates. The dictionary is
 * static, so every caller shares the same objects. ImportOrExportDataV2 saves or loads the stored
 * objects between start and end marker strings. Blocks read from a file with no matching object
 * are kept in fileAccess.UnloadedSettings so a later save writes them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RalvivoCommon;
using InterfaceFactoryNS.QuickSetSettings;
using static InterfaceFactoryNS.QuickSetSettings.GUID_ID;

namespace InterfaceFactoryNS
{
    public class ObjectFactoryBank : HardWare.FileManagementBase
    {
        private static readonly Dictionary<Guid, IQuickSetBaseInterface> _dict = new Dictionary<Guid, IQuickSetBaseInterface>();
        private static readonly ObjectFactoryBank instance = new ObjectFactoryBank();

        public override MyGuid GUIDForClass()
        {
            return Guid_Block_ObjectFactoryBank;
        }

        public int Count
        {
            get { return _dict.Count; }
        }

        public Dictionary<Guid, IQuickSetBaseInterface> GetDictionary
        {
            get { return _dict; }
        }

        public static ObjectFactoryBank Instance
        {
            get { return instance; }
        }

        public static Guid GetGuidId(Guid guid, int objectID)
        {
            if (objectID != ObjectValueNotUsed) // -99 is the GLOBAL - default -0 Id BUT if it is there is no modification of the GUID
            {
                byte[] bytes = guid.ToByteArray();
                int length = bytes.Length;
                var bytesArr = BitConverter.GetBytes(objectID); //  int32
                RalvivoCommon.DebugAssertError.Assert(bytesArr.Length == 4); //  int32
                // The id's four BitConverter bytes are added, reversed, into the last four Guid
                // bytes, so id 3 adds 3 to bytes[15]. Byte addition wraps, so the id can be
                // recovered only when those four bytes of the class Guid are zero.
                for (int i = 0; i < bytesArr.Length; i++)
                    bytes[length - bytesArr.Length + i] += bytesArr[bytesArr.Length - 1 - i]; // add in reverse order - i am simply adding to the 'clean' guid id which is now all zeros at the end
                guid = new Guid(bytes);
            }
            return guid;
        }

        public static void GetOrigianlGuidAndId(Guid guid, out Guid guidOut, out int objectID)
        {
            // objectID is zeroed first because GetBytes is used here only to get a four-byte
            // buffer.
            objectID = 0;
            byte[] bytes = guid.ToByteArray();
            int length = bytes.Length;
            var bytesArr = BitConverter.GetBytes(objectID); //  int32
            RalvivoCommon.DebugAssertError.Assert(bytesArr.Length == 4); //  int32
            for (int i = 0; i < bytesArr.Length; i++)
            {
                // This reverses GetGuidId: the last four bytes are copied back in reverse order
                // and then cleared, so a key built from id 3 returns the base Guid and 3. A key
                // built with ObjectValueNotUsed returns id 0, not ObjectValueNotUsed.
                bytesArr[bytesArr.Length - 1 - i] = bytes[length - bytesArr.Length + i]; // get the number
                bytes[length - bytesArr.Length + i] = 0; // clear it to get the guid
            }
            guidOut = new Guid(bytes);
            objectID = BitConverter.ToInt32(bytesArr, 0);
        }

        public static IQuickSetBaseInterface GetInstance(MyGuid classID, int id)
        {
            // The key is built the same way as in CreateInstance, so a lookup finds only objects
            // created with the same class Guid and id; otherwise it returns null.
            Guid guideID = GetGuidId(classID.Guid, id); // we just add it in reverse order
            if (_dict.ContainsKey(guideID))
            {
                return _dict[guideID];
            }
            return null;
        }

        public static IQuickSetBaseInterface CreateInstance(MyGuid classID, int id = ObjectValueNotUsed, params Object[] arg)
        {
            Guid guidei = GetGuidId(classID.Guid, id); // we just add it in reverse order
            // An existing object is returned as is, and arguments passed on later calls are
            // ignored.
            if (_dict.ContainsKey(guidei))
            {
                return _dict[guidei];
            }

            // if there is no saved settings we are going to create it now
            IQuickSetBaseInterface obj = Factory.Create(classID, arg.Length > 0 ? arg : null);
            // Empty arguments reach Factory.Create as null. On failure nothing is stored, so a
            // later call tries to create the object again after every registered key has been
            // logged.
            if (obj != null)
            {
                _dict[guidei] = obj;
            }
            else // ASSERT ALERT
            {
                foreach (var kvp in _dict)
                {
                    RalvivoCommon.DebugAssertError.LogEvent(EventE.Linux_VendorIssue,
                        IssueLevelE.RetryAction, "IQuickSetBaseInterface::CreateInstance key:" + kvp.Key.ToString());
                }
                RalvivoCommon.DebugAssertError.Assert0EventMessage(EventE.Failtoinitiatehardware, IssueLevelE.RetryAction, "No type registered for this id:" + guidei.ToString());
                return null;
            }
            return _dict[guidei];
        }

        public static IQuickSetBaseInterface CreateInstance(bool loadClass, MyGuid classID, int id = ObjectValueNotUsed, params Object[] arg)
        {
            return CreateInstance(classID, id, arg);
        }

        public override ushort Version
        {
            get { return 1; }
        }

        public void ResetSettings()
        {
            // Each stored object resets its own settings, in dictionary order.
            foreach (var kvp in _dict)
            {
                kvp.Value.ResetSettings();
            }
        }

        protected override bool ImportOrExportDataV2(HardWare.IFileAccessEQ fileAccess)
        {
            string start = Guid_StartOfObjectFactoryBank.ToString();
            // DataString works by ref: when writing it emits the marker, and when reading it
            // replaces start with the file's text. A mismatch returns false before any object is
            // touched.
            fileAccess.DataString(ref start);
            if (!start.Equals(Guid_StartOfObjectFactoryBank.ToString()))
            {
                return false;
            }

            long pointerLoc = -1;
            int miscSaved = 0;
            if (fileAccess.AreWeWriting)
            {
                // A 32-bit count slot is reserved here and filled in by UpdateFileLocation once
                // the blocks are written. The count is the objects that saved successfully plus
                // the carried-over unloaded blocks.
                pointerLoc = WriteSpaceSaverInt32();
                miscSaved = 0;
                foreach (var kvp in _dict)
                {
                    bool ret = kvp.Value.ImportOrExportDataWithVersion(fileAccess);
                    if (ret)
                    {
                        miscSaved++;
                    }
                    RalvivoCommon.DebugAssertError.AssertAndLog(ret, "Failed to save for " + kvp.Key.ToString());
                }
                int number = fileAccess.UnloadedSettings == null ? 0 : fileAccess.UnloadedSettings.Count;
                for(int i = 0;i < number; ++i)
                {
                    fileAccess.WrtieBlockOfData(fileAccess.UnloadedSettings[i]);
                }
                fileAccess.UpdateFileLocation(pointerLoc, miscSaved + number);
            }
            else
            {
                miscSaved = fileAccess.Read32();
                if (miscSaved > 0)
                {
                    for (int i = 0; i < miscSaved; ++i)
                    {
                        // A block is loaded only when its Guid, including the id bytes, equals a
                        // stored key exactly.
                        Guid guid = PeekAtGuid(fileAccess);
                        bool got = false;
                        foreach (var kvp in _dict)
                        {
                            if (guid.Equals(kvp.Key))
                            {
                                kvp.Value.ImportOrExportDataWithVersion(fileAccess);
                                got = true;
                                break;
                            }
                        }
                        if (!got) // the hardware might not be active - so load it here and keep it in a store
                        {
                            // Reading requires a non-null UnloadedSettings, whereas writing treats
                            // null as no held blocks.
                            fileAccess.UnloadedSettings.Add(SkipSettings(fileAccess));
                        }
                    }
                }
            }

            string end = Guid_EndOfObjectFactoryBank.ToString();
            fileAccess.DataString(ref end);
            // The end marker is written, or consumed when reading, but the comparison result is
            // not used, so the method returns true once the start marker matched.
            end.Equals(Guid_EndOfObjectFactoryBank.ToString());
            return true;
        }
    }
}

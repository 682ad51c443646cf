/*
 * Declares one keyed setting value. It saves and loads itself through IFileAccessEQ, matches a
 * short key, returns its value through typed getters, keeps a dirty flag and can be read or set
 * through PerformAction with a QuickSetModeE.
 */
using System;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.HardWare;
using InterfaceFactoryNS.QuickSetSettings;
using RalvivoCommon;

namespace InterfaceFactoryNS.QuickSetSettings
{
    public interface IDataMType
    {
        bool SaveData(IFileAccessEQ fileAccess);

        void LoadData(IFileAccessEQ fileAccess);

        bool DataKeyMatch(short cKey);


        bool GetBoolean();

        /// <summary>
        /// Returns the value as object for the Type asked for, so callers cast the result.
        /// </summary>
        object GetType(Type type);

        int GetENUM();

        Int16 GetInt16();

        int GetInt32();

        UInt16 GetUInt16();

        Byte GetByte();

        UInt32 GetUInt32();

        float GetFloat32();

        UInt64 GetUInt64();

        Double GetDouble64();

        string GetString();

        ECorderSpeed GetESpeed();

        RecordIndex GetRecordIndex();

        GainValue GetGain();

        void ClearDirtyFlag();

        bool DirtySettings();

        void PerformAction(QuickSetModeE mode, Object quicSet);

        void SetValueO(Object newValue);

        void Reset();
    }
}

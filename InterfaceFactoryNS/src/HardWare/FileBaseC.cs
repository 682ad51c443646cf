/*
 * Holds the state shared by the file accessors: a mode, plus binary and text reader and writer
 * fields, where the mode decides which pair applies. AreWeReading and AreWeWriting each group a
 * binary mode with its text mode. Closing flushes only the writer that matches the current write
 * mode, and does nothing in read modes.
 */
namespace InterfaceFactoryNS.HardWare
{
    using System.IO;

    public class FileBaseC
    {
        #region enums

        /// <summary>
        /// WriteModeE is 0 and is also the default of mMode, so a new instance counts as writing
        /// until the mode is changed.
        /// </summary>
        public enum Mode
        {
            WriteModeE = 0,
            ReadModeE,
            WriteTextModeE,
            ReadTextModeE
        }

        #endregion //enums

        protected BinaryWriter mWriter = null;
        protected BinaryReader mReader = null;

        protected StreamWriter mWriterTxt = null;
        protected StreamReader mReaderTxt = null;

        /// <summary>
        /// are we reading or writing
        /// </summary>
        protected Mode mMode = Mode.WriteModeE;

        /// <summary>
        /// For errors if one has happened
        /// </summary>
        protected bool mErrors = false;

        /// <summary>
        /// No Writing in this mode.
        /// </summary>
        protected bool mReadOnly = false;

        public bool AreWeReading
        {
            get
            {
                return (this.mMode == Mode.ReadModeE) || (this.mMode == Mode.ReadTextModeE);
            }
        }

        public bool AreWeWriting
        {
            get
            {
                return (this.mMode == Mode.WriteModeE) || (this.mMode == Mode.WriteTextModeE);
            }
        }

        public string ErrorMessage
        {
            get; protected set;
        }

        /// <summary>
        /// Only flushes; the writers stay open. A null writer is skipped instead of failing.
        /// </summary>
        public void Closing()
        {
            if ( this.AreWeWriting )
            {
                if ( this.mMode == Mode.WriteModeE )
                {
                    if ( this.mWriter != null )
                    {
                        this.mWriter.Flush();
                    }
                }
                else if ( this.mMode == Mode.WriteTextModeE )
                {
                    if ( this.mWriterTxt != null )
                    {
                        this.mWriterTxt.Flush();
                    }
                }
            }
        }
    }
}

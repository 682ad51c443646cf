/*
 * Writes delimited numeric text through the text writer inherited from FileBaseC, as a sequence of
 * values, separators and line breaks. Numbers use the "N4" format, which gives four decimals and
 * the culture's group separators. Div writes the separator, which is a comma unless SetDiv changes
 * it. Every write goes through TxtWriter, which asserts that the mode is WriteTextModeE. Only
 * TxtComment and TxtCommentWithSpace check the mode themselves, and they skip silently in read
 * modes.
 */
namespace InterfaceFactoryNS.HardWare
{
    using System.IO;
    using RalvivoCommon;

    public class TxtAccessEQ : FileBaseC
    {
        /// <summary>
        /// For example, 1234.5 becomes "1,234.5000" under the en-US culture.
        /// </summary>
        private const string FORMAT = "N4";

        public TxtAccessEQ()
        {
        }

        public void TxtCommentWithSpace( string comment )
        {
            if ( this.AreWeWriting )
            {
                this.TxtComment( comment );
                this.Div();
            }
        }

        public void TxtComment( string comment )
        {
            if( this.AreWeWriting )
            {
                this.TxtWriter.Write( comment );
            }
        }

        public void DataPoint( double dValue )
        {
            this.TxtWriter.Write( dValue.ToString( FORMAT ) );
        }

        /// <summary>
        /// The label and the value are written back to back, with no divider between them.
        /// </summary>
        public void Comment( string comment, double dataValue )
        {
            this.Txt( comment );
            this.TxtWriter.Write ( dataValue.ToString( FORMAT ) );
        }

        public void DataPointWithSpace( double dValue )
        {
            this.DataPoint( dValue );
            this.Div();
        }

        public void NewLine()
        {
            this.TxtWriter.WriteLine( "" );
        }

        public void Txt( string comment )
        {
            this.TxtWriter.Write( comment );
        }

        public void SetDiv( string div )
        {
            this.DEV = div;
        }

        public void Div()
        {
            this.TxtWriter.Write( this.DEV );
        }

        public void TxtLine()
        {
            this.TxtWriter.Write( "----------" );
        }

        private string DEV = ",";

        #region private functions

        /// <summary>
        /// Asserts the mode instead of checking it, and returns mWriterTxt whatever the outcome.
        /// </summary>
        private StreamWriter TxtWriter
        {
            get
            {
                DebugAssertError.Assert( this.mMode == Mode.WriteTextModeE, "Assert()" );
                return this.mWriterTxt;
            }
        }

        private StreamReader TxtReader
        {
            get
            {
                DebugAssertError.Assert( this.mMode == Mode.ReadTextModeE, "Assert()" );
                return this.mReaderTxt;
            }
        }
        #endregion //private functions
    }
}

namespace C4DSerialLib
{
    /// <summary>
    /// determines if this command is to get or set information
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// Loop sends GetCommand for GetInfo and SetCommand for SetInfo.
        /// </summary>
        GetInfo=0,  
        SetInfo
    }
}

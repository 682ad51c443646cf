/*
 * Describes serial commands as data. Each Commands entry records an identifier, a name, whether
 * the command reads, writes or both, and the count and types of its input and output arguments.
 * CommandList fills its list with one such entry, the 'name' command, which takes no input and
 * returns a single string. C4DCommands_Template pairs a descriptor with an array of input values.
 */
using System.Collections.Generic;
using RalvivoCommon;


namespace C4DSerialLib
{
    public class Commands
    {
        #region public members

        /// <summary>
        /// Only NameE is defined, with value 0.
        /// </summary>
        public enum CommandE : int
        {
            NameE = 0
        };
        public enum DataTypesE : int
        {
            BoolE,
            Int16E,
            FloatE,
            DoubleE,
            StringE,
            NONE
        };

        public enum InOutOptionsE : int
        {
            InOnlyE,
            OutOnlyE,
            BothE
        };

        public enum CommandType: int
        {
            CommandE,
            ChannelCommandE
        };
        public CommandE mCommand;
        public string CommandName { get; set; }
        public InOutOptionsE mDirection;
        public short mInputArguments;
        public DataTypesE[] mInputTypes;
        public short mOutputArguments;
        public DataTypesE[] mOutputTypes;
        public CommandType mCommandType;

        /// <summary>
        /// Stores the arguments as given, without checking the counts against the type arrays; the
        /// name entry passes a count of 0 with a null array.
        /// </summary>
        public Commands(CommandE command,CommandType commandType, string name, InOutOptionsE direction,
                        short inputArguments, DataTypesE[] inputTypes,
                        short outputArguments, DataTypesE[] outputTypes)
        {
            mCommand = command;
            CommandName = name;
            mDirection = direction;
            mInputArguments = inputArguments;
            mInputTypes = inputTypes;
            mOutputArguments = outputArguments;
            mOutputTypes = outputTypes;
            mCommandType = commandType;
        }

        #endregion
        private bool SetCommand(CommandE command, object[] input)
        {
            return true;
        }

        private bool SetCommand(CommandE command, out object[] output)
        {
            output = null;
            return true;
        }


    }

    class C4DCommands_Template
    {
        Commands mCommands;
        object[] mInput;

        private C4DCommands_Template(Commands commands, object[] input)
        {
            this.mCommands = commands;
            this.mInput = input;
        }
    }

    class CommandList
    {
        List<Commands> newComannd = new List<Commands>();

        public CommandList()
        {

            // The name command: output only, no inputs (count 0, null types) and one string
            // output.
            newComannd.Add(new Commands(Commands.CommandE.NameE, Commands.CommandType.CommandE, "name", Commands.InOutOptionsE.OutOnlyE,
                                   0, null,
                                   1, new List<Commands.DataTypesE> { Commands.DataTypesE.StringE }.ToArray()));
        }
    }
}

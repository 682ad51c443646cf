/*
 * Base for one serial command and its reply. A subclass sets the command word, the expected reply
 * line count and the token index of the answer; GetCommand or SetCommand then builds the text to
 * send. After the reply lines are handed to SetResult, a ProcessReply method uses ProcessReplyBase
 * to split one line into space-separated tokens and converts the token at mResultArgument. A
 * failed conversion asserts and returns InValid, false, an empty string or null instead of
 * throwing. mResult is shared state that each ProcessReplyBase call overwrites, so the Get helpers
 * read the line that was split last.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using RalvivoCommon;



namespace C4DSerialLib
{
    public abstract class C4DCommands : C4DTools
    {
        /// <summary>
        /// Raw line count, read through LineCount, which subtracts one: the default 2 gives 1.
        /// </summary>
        protected int mLineCount2 = 2;
        /// <summary>
        /// Token index of the answer within the split reply line. It stays InValid (-9999) unless a
        /// subclass sets it, and GetInt with that index then fails and returns InValid.
        /// </summary>
        protected int mResultArgument = InValid;
        public Mode mMode;
        protected bool mValidResult;
        protected bool mThrowAwayResults;
        protected bool mLogMe = true;
        protected string mCommand = "";
        /// <summary>
        /// Tokens of the reply line split most recently, rebuilt by each ProcessReplyBase call.
        /// </summary>
        protected List<string> mResult;
        protected List<string> mReceivedData;


        /// <summary>
        /// Stores the reply lines by reference. A null list asserts and marks the result invalid,
        /// so every later ProcessReply call fails until valid data arrives.
        /// </summary>
        public void SetResult(List<string> inputData)
        {
            if (inputData == null)
            {
                AssertError("SetResult was NULL");
                mValidResult = false;
                return;
            }
            mValidResult = true;
            mReceivedData = inputData;
        }

        public bool ThrowAwayResults()
        {
            return mThrowAwayResults;
        }

        protected bool ProcessReplyBase(int index)
        {
            // Without a valid SetResult, mResult keeps its previous tokens.
            if (!mValidResult) { return false; }
            try
            {
                // mResult is cleared before indexing, so an index past the last reply line leaves
                // it empty and returns false.
                mResult = new List<string>();
                string[] text = mReceivedData[index].Split(' '); ;
                if (text.Any())
                {
                    foreach (var set in text)
                    {
                        // Splitting on single spaces leaves empty strings where spaces repeat;
                        // they are dropped here, so 'a  b' yields the two tokens a and b.
                        if (set.Length > 0)
                        {
                            mResult.Add(set);
                        }
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }


        protected virtual bool GetBool(int index)
        {
            try
            {
                // Parses with the invariant format, so only True or False in any letter case
                // succeed; a missing index or other text asserts and falls through to false.
                return System.Convert.ToBoolean(mResult[index], cultureInfo);
            }
            catch
            {
                AssertError("GetBool");
            }
            return false;
        }

        protected virtual int GetInt(int index)
        {
            try
            {
                return System.Convert.ToInt32(mResult[index], cultureInfo);
            }
            catch
            {
                AssertError("GetInt");
            }
            return InValid;
        }


        protected double GetDouble(int index)
        {
            try
            {
                return System.Convert.ToDouble(mResult[index], cultureInfo);
            }
            catch
            {
                AssertError("GetDouble");
            }
            return InValid;
        }

        protected double[] GetArrayDouble()
        {
            try
            {
                double[] d = new double[mResult.Count];
                // One token that is not a number discards the whole array, and null is returned
                // after the assert.
                for (int index= 0; index<mResult.Count; index++)
                {
                    d[index] = System.Convert.ToDouble(mResult[index], cultureInfo);
                }
                return d;
            }
            catch
            {
                AssertError("GetArrayDouble");
            }
            return null;
        }

     
        protected string GetString(int index)
        {
            try
            {
                return mResult[index];
            }
            catch
            {
                AssertError("GetString");
            }
            return "";
        }

        public int ProcessReplyBool()
        {
            // Converts the answer with GetInt, so this returns the parsed number or InValid rather
            // than a bool.
            if (ProcessReplyBase(EchoReply))
            {
                return GetInt(mResultArgument);
            }
            else
            {
                return C4DTools.InValid;
            }
        }

        public int ProcessReplyInt()
        {
            if (ProcessReplyBase(EchoReply))
            {
                return GetInt(mResultArgument);
            }
            else
            {
                return C4DTools.InValid;
            }
        }

        public float ProcessReplyFloat()
        {
            if (ProcessReplyBase(LineCount() -1))
            {
                return (float)GetDouble(mResultArgument);
            }
            else
            {
                return C4DTools.InValid;
            }
        }

        public double ProcessReplyDouble()
        {
            if (ProcessReplyBase(LineCount() - 1))
            {
                return GetDouble(mResultArgument);
            }
            else
            {
                return C4DTools.InValid;
            }
        }

        public double[] ProcessAllReplyDouble()
        {
            // Converts every token of the line, not only the one at mResultArgument.
            if (ProcessReplyBase(LineCount() - 1))
            {
                return GetArrayDouble();
            }
            else
            {
                return null;
            }
        }


        public bool ProcessReplyBoolean()
        {
            if (ProcessReplyBase(EchoReply))
            {
                return GetBool(mResultArgument);
            }
            else
            {
                return false;
            }
        }

        public string ProcessReplyString()
        {
            if (ProcessReplyBase(EchoReply))
            {
                return GetString(mResultArgument);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Uses this for success where logic of other commands, for read operations, don't suffice
        /// </summary>
        /// <returns> concatenates the read data and returns </returns>
        public string GetRawString()
        {
            bool success = ProcessReplyBase(EchoReply);
            StringBuilder sb = new StringBuilder();
            // The & operator evaluates both sides. Each token goes on its own line of the returned
            // text.
            if (mResult != null & success)
            {
                foreach (string a in mResult)
                {
                    sb.AppendLine(a);
                }
            }
            return sb.ToString();
        }

        public void SetValue()
        {
            // Only records the mode; no command text is built here.
            mMode = Mode.SetInfo;
        }

        public void GetValue()
        {
            mMode = Mode.GetInfo;
        }
        public abstract string SetArgumentString();

        public virtual string GetCommand()
        {
            // Builds 'get' plus the command word, e.g. 'get frequency'; SetCommand also appends
            // the subclass argument, e.g. 'set frequency 10'.
            return GET_Command + SP + mCommand;
        }
        public virtual string SetCommand()
        {
            return SET_Command + SP + mCommand + SP + SetArgumentString();
        }

        // call this instead of using variable
        public int LineCount()
        {
            // Returns one less than mLineCount2, e.g. ChanInfo's 12 gives 11; subclasses compare
            // this with the number of reply lines.
            return mLineCount2 - 1;
        }

        /// <summary>
        /// Lets the caller skip logging for commands that clear it, such as the sample reads.
        /// </summary>
        public bool LogMe()
        {
            return mLogMe;
        }
    }
}

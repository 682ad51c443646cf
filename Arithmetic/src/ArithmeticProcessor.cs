/*
 * Turns an expression string into a token list and walks it step by step. Numeric literals are
 * collected as constants on a value heap, and each operator, function, variable or data-source
 * token is handed back to the caller. Walking is stateful: Index advances across calls, so each
 * token is consumed once and in order. A demo data source provides a fixed set of test channels
 * that can be reset, positioned together and looked up by index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Arithmetic.RPN;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;
using Token = Arithmetic.RPN.Token;


namespace Arithmetic
{   
    /// <summary>
    /// arbitrary ComboboxItem
    /// </summary>
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public ComboboxItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>
        /// List controls that call ToString display Text, while Value carries the attached payload.
        /// </summary>
        public override string ToString()
        {
            return Text;
        }
    }
    
    ///<summary>
    /// Abstract class to handle tokens and values
    ///</summary>
    ///
    public abstract class TokenMethods<T> : EnumeratorForward<T>
    {
        public List<Token> Tokens { get; set; }
        public Heap<IArithmeticBase> Values { get; set; }
        public int Index { get; set; }
        public Dictionary<string, IArithmeticBase> Variables { get; set; }

        /// <summary>
        /// Index keeps its default of zero, so walking starts at the first token from the RPN
        /// conversion; the value heap and variable table start empty.
        /// </summary>
        protected TokenMethods(string expression)
        {
            RPN.RPN rpn = new RPN.RPN();
            Tokens = rpn.ToRPN(expression);
            Values = new Heap<IArithmeticBase>();
            Variables = new Dictionary<string, IArithmeticBase>();
        }

        /// <summary>
        /// Check if token still exsitsts
        /// </summary>
        /// <returns></returns>
        public bool NotEmpty { get { return Index < Tokens.Count; } }

        /// <summary>
        /// Get next operator or function
        /// </summary>
        /// <returns>The Token</returns>
        public Token GetNextFunction()
        {
            // Consumes tokens from Index onward: blank tokens are skipped, numbers become
            // constants, and the loop stops at the first token the caller must handle itself.
            bool done = false;

            while (!done && Index < Tokens.Count)
            {
                if (Tokens[Index].Content == " ")
                {
                    Index++;
                    continue;
                }
                if (Tokens[Index].TokenType == TokenType.Function || Tokens[Index].TokenType == TokenType.Operator
                                                                 || Tokens[Index].TokenType == TokenType.Variable
                                                                 || Tokens[Index].TokenType == TokenType.DataSource)
                {
                    // Index is moved past the returned token, so the next call resumes after it; a
                    // null return means the token list is exhausted.
                    Index++;
                    done = true;
                    return Tokens[Index - 1];
                }
                if (Tokens[Index].TokenType == TokenType.Number)
                {
                    float value;
                    // Invariant culture with thousands separators allowed parses "1,234.5" as
                    // 1234.5 on any machine locale.
                    if (!float.TryParse(Tokens[Index].Content, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
                    {
                        DebugAssert.Assert();
                    }
                    else
                    {
                        // Boxing the float and unboxing it to T only succeeds when T is float; any
                        // other T raises InvalidCastException here.
                        Values.Push(new Constant<T>((T) (object) value));
                    }
                    // Index advances even when parsing fails, so an unparsable number is dropped
                    // without pushing a constant.
                    Index++;
                    continue;
                }
                DebugAssert.Assert();
            }
            return null;
        }

    }
    public class DataSourcesDemo : DataSourcesI
    {
        private DataTestChannel[] myDataTestChannel;

        public DataSourcesDemo()
        {
          // One test channel per ChannelCount, numbered from one: index 0 is named "Channel1" and
          // index 1 "Channel2".
          myDataTestChannel = new DataTestChannel[ArithmeticCommon.ChannelCount];  
          for (int i = 0; i < ArithmeticCommon.ChannelCount; i++)
              myDataTestChannel[i] = new DataTestChannel("Channel"+(i+1).ToString(), i);
        }

        public VirtualChannelIndex VChannel => new VirtualChannelIndex(0);
        public void ResetDataSource()
        {
            for (int i = 0; i < ArithmeticCommon.ChannelCount; i++)
                myDataTestChannel[i].Reset();
        }

        public void StartPostion(long pos)
        {
            for (int i = 0; i < ArithmeticCommon.ChannelCount; i++)
                myDataTestChannel[i].StartLocation(pos);
        }
        
        public IDataEnumeratorTemplateV2<float> GetEnumerator(int channel)
        {
            // A negative index, or one at or past the array length, yields null instead of
            // throwing, so callers must check the result.
            if (channel < 0 || myDataTestChannel.Length <= channel)
            {
                return null;
            }
            return myDataTestChannel[channel].GetEnumerator;
        }
    }
    
    
}

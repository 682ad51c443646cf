/*
 * Combines two non-generic enumerators pairwise, yielding the sum, difference or product of their
 * current values. The constructor resets both sources before first use. MoveNext advances them in
 * lockstep and stops when either runs out. Current computes the result on each read using runtime
 * (dynamic) arithmetic on T, so nothing is cached between reads.
 */
using System;
using System.Collections;

namespace InterfaceFactoryNS.Interfaces
{
    public class EnumeratorChain<T> : DataEnumeratorTemplateV2<T>
    {
        /// <summary>
        /// Muil selects multiplication in Current; Add selects addition, and every other value,
        /// including Sub, falls through to subtraction.
        /// </summary>
        public enum OperationEnum { Add, Sub, Muil };

        protected IEnumerator mEnumData1;

        protected IEnumerator mEnumData2;

        readonly private OperationEnum mOperationEnum;

        public EnumeratorChain(IEnumerator data, IEnumerator data2, 
            OperationEnum operationEnum)
        {
            this.mEnumData1 = data;
            this.mEnumData2 = data2;

            this.mEnumData1.Reset();
            this.mEnumData2.Reset();

            mOperationEnum = operationEnum;
        }

        public override bool MoveNext()
        {
            // The second enumerator is advanced only if the first still had data. With sources of
            // 3 and 5 items, three pairs are produced and the second source is left on its third
            // item.
            bool moreData = mEnumData1.MoveNext();

            if (moreData)
            {
                moreData = mEnumData2.MoveNext();
            }
            return moreData;
        }//MoveNext

        public override void Reset()
        {
            mEnumData1.Reset();
            mEnumData2.Reset();
        } //Reset

        private static T Add(T x, T y)
        {
           // Binding through dynamic defers operator lookup to run time, so a T without the
           // operator fails only when Current is read, with a runtime binder exception.
           dynamic dx = x;
           dynamic dy = y;
           dynamic dres = dx + dy;
           T res = dres;
           return res;
        }

        private static T Sub(T x, T y)
        {
            return x - (dynamic)y;
        }

        private static T Mult(T x, T y)
        {
            return x * (dynamic)y;
        }

        public override object Current //Current
        {
            get
            {
                try
                {
                    T data = (T)mEnumData1.Current;
                    T data2 = (T)mEnumData2.Current;

                    T newData;

                    if (mOperationEnum == OperationEnum.Add)
                    {
                        newData = Add(data, data2);
                    }
                    else if (mOperationEnum == OperationEnum.Muil)
                    {
                        newData = Mult(data, data2);
                    }
                    else
                    {
                        newData = Sub(data, data2);
                    }
                    return newData;
                }
                catch (IndexOutOfRangeException)
                {
                    // Only IndexOutOfRangeException is turned into InvalidOperationException; cast
                    // failures or binder errors from the lines above propagate as they are.
                    throw new InvalidOperationException();
                }
            }

        }//Current
    }//ClassEnumeratorChain
}

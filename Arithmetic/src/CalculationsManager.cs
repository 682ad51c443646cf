/*
 * Drives evaluation of a tokenized expression through a Start<T> root node, which Build constructs
 * from the tokens this class inherits. An attached data source is stored both locally and on the
 * shared ArithmeticFactory instance, so constructing a new manager clears whatever source was set
 * there before. SetDataSource must come before Build, because Build applies the stored start
 * point. Sample reads return the root's current result, and adding data is not supported.
 */
using InterfaceFactoryNS.Interfaces;
using Token = Arithmetic.RPN.Token;
namespace Arithmetic
{
    /// <summary>
    /// the calculatior, has the expression already formatted in a form close the RPN
    /// inside token
    /// </summary>
    public class CalculationsManager<T> : TokenMethods<T>, IEnumData<T>, ICalculationsManager<T> 
    {
        /// <summary>
        /// Root of the calculation tree; reset, positioning, variable updates and results are all
        /// forwarded to it.
        /// </summary>
        private readonly ArithmeticBase<T> myStart;
        private long Startpoint;
        
        private DataSourcesI DataSources { get; set; }

        /// <summary>
        /// Datasource to be used for calculation, can be null
        /// </summary>
        /// <param name="dSource"></param>
        public void SetDataSource(DataSourcesI dSource, long startPoint)
        {
            DataSources = dSource;
            ArithmeticFactory.Instance.CurrentDataSources = DataSources;
            Startpoint = startPoint;
        }

        public CalculationsManager(string expression)
            : base(expression)
        {
            ArithmeticFactory.Instance.CurrentDataSources = null; 
            myStart = new Start<T>();
            SetData(this);
        }

        public override long TotalNumberOfSamples()
        {
            if (ArithmeticFactory.Instance.CurrentDataSources == null)
            {
                return 0;
            }
            // The tree's own virtual channel is used when its index is non-negative; otherwise the
            // source's default VChannel is used. A null enumerator gives 0 samples.
            var channelindex=myStart.FindVirtualChannel();
            if (channelindex.Value < 0)
            {
                channelindex = ArithmeticFactory.Instance.CurrentDataSources.VChannel;
            }
            var enumerator = ArithmeticFactory.Instance.CurrentDataSources.GetEnumerator(channelindex.Value);
            long number = 0;
            if (enumerator != null)
            {
                number = enumerator.TotalNumberOfSamples();
            }
            return number;
        }
        
        
        public void AddDemoDataSource()
        {
            SetDataSource(new DataSourcesDemo(), 0);
        }
        
        public void ResetDataSource()
        {
            myStart.ResetEnumerator();
            if (DataSources != null)
            {
                // Only a DataSourcesDemo source is reset here; other source types keep their
                // state.
                DataSourcesDemo demo = DataSources as DataSourcesDemo;
                if (demo!=null)
                {
                    demo.ResetDataSource();
                }
            }
        }


        public void StartPostion(long pos)
        {
            myStart.StartPostion(pos);
            if (DataSources != null)
            {
                DataSources?.StartPostion(pos);
            }    
        }
        

        /// <summary>
        /// Build the calculation
        /// </summary>
        public bool Build()
        {
            var done = myStart.Build(this);
            if (done)
            {
                // A start point of 0 leaves all positions untouched. Otherwise the data, tree and
                // source all move to the position one before it; for example, Startpoint 5 moves
                // all three to 4.
                if (Startpoint > 0)
                {
                    var pos = Startpoint - 1;
                    GetData().JumpTo(pos);
                    myStart.StartPostion(pos);
                    DataSources?.StartPostion(pos);
                }
            }
            return done;
        }

        public void UpdateVariables(string name, float newValue)
        {
           // The float is boxed and unboxed to T, which only succeeds when T is float.
           myStart.UpdateVariables(name, (T)(object)newValue);     
        }

        public string Calulcation() => myStart.Calulcation.ToString();

        protected IDataEnumeratorTemplateV2<T> GetData() => GetEnumerator();

        /// <summary>
        /// The index is ignored; every read returns the result the root currently holds.
        /// </summary>
        public override T GetSample(long index)
        {
            return myStart.Calulcation;
        }
        
        public override void AddData(T data)
        {
            DebugAssert.Assert();
        }

        /// <summary>
        /// Returning false tells callers that the samples were not taken.
        /// </summary>
        public override bool AddData(INewSamples samples)
        {
            DebugAssert.Assert();
            return false;
        }
    }
}

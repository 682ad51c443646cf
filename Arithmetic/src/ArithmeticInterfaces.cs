using System.Collections.Generic;
using Arithmetic.RPN;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace Arithmetic
{
    public enum ArithmeticType { staticE, VariableE, EnumeratorE }

    /// <summary>
    /// Marks a node type whose static Load registers it with ArithmeticFactory.
    /// </summary>
    public interface LoadMyArithmeticConstructorI
    {
    }

    /// <summary>
    /// One node of a calculation tree.
    /// </summary>
    public interface IArithmeticBase
    {
        IArithmeticBase CreateInstance();
        bool AmIAVirtualChannel { get; }
        int Arguments { get; }
        IArithmeticBase[] Children { get; set; }
        bool IsDynamic { get; }
        void ResetEnumerator();
        void StartPostion(long pos);
        VirtualChannelIndex FindVirtualChannel();
    }

    public interface ICalulcation<T>
    {
        T Calulcation { get; }
        void ResetEnumerator();
        void StartPostion(long pos);
    }

    /// <summary>
    /// The channels a formula reads: Channel1 is index 0.
    /// </summary>
    public interface DataSourcesI
    {
        VirtualChannelIndex VChannel { get; }
        void StartPostion(long pos);
        IDataEnumeratorTemplateV2<float> GetEnumerator(int channel);
    }

    /// <summary>
    /// A formula in postfix tokens, built into a node tree and read as a sample stream.
    /// </summary>
    public interface ICalculationsManager<T> : IDataEnumeratorTemplateV2<T>
    {
        List<Token> Tokens { get; set; }
        Heap<IArithmeticBase> Values { get; set; }
        Dictionary<string, IArithmeticBase> Variables { get; set; }
        bool NotEmpty { get; }
        Token GetNextFunction();
        void SetDataSource(DataSourcesI dSource, long startPoint);
        void AddDemoDataSource();
        void ResetDataSource();
        bool Build();
        void UpdateVariables(string name, float newValue);
        string Calulcation();
    }
}

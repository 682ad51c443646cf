/*
 * Defines the expression-tree nodes that a formula is built into and evaluated with. Build reads
 * tokens from an ICalculationsManager in reverse Polish order and gets each node from
 * ArithmeticFactory. It pops that node's operands off the shared Values stack and pushes the node
 * back, so the finished tree ends up in the first child of the node Build runs on. Reading
 * Calulcation on that root evaluates the tree recursively: Channel leaves read samples through
 * data enumerators, and Variables leaves return values set through UpdateVariables.
 * ResetEnumerator and StartPostion walk the tree to rewind or reposition the channels beneath it.
 */
using System;
using System.Linq;
using Arithmetic.RPN;
using InterfaceFactoryNS.CommonTypes;
using InterfaceFactoryNS.Interfaces;

namespace Arithmetic
{
    public abstract class ArithmeticBase<T> : ICalulcation<T>, IArithmeticBase
    {
        public abstract Guid ArithmeticID { get; }

        /// <summary>
        /// Only Variables sets VariableE, which is what IsDynamic tests. Channel, and Enumerators
        /// built through the parameterless constructor, set EnumeratorE; every other node stays
        /// staticE.
        /// </summary>
        protected ArithmeticType arithmeticType = ArithmeticType.staticE;

        protected ArithmeticBase(String name, int arguments)
        {
            Name = name;
            Arguments = arguments;
            Children = null;

            // Zero-argument leaves keep Children null, which the tree walks below test before they
            // loop.
            if (arguments > 0)
            {
                Children = new IArithmeticBase[arguments];
            }
        }

        private void AddChildren(int index, IArithmeticBase child)
        {
            if (index >= 0 && index < Arguments)
            {
                Children[index] = child;
            }
        }

        /// <summary>
        /// Works only after Build has stored the token manager. The name is looked up among the
        /// variables Build recorded, and an unknown name, or a node that is not a
        /// Variables&lt;T&gt;, is ignored.
        /// </summary>
        public void UpdateVariables(String name, T value)
        {
            if (Tokens == null)
            {
                DebugAssert.Assert();
                return;
            }

            IArithmeticBase arithmeticBase;
            if (Tokens.Variables.TryGetValue(name, out arithmeticBase))
            {
                if (arithmeticBase is Variables<T> variables)
                {
                    variables.UpdateValue(value);
                }
            }
        }


        private ICalculationsManager<T> Tokens { get; set; }

        /// <summary>
        /// Call this on a node with at least one argument, such as Start, because the finished tree
        /// is written to Children[0].
        /// </summary>
        public bool Build(ICalculationsManager<T> tokens)
        {
            Tokens = tokens;
            // Each token's node takes its operands from the top of tokens.Values and is pushed
            // back, so after the last token the top of the stack holds the whole expression.
            while (tokens.NotEmpty)
            {
                Token token = tokens.GetNextFunction();
                if (token == null)
                {
                    // A null token ends the loop early. This counts as success only when the token
                    // list holds exactly one Number token, whose node is then taken from the
                    // Values stack as the tree.
                    if (Tokens.Tokens.Count == 1 && Tokens.Tokens[0].TokenType == TokenType.Number)
                    {
                        Children[0] = tokens.Values.Pop();
                        return true;
                    }
                    DebugAssert.Assert();
                    return false;
                }

                // Every variable token maps to the single "Variables" entry; funName is a const,
                // the same string for any T, so Variables<int> only names it here. Other tokens
                // are looked up by their text, such as "+" or "Channel3".
                var value = ArithmeticFactory.GetFunction(token.TokenType == TokenType.Variable
                    ? Variables<int>.funName
                    : token.Content);

                // A name the factory does not know fails the whole build.
                if (value == null)
                {
                    DebugAssert.Assert();
                    return false;
                }

                // Channel nodes take no operands and go straight onto the stack.
                if (value.AmIAVirtualChannel)
                {
                    tokens.Values.Push(value);
                    continue;
                }

                // Too few operands on the stack, as for a lone "+", fails without an assert.
                if (tokens.Values.Count < value.Arguments) return false;

                // The first pop fills Children[0] with the last operand pushed. For the tokens a b
                // -, the loop sets Children[0] = b and Children[1] = a, which is why SubTract and
                // Divided read child 1 first.
                for (int i = 0; i < value.Arguments; i++)
                {
                    value.Children[i] = tokens.Values.Pop();
                }
                

                if (value.IsDynamic)
                {
                    // A variable name that appears again reuses the node already recorded for it,
                    // so every occurrence is updated together.
                    IArithmeticBase existing;
                    if (tokens.Variables.TryGetValue(token.Content, out existing))
                    {
                        tokens.Values.Push(existing);
                        continue;
                    }
                    // The first node seen for a name is the one kept, so UpdateVariables can reach
                    // it later.
                    tokens.Variables.Add(token.Content, value);
                }
                tokens.Values.Push(value);
                continue;

            }

            // Only the top value becomes the root's child; any values below it are left on the
            // stack.
            Children[0] = tokens.Values.Pop();
            return true;
        }

        /// <summary>
        /// Walks every non-null child; Channel overrides this method to also reset its own
        /// enumerator.
        /// </summary>
        public virtual void ResetEnumerator()
        {
            if (Children != null)
            {
                foreach (var iArithmeticBase in Children)
                {
                    iArithmeticBase?.ResetEnumerator();
                }
            }
        }

        /// <summary>
        /// Passes the sample position down to every non-null child, so each Channel beneath jumps
        /// to it.
        /// </summary>
        public virtual void StartPostion(long pos)
        {
            if (Children != null)
            {
                foreach (var iArithmeticBase in Children)
                {
                    iArithmeticBase?.StartPostion(pos);
                }
            }
        }

        /// <summary>
        /// Returns null when the child does not compute T; an index outside Children throws.
        /// </summary>
        public ICalulcation<T> GetChild(int index)
        {
            return Children[index] as ICalulcation<T>;
        }

        /// <summary>
        /// Searches depth first and returns the first channel found. Build fills Children in
        /// reverse, so the formula's rightmost operand is searched first. A result with Value below
        /// zero means no channel was found.
        /// </summary>
        public VirtualChannelIndex FindVirtualChannel()
        {
            if (AmIAVirtualChannel)
            {
                return new VirtualChannelIndex((this as Channel<T>).VChannel);
            }

            if (Children!= null)
            {
                foreach (var childrenToken in Children)
                {
                    var r = childrenToken.FindVirtualChannel();
                    if (r.Value >= 0)
                    {
                        return r;
                    }
                }
            }
            return VirtualChannelIndex.UnSetChannel;
        }


        public virtual bool AmIAVirtualChannel => false;

        public virtual String Name { get; protected set; }

        public int Arguments { get; protected set; }


        abstract public T Calulcation { get; }

        public abstract IArithmeticBase CreateInstance();


        public IArithmeticBase[] Children { get; set; }

        public bool IsDynamic => arithmeticType == ArithmeticType.VariableE;
    }


    /// <summary>
    /// Root node with a single argument; Build stores the finished tree in its child, and its
    /// Calulcation is the value of that tree.
    /// </summary>
    public class Start<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        private const String funName = "Start";

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000001");
        public Start() : base("Start", 1)
        {
            
        }
        static Start()
        {
            ArithmeticFactory.AddFunction(funName, new Start<T>());

        }

        public override void ResetEnumerator()
        {
            GetChild(0).ResetEnumerator();
        }

        public override void StartPostion(long pos)
        {
            if (GetChild(0) != null)
            {
                GetChild(0).StartPostion(pos);

            }
        }

        public override IArithmeticBase CreateInstance()
        {
            return new Start<T>();
        }

        public override T Calulcation => GetChild(0).Calulcation;

        /// <summary>
        /// The body is empty: the call matters only because touching a static member runs the
        /// static constructor above first, which registers the type. AddFunction's preload and
        /// FindAndloadMyConstructor call it for that reason.
        /// </summary>
        public new static void Load()
        {

        }

    }

    // ReSharper disable once UnusedType.Global
    public class Variables<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        public const String funName = "Variables";
        private const int arguments = 0;
        /// <summary>
        /// Starts at default(T), zero for Single, until UpdateValue sets it.
        /// </summary>
        public T Value { get; protected set; }

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000002");

        public new static void Load()
        {
        }

        static Variables()
        {
            ArithmeticFactory.AddFunction(funName, new Variables<T>());
        }

        public override IArithmeticBase CreateInstance()
        {
            return new Variables<T>();
        }

        private Variables() : base("Variables", 0)
        {
            arithmeticType = ArithmeticType.VariableE;
        }

        public override T Calulcation => Value;

        public T Current => Value;

        /// <summary>
        /// Always true, so a caller stepping through this node never reaches an end.
        /// </summary>
        public bool MoveNext()
        {
            return true;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Called by ArithmeticBase.UpdateVariables on the node Build recorded, so every place the
        /// name appears in the tree sees the new value.
        /// </summary>
        public void UpdateValue(T v)
        {
            Value = v;
        }
    }

    // ReSharper disable once UnusedType.Global
    public class Channel<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        public const String funNameBase = "Channel";

        private IDataEnumeratorTemplateV2<T> mDataEnumeratorTemplateV2;
        /// <summary>
        /// Zero-based channel index; the names and GUIDs show it plus one.
        /// </summary>
        public readonly short VChannel;

        private const int arguments = 0;
        public T Value { get; protected set; }

        void AttachEnumerator(IDataEnumeratorTemplateV2<T> dataEnumerator)
        {
            mDataEnumeratorTemplateV2 = dataEnumerator;
        }

        /// <summary>
        /// An index of 0 gives "Channel1" and 15 gives "Channel16", the token text that Build looks
        /// up.
        /// </summary>
        public static string funName(short chan) => funNameBase + (chan + 1);

        /// <summary>
        /// The suffix is always two digits: VChannel 0 gives "01", 8 gives "09" and 9 gives "10".
        /// </summary>
        public override Guid ArithmeticID =>
            new Guid("AAAAAAAA-AAAA-AAAA-AAAC-0000000000" + (VChannel >= 9 ? "" : "0") + (VChannel + 1));

        public override bool AmIAVirtualChannel => true;

        public new static void Load()
        {
        }

        /// <summary>
        /// Registers ArithmeticCommon.ChannelCount prototypes, Channel1 to Channel16. They may be
        /// built while CurrentDataSources is still null; CreateInstance makes a new node that looks
        /// up its data again.
        /// </summary>
        static Channel()
        {
            for (short i = 0; i < ArithmeticCommon.ChannelCount; i++)
            {
                ArithmeticFactory.AddFunction(
                    funName(i), new Channel<T>(i));
            }
        }

        public override IArithmeticBase CreateInstance()
        {
            return new Channel<T>(VChannel);
        }

        private Channel(short i) : base(funName(i), arguments)
        {
            VChannel = i;
            arithmeticType = ArithmeticType.EnumeratorE;
            // CurrentDataSources must be set before the node is created for it to get an
            // enumerator; otherwise mDataEnumeratorTemplateV2 stays null. The cast throws if the
            // source's enumerator is not for T, and Reset rewinds the enumerator before use.
            if (ArithmeticFactory.Instance.CurrentDataSources != null)
            {
                var d = ArithmeticFactory.Instance.CurrentDataSources.GetEnumerator(VChannel);
                if (d != null)
                {
                    mDataEnumeratorTemplateV2 = (IDataEnumeratorTemplateV2<T>)d;
                    mDataEnumeratorTemplateV2.Reset();

                }
            }
            
        }

        public override T Calulcation => Current;

        /// <summary>
        /// Each read of Calulcation calls GetSampleAndMove once.
        /// </summary>
        public T Current => mDataEnumeratorTemplateV2.GetSampleAndMove();

        public bool MoveNext()
        {
            return mDataEnumeratorTemplateV2.MoveNext();
        }

        public void Reset()
        {
            mDataEnumeratorTemplateV2.Reset();
        }

        /// <summary>
        /// Resets its own enumerator before walking the children, of which a channel has none.
        /// </summary>
        public override void ResetEnumerator()
        {
            Reset();
            base.ResetEnumerator();
        }

        /// <summary>
        /// JumpTo positions this channel's enumerator at pos before the base walk passes pos on.
        /// </summary>
        public override void StartPostion(long pos)
        {
            mDataEnumeratorTemplateV2.JumpTo(pos);
            base.StartPostion(pos);
        }

    }

    /// <summary>
    /// Fixed-value leaf. The factory's copy holds default(T), so a value comes only from the public
    /// constructor.
    /// </summary>
    public class Constant<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        private const String funName = "Constant";
        public T Value { get; protected set; }

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000003");

        public new static void Load()
        {
        }

        static Constant()
        {
            ArithmeticFactory.AddFunction(funName, new Constant<T>());
        }

        private Constant() : base("Constant", 0)
        {
        }


        public override IArithmeticBase CreateInstance()
        {
            return new Constant<T>();
        }


        /// <summary>
        /// Chains to the private constructor for the zero-argument setup, then stores the value.
        /// </summary>
        public Constant(T value) : this()
        {
            Value = value;
        }


        public override T Calulcation => Value;
    }

    /// <summary>
    /// This type is absent from AddFunction's preload list. Its "Enumerators" entry exists only
    /// after something touches Enumerators&lt;T&gt; or FindAndloadMyConstructor finds it.
    /// </summary>
    public class Enumerators<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI

    {
        private const String funName = "Enumerators";
        private readonly IDataEnumeratorTemplateV2<T> mData;
        public T Value { get; protected set; }

        public override Guid ArithmeticID =>
            new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000004");

        public new static void Load()
        {
        }

        static Enumerators()
        {
            ArithmeticFactory.AddFunction(funName, new Enumerators<T>());
        }

        private Enumerators() : base("Enumerators", 0)
        {
            arithmeticType = ArithmeticType.EnumeratorE;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves arithmeticType at staticE, and
        /// each read of Calulcation reads a sample from data.
        /// </summary>
        public Enumerators(IDataEnumeratorTemplateV2<T> data) : base("Enumerators", 0)
        {
            mData = data;
        }

        public override IArithmeticBase CreateInstance()
        {
            return new Enumerators<T>();
        }

        public Enumerators(T value) : this()
        {
            Value = value;
        }

        /// <summary>
        /// An instance made by the factory, as for "Enumerators()" in a formula, has no data and
        /// gives Value, as Constant's does.
        /// </summary>
        public override T Calulcation => mData != null ? mData.GetSampleAndMove() : Value;

    }


    /// <summary>
    /// Operand order does not matter here, so this node is unaffected by the reversed Children
    /// order that Build produces.
    /// </summary>
    public class Add<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        private const String funName = "+";
        private const int arguments = 2;

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000005");

        public new static void Load()
        {
        }


        static Add()
        {
            ArithmeticFactory.AddFunction(funName, new Add<T>());
        }

        public override IArithmeticBase CreateInstance()
        {
            return new Add<T>();
        }

        private Add() : base(funName, arguments)
        {
        }

        /// <summary>
        /// dynamic picks the + for the runtime type, Single for the registered nodes, and converts
        /// the result back to T.
        /// </summary>
        public override T Calulcation => (dynamic)GetChild(0).Calulcation + (dynamic)GetChild(1).Calulcation;

    }


    public class Multiple<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        private const String funName = "*";
        private const int arguments = 2;

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000006");


        public new static void Load()
        {
        }

        static Multiple()
        {
            ArithmeticFactory.AddFunction(funName, new Multiple<T>());
        }

        private Multiple() : base(funName, arguments)
        {
        }
        
        public override IArithmeticBase CreateInstance()
        {
            return new Multiple<T>();
        }

        /// <summary>
        /// Multiplication is also order-free, so the order in which Build filled the children does
        /// not change the result.
        /// </summary>
        public override T Calulcation => (dynamic)GetChild(0).Calulcation* (dynamic)GetChild(1).Calulcation;
    }


    public class SubTract<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        private const String funName = "-";
        private const int arguments = 2;

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000007");

        public new static void Load()
        {
        }

        static SubTract()
        {
            ArithmeticFactory.AddFunction(funName, new SubTract<T>());
        }

        private SubTract() : base(funName, arguments)
        {
        }

        public override IArithmeticBase CreateInstance()
        {
            return new SubTract<T>();
        }

        /// <summary>
        /// Reads child 1 first to undo Build's reversed pops: the tokens 5 3 - give Children[1] = 5
        /// and Children[0] = 3, so the result is 2.
        /// </summary>
        public override T Calulcation => (dynamic)GetChild(1).Calulcation - (dynamic)GetChild(0).Calulcation;
    }

    public class Divided<T> : ArithmeticBase<T>, LoadMyArithmeticConstructorI
    {
        private const String funName = "/";
        private const int arguments = 2;

        public override Guid ArithmeticID => new Guid($"AAAAAAAA-AAAA-AAAA-AAAA-000000000008");

        public new static void Load()
        {
        }

        static Divided()
        {
            ArithmeticFactory.AddFunction(funName, new Divided<T>());
        }

        private Divided() : base(funName, arguments)
        {
        }

        public override IArithmeticBase CreateInstance()
        {
            return new Divided<T>();
        }

        /// <summary>
        /// Uses the same order as SubTract, so 6 3 / gives 2. With T as Single, a zero divisor
        /// yields infinity or NaN rather than an exception.
        /// </summary>
        public override T Calulcation => (dynamic)GetChild(1).Calulcation / (dynamic)GetChild(0).Calulcation;
    }

}

/*
 * Keeps one process-wide table that maps formula token names to prototype nodes and hands out
 * fresh copies of them. Node types register from their static constructors, and the first
 * registration also touches Load on the built-in Single node types so the table fills. Channel
 * nodes read CurrentDataSources from the singleton when they are created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using InterfaceFactoryNS.Interfaces;

namespace Arithmetic
{
    public class ArithmeticFactory
    {
        /// <summary>
        /// Created by the static initializer and exposed through Instance; the private constructor
        /// keeps it the only one.
        /// </summary>
        private static readonly ArithmeticFactory instance = new ArithmeticFactory();
        private readonly Dictionary<String, IArithmeticBase> functionList = new Dictionary<string, IArithmeticBase>();

        
        private ArithmeticFactory()
        {
            CurrentDataSources = null;
        }

        public DataSourcesI CurrentDataSources { get; set; }

        /// <summary>
        /// Cleared before the preload, so the nested AddFunction calls made by the preloaded static
        /// constructors skip this block and go straight to the Add below.
        /// </summary>
        private static bool load = true;

        public static void AddFunction(String item, IArithmeticBase fun)
        {
            if (load)
            {
                load = false;
                Start<Single>.Load();
                Constant<Single>.Load();
                Variables<Single>.Load();
                Add<Single>.Load();
                Multiple<Single>.Load();
                Divided<Single>.Load();
                SubTract<Single>.Load();
                Channel<Single>.Load();

            }
            // Each name is stored once; Dictionary.Add throws ArgumentException on a repeated
            // name.
            instance.functionList.Add(item, fun);
        }

        public static IArithmeticBase GetFunction(String item)
        {
            IArithmeticBase fun = null;
            if (instance.functionList.TryGetValue(item, out fun))
            {
                // Returns a new node built from the prototype, so trees never share one; an
                // unknown name gives null.
                return fun.CreateInstance();
            }
            return null; 
        }



        public static ArithmeticFactory Instance => instance;

        /// <summary>
        /// Invokes the static Load, for Single, of every type in the assembly that implements
        /// LoadMyArithmeticConstructorI. This forces each type's static constructor to register its
        /// factory entry.
        /// </summary>
        public static void FindAndloadMyConstructor(Assembly assembly)
        {
            Type[] types = assembly.GetTypes();
            var interfaceType = typeof(LoadMyArithmeticConstructorI);
            var count1 = types.Count();
            for (int i = 0; i < count1; i++)
            {
                Type[] interfaces = types[i].GetInterfaces();

                Type _type = types[i];

                if (interfaces.Contains(interfaceType))
                {
                    // MakeGenericType needs a generic definition with one type parameter. Calling
                    // Load on a type whose static constructor has already run does not run it
                    // again, so no name registers twice.
                    _type.MakeGenericType(typeof(Single)).GetMethod("Load", BindingFlags.Public | BindingFlags.Static |
                                                                           BindingFlags.FlattenHierarchy).Invoke(null, null);
           
                }
            }
        }
    }
}

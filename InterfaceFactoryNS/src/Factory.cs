/*
 * Singleton registry that maps class GUIDs to prototype objects and creates new objects from them.
 * When the class is first used, the static constructor loads a fixed list of assemblies and calls
 * a public static Load method on every type in them that implements LoadMyConstructor. Register
 * stores a prototype under its GUID, and Create looks the GUID up and asks that prototype for a
 * new instance built from the arguments.
 */
namespace InterfaceFactoryNS
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;

  using RalvivoCommon;

  using InterfaceFactoryNS.QuickSetSettings;

  public class Factory
  {
    private static readonly Dictionary<Guid, IQuickSetBaseInterface> _dict = new Dictionary<Guid, IQuickSetBaseInterface>();
    /// <summary>
    /// Static field initialisers run before the static constructor body, so _dict and instance
    /// exist when LoadEd starts loading assemblies.
    /// </summary>
    private static readonly Factory instance = new Factory(); 
    private static bool HasObjectBeenLoaded = false;

    /// <summary>
    /// Runs once, before the first access to any Factory member, and starts the assembly load pass.
    /// </summary>
    static Factory() // static constructor// runs first
    {
      Instance.LoadEd();
    }

    /// <summary>
    /// Has no body; calling it is enough to trigger the static constructor on first use.
    /// </summary>
    public static void LoadMe() { }

    private Factory() { } // Singleton

    private void LoadFactory()
    {
      LoadLibraryConstructor("RalvivoCommon.dll");
      LoadLibraryConstructor("ManagementLayer.dll");// load constructors
      LoadLibraryConstructor("DataStore.dll");// load constructors
      LoadLibraryConstructor("InterfaceFactory.dll");
      LoadLibraryConstructor("HardWareInterface.dll");
      LoadLibraryConstructor("ralviVoUsbEngine.dll");
    }

    /// <summary>
    /// Tries the bare file name first, then the same name in the directory of the executing
    /// assembly; a warning is logged only when both attempts fail.
    /// </summary>
    private static void LoadLibraryConstructor(string assemblyName)
    {
      if (FindAndloadMyConstructor(assemblyName)) return; // loaded worked

      // Could not find using the current Execution path , so try manual id

      string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), assemblyName);

      if (!FindAndloadMyConstructor(path))
      {
        DebugAssertError.LogEvent(EventE.EVENT_TEST , IssueLevelE.WARNING, "LoadLibrary: Could not load " + path);

      }
    }

    /// <summary>
    /// Any exception, whether from loading or from a Load call, is swallowed and reported as false.
    /// A Load method that throws therefore also sends the caller to its second path.
    /// </summary>
    private static bool FindAndloadMyConstructor(string assemblyName)
    {
      try
      {
        Assembly assembly = System.Reflection.Assembly.LoadFrom(assemblyName);
        FindAndloadMyConstructor(assembly);
        return true;
      }
      catch
      {
      }

      return false;
    }

    /// <summary>
    /// FlattenHierarchy lets a public static Load declared on a base class be found; each type's
    /// Load is invoked with no arguments.
    /// </summary>
    public static void FindAndloadMyConstructor(Assembly assembly)
    {
      Type[] types = assembly.GetTypes();
      Type interfaceType = typeof(LoadMyConstructor);

      for (int i = 0; i < types.Count(); i++)
      {
        Type[] intf = types[i].GetInterfaces();
        Type tp = types[i];

        if (intf.Contains(interfaceType))
        {
          tp.GetMethod("Load", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy).Invoke(null, null);
        }
      }
    }

    /// <summary>
    /// Creates one object of every type in the assembly that implements T and has a public
    /// parameterless constructor.
    /// </summary>
    private static List<T> GetInstances<T>(Assembly assembly)
    {
      return assembly.GetTypes()
      .Where(t => t.GetInterfaces().Contains(typeof(T)) && t.GetConstructor(Type.EmptyTypes) != null).Select(t => (T)Activator.CreateInstance(t)).ToList();
    }

    /// <summary>
    /// The flag is set before loading starts, so a Load method that calls Register re-enters here
    /// and returns at once instead of recursing.
    /// </summary>
    private void LoadEd()
    {
      if (HasObjectBeenLoaded) return;// donr more than once 

      HasObjectBeenLoaded =true;
      LoadFactory();
    }

    public static Factory Instance
    {
      get
      {
        return instance;
      }
    }

    /// <summary>
    /// On a hit, the stored prototype's CreateInstance receives the prototype itself plus args; for
    /// an unknown GUID every registered key is logged and null is returned.
    /// </summary>
    public static IQuickSetBaseInterface Create(GUID_ID.MyGuid classId,
                                                params object[] args)
    {
      Instance.LoadEd();
  
      IQuickSetBaseInterface aClass = null;

      if ( _dict.TryGetValue(classId.Guid, out aClass))
      {
        return aClass.CreateInstance(aClass, args);
      }

      foreach (var key in _dict)
      {
        DebugAssertError.LogEvent(EventE.EVENT_TEST , IssueLevelE.WARNING , "IQuickSetBaseInterface::Create key:" + key.Key.ToString());
      }

      return null;
    }

    //=========================================Support for Registration ==================================================
    public static bool Register(IQuickSetBaseInterface bClass)
    {
      Instance.LoadEd();

      // Dictionary.Add throws ArgumentException when the same GUID is registered a second time.
      _dict.Add(bClass.GUIDForClass().Guid, bClass);
      return true;
    }
  }
}

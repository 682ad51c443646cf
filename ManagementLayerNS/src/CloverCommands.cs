/*
 * Exposes the file operations of an IStorage object as methods that return a MacroResult, on a
 * DynamicObject so that callers can also reach them through dynamic dispatch. Each file method
 * passes the file name to the matching storage call and wraps the returned success flag and error
 * text in a MacroResult. The three overrides log a debug event and then hand back whatever
 * DynamicObject's base behaviour returns.
 */
using System;
using System.Dynamic;
using System.Linq.Expressions;
using RalvivoCommon;

namespace ManagementLayerNS
{


    public class CloverCommands : DynamicObject
      {
            private readonly IStorage mStorage;
            

            public CloverCommands(IStorage storage) 
            {
              // CurrentFile starts as a fixed placeholder name, and nothing in this class changes
              // it afterwards.
              CurrentFile = "myFile";
              mStorage = storage;
            
            
            }

            public String Foo()
            {
                DebugAssertError.LogEvent(EventE.DebugE, "Foo() Called");
                return "Foo";
            }

            public MacroResult OpenFile(String fileName)
            {

                string error;
                bool success=false;
                try
                {
                    success = mStorage.LoadFile(fileName, out error);
                }
                catch (Exception)
                {

                    success = false;
                    error = "File was corrupted.";
                }
                return new MacroResult(success,error);

            }

            public MacroResult SaveFile(String fileName)
            {
                string error;
                bool success = mStorage.SaveFile(fileName, out error);
                return new MacroResult(success,error);
            }

            public MacroResult SaveSettings(String fileName)
            {
                string error;
                var success = mStorage.SaveSettings(fileName, out error);
                return new MacroResult(success,error);
            }

            public MacroResult AutoSaveFile(String fileName)
            {
                string error;
                var success = mStorage.AutoSaveFile(fileName, out error);
                return new MacroResult(success, error);
            }

            public MacroResult SaveFileText(String fileName)
            {
                string error;
                var success = mStorage.SaveTxTFile(fileName, out error);
                return new MacroResult(success, error);
            }

            public String Foo(int v)
            {
                DebugAssertError.LogEvent(EventE.DebugE, "Foo() Called");
                return "Foo" + v;
            }

            public override DynamicMetaObject GetMetaObject(Expression parameter)
            {
                DebugAssertError.LogEvent(EventE.DebugE, "GetMetaObject() Called");
                return base.GetMetaObject(parameter);
            }

            public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
            {
                DebugAssertError.LogEvent(EventE.DebugE, "TryInvokeMember() Called");
                // The base DynamicObject implementation returns false with a null result, which
                // leaves the call to the binder's own handling.
                return base.TryInvokeMember(binder, args, out result);
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                DebugAssertError.LogEvent(EventE.DebugE, "TryGetMember() Called");
                return base.TryGetMember(binder, out result);
            }
            
            public string CurrentFile { get;  set; }
        
    }
}

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;


using TorvaNex.AuxPlgs;
using System.IO;
using System.Collections.Generic;
using System;
using System.Linq;
using Exception = System.Exception;
using Autodesk.AutoCAD.EditorInput;

namespace TorvaNex.AuxPlgs
{
    /// <summary>
    /// Builds result buffers whose first entry is a function name and passes them to
    /// Application.Invoke; every failure is reported as null or false rather than thrown.
    /// </summary>
    public static class LispBridge
    {
      
        public static object InvokeLispFunction(string lispFunctionName, params object[] args)
        {
            // Registration runs on every call, so each invocation first calls vlacaddefun with the
            // same name; if that throws, the function is never called and null comes back.
            if (!RegisterLispFunction(lispFunctionName))
            {
                // Handle registration failure
                return null;
            }



            // Construct typed value list for lisp expression
            List<TypedValue> values = new List<TypedValue>()
            {
                new TypedValue((int)LispDataType.Text, lispFunctionName)
            };

            // Parse and add args
            foreach (object o in args)
            {
                // Arguments follow the function name in the order given, so the function receives
                // them by position.
                TypedValue tv = ToolKit.ObjectToTypedValue(o);
                values.Add(tv);
            }

            // Execute prarameters and return function result..
            using (ResultBuffer inputArgs = new ResultBuffer(values.ToArray()))
            {
                // Any exception raised while invoking is turned into null, so callers cannot tell
                // a failed call from a nil result.
                try
                {
                    /* Invoke Lisp Function */
                    using ResultBuffer resultBuffered = Autodesk.AutoCAD.ApplicationServices.Core.Application.Invoke(inputArgs);
                    
                    // Process result..

                    // If result buffer is null, return
                    if (resultBuffered == null || resultBuffered.AsArray().Length == 0)
                    {
                        // A null or empty buffer also gives null, the same value a failure
                        // returns.
                        return null;
                    }
                                                          
                    // Convert buffer to typed value 
                    TypedValue result = resultBuffered.AsArray().FirstOrDefault();
                    
                    //Return as object..
                    return ToolKit.TypedValueToObject(result);
                    
                }
                catch (Exception)
                {
                    // Handle lisp errors 
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns false only when the registration call throws.
        /// </summary>
        public static bool RegisterLispFunction(string lispFunctionName)
        {
            // Construct typed value list

            // Register function expression
            List<TypedValue> values = new List<TypedValue>()
            {
                new TypedValue((int)LispDataType.Text, "vlacaddefun"),
                new TypedValue((int)LispDataType.Text, lispFunctionName)
            };

            // Regiter function...
            using (ResultBuffer inputArgs = new ResultBuffer(values.ToArray()))
            {
                // The registration result is not inspected, so true only means that Invoke did not
                // throw.
                try
                {
                    /* Invoke Register  */
                    using ResultBuffer regResult = Autodesk.AutoCAD.ApplicationServices.Core.Application.Invoke(inputArgs);

                    // Return true
                    return true;

                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static bool Load(string lispFilePath)
        {
         
          
            // A missing file returns false without calling into the scripting engine at all.
            if (!File.Exists(lispFilePath))
            {
                return false;
            }

            try
            {
                // Invoke load, Forst arg is the file path and the second arg is the error message..

                // A load gives the value of the file's last expression, or the error message.
                object loadResult = InvokeLispFunction("load", lispFilePath, "Load Failed");
                if (loadResult != null && !"Load Failed".Equals(loadResult))
                {
                    return true;
                }

                return false;
            }
            catch (Autodesk.AutoCAD.Runtime.Exception)
            {
                // Eat the "basic" exception unaware of the proper error (nil).. Since its just a load..
                return false;
            }

        }




    }
}

/*
 * Exposes a JavaScript function in a V8 engine as a delegate taking an object array, and builds
 * engines carrying a "$" helper. At call time the delegate logs the call and resolves the dotted
 * name from the script's globals. It then unwraps JSON values and invokes the function with zero
 * to four arguments. The helper's __noSuchProperty__ returns true for null, undefined or
 * whitespace-only text.
 */
using System;
using System.Collections.Generic;
using Microsoft.ClearScript.V8;
using Microsoft.ClearScript;
using Newtonsoft.Json.Linq;

namespace VelriNix {
  public class JsPluggableMethod : IPluggableMethod {
    public V8ScriptEngine V8Engine { get; set; }
    public string MethodName { get; set; }
    public Func<Object[], Object> Delegate { get; set; }
    public JsPluggableMethod(string methodName, V8ScriptEngine v8Engine) {
      V8Engine = v8Engine;
      MethodName = methodName;
      Delegate = args => {
        Logger.LogWithClassName("JsPluggableMethod", "Preparing to run JS function {0}({1})...", MethodName, CommatizeObjectArray.Run(args));
        // "a.b.c" resolves Script["a"]["b"]["c"]. The lookup repeats on every call, so a function
        // defined after construction is still found.
        var parts = MethodName.Split(".".ToCharArray());
        dynamic engineMethod = v8Engine.Script[parts[0]];
        for (var x = 1; x < parts.Length; x++)
          engineMethod = engineMethod[parts[x]];

        // JValue wrappers are replaced by their raw Value so the script sees plain numbers or
        // strings; other objects pass unchanged.
        var jsArgs = fixArgs(args);

        Logger.LogWithClassName("JsPluggableMethod", "Calling engine method {0}...", MethodName);

        try {
          // A dynamic call needs a fixed argument count, so each count has its own case. Five or
          // more throw NotSupportedException before the script runs.
          switch (jsArgs.Count) {
            case 0: return engineMethod();
            case 1: return engineMethod(jsArgs[0]);
            case 2: return engineMethod(jsArgs[0], jsArgs[1]);
            case 3: return engineMethod(jsArgs[0], jsArgs[1], jsArgs[2]);
            case 4: return engineMethod(jsArgs[0], jsArgs[1], jsArgs[2], jsArgs[3]);
            default: throw new NotSupportedException("JS functions with more than four arguments are not supported.");
          }
        } catch (ScriptEngineException se) {
          Logger.LogWithClassName("JsPluggableMethod", se.ErrorDetails);
          throw;
        } catch (Exception ex) {
          Logger.LogWithClassName("JsPluggableMethod", ex.ToString());
          throw;
        }
      };
    }

    private List<object> fixArgs(object[] args) {
      var jsArgs = new List<object>();
      foreach (var o in args) {
        if (o is JValue)
          jsArgs.Add(((JValue) o).Value);
        else
          jsArgs.Add(o);
      }
      return jsArgs;
    }

    /// <summary>
    ///   Creates, configures, and returns a new V8 javascript engine instance.
    /// </summary>
    /// <returns></returns>
    public static V8ScriptEngine CreateEngine() {
      V8ScriptEngine v8Engine = null;

      // Debugging is enabled on port 9222. A failure is logged, then wrapped in a new Exception
      // that keeps the original as inner.
      try { v8Engine = V8RuntimeEx.Value.CreateScriptEngine(V8ScriptEngineFlags.EnableDebugging, 9222); }
      catch (Exception ex) {
        Logger.Error("Failed to create V8 runtime script engine: {0}", ex, false, ex.ToString());
        throw new Exception("Failed to create V8 runtime script engine: " + ex.Message, ex);
      }

      // if script calls $.observe(x), we print a message.
      v8Engine.AddHostObject("$",
        new {
          __noSuchProperty__ = new Func<object, bool>(o => o == null || o.GetType() == typeof(Undefined) || String.IsNullOrEmpty(o.ToString().Trim())),
          observe = new Action<object>(o => {
            // Logs null and JavaScript undefined separately, since undefined is a distinct object
            // rather than null.
            if (o == null)
              Logger.Log("Observe parameter is null");
            else if (o.GetType() == typeof(Undefined))
              Logger.Log("Observe parameter is undefined");
            else
              Logger.Log("Observe:  {0}", o.ToString());
          })
        }
      );
      return v8Engine;
    }
  }
}

/*
 * Builds one handler per declared script function. It creates a single V8 engine and compiles and
 * runs the whole script once, so the script's top-level functions exist. It then calls the
 * supplied factory with that shared engine, each function name and the function's declaration
 * attributes. Any failure is logged and rethrown unchanged.
 */
using Microsoft.ClearScript;
using Microsoft.ClearScript.V8;
using System;
using System.Collections.Generic;

namespace VelriNix
{
    public class JsHandlerCreator<T1>
    {
        public List<T1> GenerateHandlers(string jsFileText, Dictionary<string, Dictionary<string, string>> functionInfos, Func<V8ScriptEngine, string, Dictionary<string, string>, T1> handlerCreator)
        {
            log("Preparing engine...");
            var engine = JsPluggableMethod.CreateEngine();
            log("Compiling script...");
            try
            {
                var script = engine.Compile(jsFileText);
                log("Evaluating script...");
                var result = engine.Evaluate(script);
                var handlers = new List<T1>();
                foreach (var jsFunction in functionInfos)
                {
                    // Every handler receives the same engine instance, so they share the script's
                    // global state.
                    handlers.Add(handlerCreator(engine, jsFunction.Key, jsFunction.Value));
                }
                return handlers;
            }
            catch (ScriptEngineException ex)
            {
                // ErrorDetails carries the script engine's detailed message; the bare throw keeps
                // the original stack trace.
                Logger.LogWithClassName("JsHandlerCreator", ex.ErrorDetails);
                throw;
            }
            catch (Exception ex)
            {
                Logger.LogWithClassName("JsHandlerCreator", ex.ToString());
                throw;
            }
        }

        private static void log(string text, params object[] args)
        {
            Logger.LogWithClassName("JsParserBase", text, args);
        }
    }
}

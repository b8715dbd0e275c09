using System;
using System.Collections.Generic;
using MelmeNex.Shared.Logging;
using MelmeNex.Core;

namespace MelmeNex.Rules
{
    /// <summary>
    /// This is a general purpose way to call a service from a rule as an expression
    /// </summary>
    [Serializable]
    public class ServiceExpression : Expression, IVariableSource
    {
        public List<ParameterDefinition> GeneratedExpressionParameters;
        public String VariableName { get; set; }
        public Boolean VariableNamesDynamicallyGenerated { get { return true; } }
        public String SetResultToVariableNamed;
        public ServiceExecutionJob Job;


        #region Constructors


        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceExpression() : base()
        {
        }


        #endregion


        #region Properties


        /// <summary>
        /// Gets/Sets Version
        /// </summary>
        public override uint Version { get; set; }

        /// <summary>
        /// The ValueType of this expression
        /// </summary>
        internal override Type ValueType
        {
            get
            {
                return null;
            }
        }


        #endregion Properties


        #region Methods


        /// <summary>
        /// Evaluates the parameters directed by the XML and runs the service job.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>object, normal results of a service execution</returns>
        internal override Object Evaluate(BaseRuleEventArg args)
        {
            Object result = null;
            Exception localException = null;

            try
            {
                // The root context is borrowed only for the duration of the call and is cleared
                // again in finally, so this expression never keeps a reference to it.
                EvaluationContext = Root.EvaluationContext;

                if (EvaluationContext == null)
                {
                    throw new InvalidOperationException(GetType().Name + ": No evaluation context available.");
                }

                List<Parameter> generatedReqParameters = EvaluateParameters(args);
                JobRC callResp = DoCallResponse(generatedReqParameters);
                // An aborted rule execution reported by the service is rethrown as
                // RuleExecutionException so callers above can see the abort.
                bool execAborted = (callResp.serviceResult.RuleExecRC & RuleExecutionState.ResponseAborted) == RuleExecutionState.ResponseAborted;

                if (execAborted)
                {
                    throw new RuleExecutionException("Called From Service Expression", callResp.serviceResult.RuleExecRC);
                }

                HandleSetResult(out result, callResp);

                EvaluationContext = null;
                OnEvaluated(result, null);
            }
            catch (Exception exp)
            {
                localException = exp;
            }
            finally
            {
                EvaluationContext = null;

                if (localException != null)
                {
                    // Rethrowing with `throw localException` resets the stack trace to this line.
                    throw localException;
                }
            }

            return result;
        }


        /// <summary>
        /// Call the request filter of a server and web response that produces a modified response.  "request filter"
        /// is the most general case, as the XmlWalk method is itentical regardless of direction
        /// </summary>
        /// <param name="generatedReqParameters">the parameters (if any) required in the XYZ filter</param>
        /// <returns></returns>
        protected ServiceExpression.JobRC DoCallResponse(List<Parameter> generatedReqParameters)
        {
            JobRC rc = WalkWebRequestFilters(generatedReqParameters);
            return rc;
        }


        /// <summary>
        /// Sets the result to the named variable, or to the whole service result when no variable is named.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="rcData"></param>
        protected void HandleSetResult(out Object result, ServiceExpression.JobRC rcData)
        {
            result = null;

            // With a named variable, the result is that variable's entry from the context. A
            // step's output must have stored it, or the result is null.
            if (!String.IsNullOrWhiteSpace(SetResultToVariableNamed))
            {
                if (EvaluationContext.Variables.ContainsKey(SetResultToVariableNamed))
                {
                    result = EvaluationContext.Variables[SetResultToVariableNamed];
                }
            }
            else // no specific output to store, so dump the whole thing
            {
                result = rcData.serviceResult.Result;
            }
        }


        /// <summary>
        /// Of all of the params defined in the XML step entry, copy over what is required for
        /// processing step for step, nulling/clearing as required for step-level completeness.
        /// Prepare the calls based on fixed value string parms and direct variables (SetResultToVariable, etc.)
        /// construct tables, and assemble any input parameters that client code was passed on the original service call.
        /// </summary>
        /// <param name="generatedReqParameters"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        protected Dictionary<string, object> PrepareStepParameterData(List<Parameter> generatedReqParameters, ServiceExecutionStep step)
        {
            // Value parameters are copied as given. Variable parameters take a generated parameter
            // of the same name first, and fall back to a rule variable.
            Dictionary<string, object> reqParams = new Dictionary<string, object>(2);

            foreach (ServiceParameter param in step.InputParameters)
            {
                // ValueServiceParameter: "preset" X value in a service step... that might be evaluated based on a specialized parameter (req/resp/bag)
                ValueServiceParameter valueParam = param as ValueServiceParameter;

                if (valueParam != null)
                {
                    string srvcParameter = valueParam.Name == null ? null : valueParam.Name.Trim();

                    if (!String.IsNullOrWhiteSpace(srvcParameter))
                    {
                        reqParams[srvcParameter] = valueParam.Value;
                    }
                }
                else
                {
                    AdvisorVariableServiceParameter useVarParam = param as AdvisorVariableServiceParameter;
                    if (useVarParam != null)
                    {
                        string advisorVar = useVarParam.Name == null ? null : useVarParam.Name.Trim();
                        // "direct mapping" of a certain member of the generated parameters to a web variable on the current step...
                        string trimedVarName = useVarParam.VariableName == null ? null : useVarParam.VariableName.Trim();
                        if (!String.IsNullOrWhiteSpace(advisorVar) && !String.IsNullOrWhiteSpace(trimedVarName))
                        {
                            Parameter parameterReq = null;

                            // "direct mapping" a generated parameter to a uri component, that is,
                            // a generatedReqParameter that the XML explicitly defined as a service parameter.
                            if (generatedReqParameters != null)
                            {
                                parameterReq = generatedReqParameters.Find(item => (string.Compare(item.Name, trimedVarName) == 0));
                                if (parameterReq != null)
                                {
                                    // A generated parameter is keyed by the service parameter
                                    // Name, as is a rule-variable fallback.
                                    reqParams[advisorVar] = parameterReq.Value;
                                }
                            }

                            // step service parameters can DIRECTLY map to rule variables.
                            if (parameterReq == null && EvaluationContext.Variables != null)
                            {
                                if (EvaluationContext.Variables.ContainsKey(trimedVarName))
                                {
                                    reqParams[advisorVar] = EvaluationContext.Variables[trimedVarName].Value;
                                }
                            }
                        }
                    }
                } // end if(ValueServiceParameter)
            } // end foreach ServiceParameter

            AdvisorTraceSource.Instance.TraceDebug(GetType().Name + string.Format(": {0} request parameters found.", reqParams.Count));
            return reqParams;
        }
        
        
        /// <summary>
        /// Stores the step's output parameters found in the returned values as rule variables.
        /// </summary>
        /// <param name="returnValues"></param>
        /// <param name="step"></param>
        /// <returns>The number of variables saved</returns>
        protected int SaveOutputParametersToVariablePool(Dictionary<string, object> returnValues, ServiceExecutionStep step)
        {
            // Only outputs that the service actually returned are stored. Each one overwrites any
            // rule variable with the same name.
            int outputParams = 0;

            foreach (ServiceParameter param in step.OutputParameters)
            {
                AdvisorVariableServiceParameter output = param as AdvisorVariableServiceParameter;
                if (output != null)
                {
                    string srvcParam = output.Name == null ? null : output.Name.Trim();
                    string trimedVarName = output.VariableName == null ? null : output.VariableName.Trim();
                    if (!String.IsNullOrWhiteSpace(srvcParam) && !String.IsNullOrWhiteSpace(trimedVarName))
                    {
                        // a successful response from the service will place this... 
                        if (returnValues.ContainsKey(srvcParam))
                        {
                            RuleVariable tempVar = new RuleVariable();
                            tempVar.Value = returnValues[srvcParam];
                            this.EvaluationContext.Variables[trimedVarName] = tempVar;
                            ++outputParams;
                        }
                    }
                }
            }

            return outputParams;
        }


        /// <summary>
        /// Follow the hierarchy of "req filters" in the web request xml; a IAdvisorWebDataFilter 
        /// service is expected to handle the variable-substitution for the "issuedRequest.Host"
        /// property.</summary>
        /// <param name="generatedReqParameters">the parameters (if any) required in the XYZ filter</param>
        protected ServiceExpression.JobRC WalkWebRequestFilters(List<Parameter> generatedReqParameters)
        { 
            if (this.Job == null)
            {
                throw new InvalidOperationException(GetType().Name + ": Could not find any Request Filters in XML.");
            }

            MelmeNex.Core.ChainedSrvcResult serviceResult = MelmeNex.Core.ChainedSrvcResult.Empty;
            int savedCt = 0;
            // A fresh tables bag is used for each step and read back as that step's outputs.
            // Inputs are rebuilt per step from the XML and the context.
            Dictionary<string, object> tables = new Dictionary<string, object>(1);
            
            if (this.Job.Steps != null)
            {
                // input and output return data, respectively
                Dictionary<string, object> reqParams = new Dictionary<string, object>(2);

                // for each web client in our chain... UriScheme, XmlFilter, websvc step...
                foreach (ServiceExecutionStep step in this.Job.Steps)
                {
                    tables.Clear();
                    reqParams.Clear();

                    // get the specific service's input and output parameters from the XML.
                    reqParams = PrepareStepParameterData(generatedReqParameters, step);
                    // The step's parameters are prepared before ServiceClassification is checked,
                    // so a step with no classification throws only after that work is done.
                    if (string.IsNullOrWhiteSpace(step.ServiceClassification))
                    {
                        throw new InvalidOperationException(GetType().Name + ": Could not find ServiceClassification in XML.");
                    }

                    // request the service from the AdvisorSystem
                    IAdvisorService genericSrvc = AdvisorSystem.Instance.RequestService(step.ServiceClassification);
                    IAdvisorChainedService chainedSrvc = genericSrvc as IAdvisorChainedService;

                    if (chainedSrvc == null)
                    {
                        throw new InvalidOperationException(GetType().Name+string.Format(": Could not find service for web data filter. Classname: {0}", step.ServiceClassification));
                    }

                    serviceResult = chainedSrvc.Execute(null, reqParams, tables);

                    // An aborted step ends the chain with no outputs saved. The returned result is
                    // the aborted one, and Evaluate checks it for an abort flag.
                    if (serviceResult.RC == ChainedSrvcRC.Aborted)
                    {
                        break;
                    }

                    savedCt += SaveOutputParametersToVariablePool(tables, step);
                } // end foreach(client/service step)
            } // end if (Job.Steps != null)

            return new ServiceExpression.JobRC(serviceResult, savedCt);
        }


        /// <summary>
        /// Examine the XML steps and determine if the step requires any rule parameters
        /// be passed explictly to it.  When this is so, call ServiceExpressions internal value
        /// parser (which is designed to manage any other ValueOfExpression in standard rules...)
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        protected List<Parameter> EvaluateParameters(BaseRuleEventArg args)
        {
            List<Parameter> expParams = new List<Parameter>();

            if (GeneratedExpressionParameters == null)
            {
                return expParams;
            }

            for (int i = 0; i < GeneratedExpressionParameters.Count; i++)
            {
                ParameterDefinition paramDef = GeneratedExpressionParameters[i];
                string paramName = paramDef.Name == null ? null : paramDef.Name.Trim();

                // Definitions without a value or without a non-blank name are skipped silently.
                // Each value is parented to this expression before it is evaluated.
                if (paramDef.Value != null && !String.IsNullOrWhiteSpace(paramName))
                {
                    paramDef.Value.Parent = this;
                    Parameter expParam = new Parameter();
                    expParam.Value = paramDef.Value.Evaluate(args);
                    expParam.Name = paramName;
                    expParams.Add(expParam);
                }
            }

            return expParams;
        }
        #endregion // methods


        protected struct JobRC
        {
            internal ChainedSrvcResult serviceResult;
            /// <summary>the "bag" counts for XML "Output" parameters for each step </summary>
            internal int nbrReturnValuesSaved;

            /// <param name="srvcResult"></param>
            /// <param name="savedCt"></param>
            internal JobRC(ChainedSrvcResult srvcResult, int savedCt)
            {
                serviceResult = srvcResult;
                nbrReturnValuesSaved = savedCt;
            }
        }
    }
}

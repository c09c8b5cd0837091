/*
 * Adapts the communication DTM base class to a BaseBo business object. Parameter, function,
 * information, documentation and parameter-setting requests from the frame are forwarded to that
 * object. Most handlers trace entry and exit, log any exception and return false instead of
 * letting it escape. The FDT container is captured when the environment is set. Release
 * preparation is deferred to the job manager as an asynchronous job.
 */
using System.Runtime.InteropServices;

using CWBaseDefinitions;
using CodeWrights.JobManager;
using CodeWrights.PortTracker;
using CWGenericBase;
using SELBERO.DTM.BusinessObject;
using Jigfdt.Fdt100;
using FSDianav.Loc;

namespace SELBERO.DTM.Dtm
{
    /// <summary>
    /// Referenzen:
    /// CWGenericBase
    /// jigFDT.FieldDeviceTool 2.2 type library (!!!!IMPORTANT!!!!!)
    /// System
    ///  C:\Users\Public\Documents\CodeWrights DTM Builder V2.3\DTM_SDK\Library\Microsoft.NET Framework\v2.0\System.dll
    /// </summary>
    [ComVisible(true)]
    public abstract class CommDTM : CWCommDTM, IBaseDtmAccess
    {
        /// <summary>
        /// Remains null until HandleIDtm2_Environment2 runs, and is returned unchanged by
        /// FDTContainer.
        /// </summary>
        private IFdtContainer m_FdtContainer;

        public CommDTM()
        {
            // Set in the constructor so the export mode is in place before the frame makes any
            // call.
            this.Configuration.ExportMode = EXPORT.EXPORT_VARIABLE_ONLY;
        }

        //CWGENERICBASE Functions
        protected override bool CalculateParameters(ref ParameterInfo ParameterInfo)
        {
            // True only when the business object filled ParameterInfo without throwing. On an
            // exception TraceOut is skipped and the error is only logged.
            var b = false;
            try
            {
                Tracer.TraceIn();
                BOModule.GetDtmParameters(ParameterInfo);
                b = true;
                Tracer.TraceOut();
            }
            catch (System.Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
            }

            return b;
        }

        protected override bool CalculateFunctions(ref FunctionInfo FuncInfo)
        {
            var b = false;
            try
            {
                Tracer.TraceIn();
                this.BOModule.GetDtmFunctions(FuncInfo);
                b = true;
                Tracer.TraceOut();
            }
            catch (System.Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
            }

            return b;
        }

        protected override bool CheckLicense(string DtmDeviceName)
        {
            return true;
        }

        protected override void UncheckLicense()
        {
            return;
        }

        /// <summary>
        /// Runs as the job queued by HandleIDtm_PrepareToRelease and performs the base release
        /// handling there. An exception leaves the result false.
        /// </summary>
        private bool JobManager_PrepareToRelease(clsAsyncJob Job, bool bSynchronous)
        {
            bool b = false;

            try
            {
                b = base.HandleIDtm_PrepareToRelease();
            }
            catch (System.Exception)
            {
            }

            return b;
        }

        /// <summary>
        /// Prefers the business object's DianavLoc text and falls back to the base lookup when that
        /// text is empty. Because BOModule casts directly to BaseBo, the type test amounts to a
        /// null check.
        /// </summary>
        public override string GetLangStringFromLangId(int langId)
        {
            string ret = "";
            if (this.BOModule != null && this.BOModule is BaseBo)
            {
                ret = (this.BOModule as BaseBo).DianavLoc.GetLangStringFromLangId(langId);
            }
            if (ret == "")
            {
                ret = base.GetLangStringFromLangId(langId);
            }
            return ret;
        }

        protected override void HandleIDtm2_Environment2(string systemTag, IFdtContainer container, string frameinfo)
        {
            // The base handler runs first, so the container is stored only after the base
            // environment setup completes.
            base.HandleIDtm2_Environment2(systemTag, container, frameinfo);
            this.m_FdtContainer = container;
        }

        //DTM_FDTFUNCTIONS_LIB
        protected override bool HandleIDtm_GetFunctions(string operationState, ref string FktInfo)
        {
            bool b = false;   
            try
            {
                Tracer.TraceIn();
                // The base class builds FktInfo only if recalculation reports success. Otherwise
                // false is returned and FktInfo is left untouched.
                b = RecalculateFunctions(false);
                if (b)
                {
                    b = base.HandleIDtm_GetFunctions(operationState, ref FktInfo);
                }
                Tracer.TraceOut();
            }
            catch (System.Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
            }

            return b;
        }

        protected override bool HandleIDtm_InvokeFunctionRequest(string invokeId, long functionId, string functionCall)
        {
            bool b = false;
            // The business object gets the first chance to handle the call, and the base handler
            // is tried only when it returns false. This method catches nothing, so exceptions
            // reach the caller.
            b = BOModule.InvokeFunction(invokeId, (int)functionId, functionCall);
            if (!b)
            {
                b = base.HandleIDtm_InvokeFunctionRequest(invokeId, functionId, functionCall);
            }
            return b;
        }

        protected override bool HandleIDtm_PrepareToRelease()
        {
            // The returned value is QueueJob's result, not the outcome of the release, which
            // happens later on the job.
            return JobManager.QueueJob(new clsAsyncJob(0, "PrepareToReleaseJob", JobManager_PrepareToRelease));
        }

        protected override bool HandleIDtmDocumentation_GetDocumentation(string strXMLFDTFunctionCall, int functionId, ref string strXMLFDTDocumentation)
        {
            bool b = false;
            try
            {                
                Tracer.TraceIn();
                // Only the function id goes to the business object; the XML function call string
                // is not passed on.
                b = this.BOModule.GetDocumentation(functionId, out strXMLFDTDocumentation);
                Tracer.TraceOut();
            }
            catch (System.Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
            }

            return b;
        }

        //DTM_FDTINFORMATION_LIB
        protected override void HandleIDtmInformation_GetInformation(ref InformationInfo DtmInfo)
        {
            try
            {
                Tracer.TraceIn();
                this.BOModule.GetDtmInformation(DtmInfo);
                Tracer.TraceOut();
            }
            catch (System.Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
            }
        }

        //DTM_FDTPARAMETER_LIB
        protected override bool HandleIDtmParameter_SetParameters(string parameterPath, string FdtXmlDocument)
        {
            bool b = false;
            try
            {
                Tracer.TraceIn();
                //FdtXmlDocument == string within xml Format!
                this.BOModule.SetParameters(parameterPath, FdtXmlDocument);
                b = base.HandleIDtmParameter_SetParameters(parameterPath, FdtXmlDocument);
                Tracer.TraceOut();
            }
            catch (System.Exception ex)
            {
                this.Tracer.Exception(TRACE_MODULE.TRACE_MODULE_DTMLIB, ex);
            }
            return b;
        }

        #region IBaseDtmAccess Members

        /// <summary>
        /// Replaces the base property with a BaseBo-typed view. It throws InvalidCastException if
        /// the base holds another type.
        /// </summary>
        public BaseBo BOModule
        {
            get { return (BaseBo)base.BOModule; }
        }

        public IFdtContainer FDTContainer
        {
            get
            {
                return this.m_FdtContainer;
            }
        }
        #endregion
    }
}

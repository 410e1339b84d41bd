/*
 * Runs one proxy method, chosen by class name, method name and parameter string, through the base
 * InvokeMethodStep. It overrides only the call target, which comes from
 * MelsarioStepFactory.GetService, so each run uses the shared proxy at the currently configured
 * address.
 */
using TorveNor.Design.Flow.StepImplementations;
using System.Reflection;
using System.ServiceModel;
using TorveNor.ServiceLayer.Services;
using TorveNor.Design.Flow;

namespace Melsario
{
    public class MelsarioWebServiceStep : InvokeMethodStep
    {
        public MelsarioWebServiceStep()
            : base()
        {
        }

        public MelsarioWebServiceStep(string className, string methodName, string parmString)
            : base(className, methodName, parmString)
        {
        }

        public override ResultData Run(StepStartData data)
        {
            return base.Run(data);
        }
        protected override object GetMethodTarget(MethodInfo i)
        {
            return MelsarioStepFactory.GetService();
        }
    }
}

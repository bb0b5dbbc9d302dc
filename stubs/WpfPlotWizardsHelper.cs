// Stand-in for the host simulator's plot-module API: how the host finds a plug-in's manager.
// The real host is not here and is not rebuilt.
using System;

namespace WpfPlotWizardsHelper
{
    public class PlotModuleBase
    {
    }

    /// <summary>
    /// Put on a plot module: the ProgId and the type of the manager the host creates for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonPlotWizardMgrAttribute : Attribute
    {
        public RibbonPlotWizardMgrAttribute(string progId, Type managerType)
        {
            ProgId = progId;
            ManagerType = managerType;
        }

        public string ProgId { get; }
        public Type ManagerType { get; }
    }
}

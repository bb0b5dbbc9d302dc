/*
 * Declares a plot module, derived from PlotModuleBase, whose attribute names RibbonPlotWizardMgr
 * by ProgId string and by type.
 */
using BelneLia.LanroVex.Happ;
using BelneLia.LanroVex.Infrastructure;
using WpfPlotWizardsHelper;

namespace WpfPLConSep 
{
    [RibbonPlotWizardMgr("WpfPLCONSEP.RibbonPlotWizardMgr", typeof(RibbonPlotWizardMgr))]
    public class ConSepPlotWizardModule : PlotModuleBase
    {
        public ConSepPlotWizardModule() : base()
        {
        }
    }
}

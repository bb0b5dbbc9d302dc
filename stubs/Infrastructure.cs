// Stand-in for the host simulator's plot-wizard API: what the host calls on a plug-in's manager
// and plot types. The real host is not here and is not rebuilt.
using System.Collections.Generic;
using System.Drawing;

namespace BelneLia.LanroVex.Infrastructure
{
    public enum RibbonControlType
    {
        Combo,
        EditBox
    }

    public interface IRibbonPlotWizardMgr
    {
        long SupportedPlotTypes(ref List<string> lsTagIds);
        long GetPlotType(string sTagId, ref IRibbonPlotWizardType plwType);
        void SetContext(object oNode, ref object oWizard);
        void ShowInputDialog(string sPlotName);
    }

    public interface IRibbonPlotWizardType
    {
        string TooltipContentForRibbonItem { get; }
        string TooltipHeaderForRibbonItem { get; }
        bool CheckDataOnly { get; set; }
        object CxsNode { get; set; }
        bool HasInputDialog { get; }
        string HelpFile { get; }
        long HelpID { get; }
        Image ImageIcon { get; }
        string Name { get; set; }
        List<string> SupportedDataFields { get; }
        List<string> SupportedStyleFields { get; }
        string TagID { get; set; }
        object WizardPlot { get; set; }

        void Context(object oNode, ref object oPlotWizardComponent, ref int ierror);
        List<string> FieldDataOptionList(string sFieldName);
        void GetConfigData(ref string sConfigValue);
        RibbonControlType GetFieldCtrlType(string sFieldName);
        void GetFieldData(string sFieldName, ref string sCurrentVal);
        void GetFieldStyle(string sFieldName, ref string sCurrentVal);
        void SetConfigData(string sValue);
        void SetFieldData(string sFieldName, string sValue);
        void SetFieldStyle(string sFieldName, string sValue);
        void ShowInputDialog();
    }
}

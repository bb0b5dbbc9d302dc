using BelneLia.LanroVex.Happ;

namespace WpfPlotwizard
{
    /// <summary>
    /// What the plot types share: their help topic, and the unit kept on the host's wizard.
    /// </summary>
    public class PlotwizardHelper
    {
        #region Public methods
        public string GetHelpFileName()
        {
            return HelpFileName;
        }

        public long GetHelpID()
        {
            return HelpID;
        }

        /// <summary>
        /// The unit the wizard currently has.
        /// </summary>
        public string GetUnitString(IHNode tree, IHWizardPlot wizard)
        {
            return wizard.UnitsComboText;
        }

        /// <summary>
        /// Stores the chosen unit on the wizard.
        /// </summary>
        public void SaveUnitsComboText(IHNode tree, IHWizardPlot wizard, string unit)
        {
            wizard.UnitsComboText = unit;
        }
        #endregion

        #region Private variables
        private const string HelpFileName = "WpfPLConSep.chm";
        // The help file's opening topic.
        private const long HelpID = 0;
        #endregion
    }
}

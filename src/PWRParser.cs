using BelneLia.LanroVex.Happ;
using System.Collections.Generic;
using System.IO;

namespace WpfPLConSep
{
    /// <summary>
    /// Reads the plot types from the config file and puts their default values on a wizard.
    /// </summary>
    public class PWRParser
    {
        #region Public methods
        /// <summary>
        /// Adds one PWRPlotType for each "[TagId]" line. The "Name=Value" lines after it set that
        /// type's values; blank lines and lines starting with '#' are skipped.
        /// </summary>
        public void ParsePwrFile(StreamReader reader, ref List<PWRPlotType> lsTypes)
        {
            PWRPlotType type = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    type = new PWRPlotType() { TagId = line.Substring(1, line.Length - 2) };
                    lsTypes.Add(type);
                    continue;
                }

                int eq = line.IndexOf('=');
                string name = eq > 0 && type != null ? line.Substring(0, eq).Trim() : null;
                string value = line.Substring(eq + 1).Trim();
                if (name == "Title")
                    type.Title = value;
                else if (name == "Units")
                    type.Units = value;
                else
                    throw new InvalidDataException("Plot type config: unexpected line \"" + line + "\"");
            }
        }

        public void FindPlotType(string sTagId, ref List<PWRPlotType> lsTypes, ref PWRPlotType pwrType)
        {
            foreach (PWRPlotType type in lsTypes)
            {
                if (type.TagId == sTagId)
                {
                    pwrType = type;
                    return;
                }
            }
        }

        public void FillDefaultPlotVal(PWRPlotType pwrType, ref IHNode node, ref IHWizardPlot wizard)
        {
            // A wizard that SetContext could not take is null: there is nothing to fill.
            if (wizard == null)
                return;
            wizard.Title = pwrType.Title;
            wizard.UnitsComboText = pwrType.Units;
        }
        #endregion
    }
}

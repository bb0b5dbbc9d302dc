/*
 * Loads the plot type list from an embedded text resource and maps the tags Temp, Liquid and Vapor
 * to one instance each of Temperature, LiquidComposition and VaporComposition. SetContext must run
 * before SupportedPlotTypes and GetPlotType, since both use the node and wizard it stores.
 * SupportedPlotTypes trials each type on a scratch wizard and keeps the tags whose Context reports
 * no error. GetPlotType hands back the matching instance and fills the host's wizard with that
 * type's defaults. The parsed list is static, so all manager instances share it and each
 * construction clears and refills it.
 */
using BelneLia.LanroVex.Happ;
using BelneLia.LanroVex.Infrastructure;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using System;

namespace WpfPLConSep
{
    [ProgId("WpfPLConSep.RibbonPlotWizardMgr")]
    public partial class RibbonPlotWizardMgr : IRibbonPlotWizardMgr
    {
        #region Public methods
        // Constructor
        public RibbonPlotWizardMgr()
        {
            _pwrParser = new PWRParser();
            // The helper wizard is the host's wizard plot class, made here. It is only used to test
            // each plot type for data, so the caller's wizard is never touched by that test.
            _tempWizard = new CHWizardPlot();
            Initialize();
        }

        /// <summary>
        /// Fills lsTagIds only with the tags that have data, but returns the count of all parsed
        /// types rather than the number added. A tag with no matching class, or whose Context sets
        /// an error, is left out.
        /// </summary>
        long IRibbonPlotWizardMgr.SupportedPlotTypes(ref List<string> lsTagIds)
        {
            lsTagIds.Clear();
            // for each supported PWR plot type, validate by filling in a temporary wizard instance & call the Context method.
            for (int i = 0; i < _lspwrTypes.Count; ++i)
            {
                PWRPlotType type = _lspwrTypes[i];
                IRibbonPlotWizardType plwType = null;
                // The scratch wizard is cleared and refilled with this type's defaults before each
                // trial, so one type's variables do not carry into the next.
                _tempWizard.Clear();
                _pwrParser.FillDefaultPlotVal(type, ref _hnode, ref _tempWizard);
                // Context stores the scratch wizard and _hnode inside the plot type, so after this
                // loop each tried type refers to the scratch wizard until something sets its
                // wizard again.
                if (DoesPlotTypeHaveData(type.TagId, ref plwType, ref _tempWizard))
                {
                    lsTagIds.Add(type.TagId);
                }
            }

            return _lspwrTypes.Count;
        }

        /// <summary>
        /// Always returns 0, and the result comes back through plwType, which stays unchanged for
        /// an unknown tag. For a known tag, the host's wizard from SetContext is filled with the
        /// defaults of the parsed type whose tag matches.
        /// </summary>
        long IRibbonPlotWizardMgr.GetPlotType(string sTagId, ref IRibbonPlotWizardType plwType)
        {
            if (_dicTagIdToPlotType.ContainsKey(sTagId))
            {
                plwType = _dicTagIdToPlotType[sTagId];
                if (plwType == null)
                    return 0;
                PWRPlotType finalPwrType = null;
                _pwrParser.FindPlotType(sTagId, ref _lspwrTypes, ref finalPwrType);
                _pwrParser.FillDefaultPlotVal(finalPwrType, ref _hnode, ref _wizardPlot);
            }
            return 0;
        }

        void IRibbonPlotWizardMgr.SetContext(object oNode, ref object oWizard)
        {
            _hnode = oNode as IHNode;
            _wizardPlot = oWizard as IHWizardPlot;
        }

        void IRibbonPlotWizardMgr.ShowInputDialog(string sPlotName)
        {
        }
        #endregion

        #region Private methods
        private void InitializeWizardPlot()
        {
        }

        /// <summary>
        /// Runs once from the constructor. It depends on the embedded config resource, and a wrong
        /// resource name gives a null stream, which the StreamReader constructor rejects with an
        /// exception.
        /// </summary>
        private void Initialize()
        {
            _asm = Assembly.GetExecutingAssembly();
            string configFile = "WpfPLConSep.Text.ConSeppwr.txt";
            Stream configStream = _asm.GetManifestResourceStream(configFile);
            StreamReader re = new StreamReader(configStream);
            // Clearing matters because the list is static. Without it, a second manager would
            // append another copy of every type, and the dictionary Add below would then throw on
            // the repeated tags.
            _lspwrTypes.Clear();

            // Disposing the reader also closes the resource stream, even when parsing throws.
            using (re)
                _pwrParser.ParsePwrFile(re, ref _lspwrTypes);
            _dicTagIdToPlotType = new Dictionary<string, IRibbonPlotWizardType>();
            // Only tags equal to one of the three supportedTypes entries get a class. Other parsed
            // tags stay in the list but are absent from the dictionary, so they never count as
            // supported.
            for(int i = 0; i < _lspwrTypes.Count; ++i)
            {
                string sTag = _lspwrTypes[i].TagId;
                if (sTag == supportedTypes[0])
                {
                    _dicTagIdToPlotType.Add(sTag, new Temperature());
                }
                else if (sTag == supportedTypes[1])
                {
                    _dicTagIdToPlotType.Add(sTag, new LiquidComposition());
                }
                else if (sTag == supportedTypes[2])
                {
                    _dicTagIdToPlotType.Add(sTag, new VaporComposition());
                }
            }
        }

        /// <summary>
        /// Returns true only for a known tag with a non-null instance whose Context leaves ierr at
        /// 0. iplotType receives the dictionary entry whenever the tag is known, even when the
        /// result is false.
        /// </summary>
        private bool DoesPlotTypeHaveData(string sTagId, ref IRibbonPlotWizardType iplotType, ref IHWizardPlot iWizardPlot)
        {
            int ierr = 0;
            if (_dicTagIdToPlotType.ContainsKey(sTagId))
            {
                iplotType = _dicTagIdToPlotType[sTagId];
                if (iplotType == null)
                    return false;
                object oWizard = iWizardPlot;
                iplotType.Context(_hnode, ref oWizard, ref ierr);
                if (ierr == 0)
                    return true;
            }
            return false;
        }
        #endregion

        #region Private variables
        private IHNode _hnode = null;
        private IHWizardPlot _wizardPlot = null;
        private Assembly _asm = null;
        private IHWizardPlot _tempWizard = null;
        private PWRParser _pwrParser = null;

        /// <summary>
        /// Order matters: Initialize maps index 0 to Temperature, 1 to LiquidComposition and 2 to
        /// VaporComposition.
        /// </summary>
        static string[] supportedTypes = { "Temp", "Liquid", "Vapor" };
        /// <summary>
        /// Static and shared by every manager instance; Initialize clears and refills it on each
        /// construction.
        /// </summary>
        static List<PWRPlotType> _lspwrTypes = new List<PWRPlotType>();
        private Dictionary<string, IRibbonPlotWizardType> _dicTagIdToPlotType = null;
        #endregion
    }
}

/*
 * Offers a plot type, tagged ConSep_LiquidComposition, that plots the Output\X10 node, with that
 * path plus !Label as the independent variable, and exposes a basis field with Mole and Mass
 * options. The manager creates one instance at start-up and calls Context both to test for data
 * and to load the wizard. Context stores the node and wizard that GetFieldData later reads. Every
 * field method compares the incoming name with the same localized basis id, and the basis is kept
 * as 2 for mole and 1 for mass.
 */
using BelneLia.LanroVex.Happ;
using BelneLia.LanroVex.Infrastructure;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using BelneLia.LanroVex.Localization.WpfPlotWizards;

namespace WpfPLConSep
{
    [ProgId("WpfPLConSep.LiquidComposition")]
    public partial class LiquidComposition : IRibbonPlotWizardType
    {
        #region Public methods
        /// <summary>
        /// Sets defaults before any host call: the basis starts at 2 (mole), the plotted node path
        /// is fixed, and the icon is read from an embedded icon resource in this assembly.
        /// </summary>
        public LiquidComposition()
        {
            _help = new WpfPlotwizard.PlotwizardHelper();
            _currentPresUnit = string.Empty;
            _uniqueId = "ConSep_LiquidComposition";
            _basis = 2;

            // The field id is a localized resource string. Each field method matches names against
            // it with ordinal Equals, so callers must pass exactly this text.
            _basisFieldId = WpfPLConSepResources.Basis;

            _varName = "Output\\X10";
            _bHasInputDialog = false;
            if (_imgBitmap == null)
            {
                Stream str = Assembly.GetExecutingAssembly().GetManifestResourceStream("WpfPLConSep.Images.composition.ico");
                _imgBitmap = new Bitmap(str);
            }
        }

        #region IRibbonPlotWizardType Members
        /// <summary>
        /// tooltip content for command ribbon item. This may be used by SE/CO for some
        /// generic purposes
        /// </summary>
        public string TooltipContentForRibbonItem
        {
            get { return WpfPLConSepResources.TooltipContentForRibbonItem_Liquid; }
        }

        /// <summary>
        /// tooltip title for command ribbon item. This may be used by SE/CO for some
        /// generic purposes
        /// </summary>
        public string TooltipHeaderForRibbonItem
        {
            get { return WpfPLConSepResources.TooltipHeaderForRibbonItem_Liquid; }
        }

        public bool CheckDataOnly
        {
            get { return _bCheckDataOnly; }
            set { _bCheckDataOnly = value; }
        }

        /// <summary>
        /// Reports failure through ierror rather than by throwing. It sets ierror to 1 when either
        /// argument is null or when the node is absent or has no elements, and it never sets it
        /// back, so callers start it at 0 and read 0 as success.
        /// </summary>
        public void Context(object oNode, ref object oPlotWizardComponent, ref int ierror)
        {
            if (oPlotWizardComponent == null || oNode == null)
            {
                ierror = 1;
                return;
            }

            // Kept for later calls: GetFieldData reads the input basis through _context, so
            // Context must run before it.
            _context = oNode as IHNode;
            _wizardPlot = oPlotWizardComponent as IHWizardPlot;

            IHNode n = _context.FindNode(_varName);
            // With no elements there is nothing to plot, so the type reports no data and returns
            // before the wizard is changed.
            if (n == null || n.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            // Clearing first stops variables from an earlier plot type from staying on the wizard.
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.AddDependentVariable(_context, _varName);
            _wizardPlot.SetIndependentVariable(_context, _varName + "!Label");
        }

        public object CxsNode
        {
            get
            {
                return _nodeCxs;
            }
            set
            {
                _nodeCxs = value;
            }
        }

        /// <summary>
        /// Only the basis field has options. Any other name gets a new empty list, not null.
        /// </summary>
        public List<string> FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.Equals(_basisFieldId))
            {
                return new List<string>()
                {
                    "Mole",
                    "Mass"
                };
            }
            return new List<string>();
        }

        public void GetConfigData(ref string sConfigValue)
        { }

        /// <summary>
        /// The basis field is a combo box. Every other name, known or not, falls back to an edit
        /// box.
        /// </summary>
        public RibbonControlType GetFieldCtrlType(string sFieldName)
        {
            if (sFieldName.Equals(_basisFieldId))
            {
                return RibbonControlType.Combo;
            }
            return RibbonControlType.EditBox;
        }

        /// <summary>
        /// Reads Input/IBASIS and maps its text to a display value. Exactly MOLE gives Mole and
        /// basis 2, and anything else gives Mass and basis 1. If the node is missing, sCurrentVal
        /// keeps whatever the caller passed in and _basis is unchanged.
        /// </summary>
        public void GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.Equals(_basisFieldId))
            {
                IHNode n = _context.FindNode(@"Input/IBASIS");
                if (n != null)
                {
                    sCurrentVal = n[Type.Missing] == "MOLE" ? "Mole" : "Mass";
                    _basis = n[Type.Missing] == "MOLE" ? 2 : 1;
                }
            }
        }

        public void GetFieldStyle(string sFieldName, ref string sCurrentVal)
        {
        }

        public bool HasInputDialog
        {
            get { return _bHasInputDialog; }
        }

        public string HelpFile
        {
            get { return _help.GetHelpFileName(); }
        }

        public long HelpID
        {
            get { return _help.GetHelpID(); }
        }

        public System.Drawing.Image ImageIcon
        {
            get
            {
                return _imgBitmap;
            }
        }

        public string Name
        {
            get { return _plotName; }
            set { _plotName = value; }
        }

        public void SetConfigData(string sValue)
        {
        }

        /// <summary>
        /// Inverse of the GetFieldData mapping: only the exact text Mass selects 1, while Mole or
        /// any other text selects 2, so unknown input falls back to mole.
        /// </summary>
        public void SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.Equals(_basisFieldId))
            {
                _basis = sValue == "Mass" ? 1 : 2;
            }
        }

        public void SetFieldStyle(string sFieldName, string sValue)
        {
        }

        public void ShowInputDialog()
        {
        }

        /// <summary>
        /// Built fresh and empty on each read, so no data fields are advertised.
        /// </summary>
        public List<string> SupportedDataFields
        {
            get
            {
                return new List<string>();
            }
        }

        public List<string> SupportedStyleFields
        {
            get
            {
                return new List<string>();
            }
        }

        public string TagID
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        public object WizardPlot
        {
            get
            {
                return _wizardPlot;
            }
            set
            {
                // Keeps only an IHWizardPlot; any other object, or null, leaves the field null.
                _wizardPlot = value as IHWizardPlot;
            }
        }
        #endregion
        #endregion
        #region Private methods
        #endregion
        #region Private variables
        private WpfPlotwizard.PlotwizardHelper _help;
        private IHNode _context;
        private IHWizardPlot _wizardPlot;
        private string _currentPresUnit;
        private string _uniqueId;
        private string _plotName;

        private object _nodeCxs;
        private Image _imgBitmap;
        private bool _bHasInputDialog;
        private string _varName;

        /// <summary>
        /// 2 stands for mole and 1 for mass, matching the IBASIS mapping in GetFieldData.
        /// </summary>
        private int _basis;
        private string _basisFieldId;

        private bool _bCheckDataOnly;
        #endregion
    }
}

/*
 * Offers a plot type, tagged ConSep_Temperature, that plots the Output\B_TEMP4 node with its label
 * as the independent variable and exposes one data field for the temperature unit. Context stores
 * the node and wizard and loads the variables. GetFieldData asks the helper for the wizard's
 * current unit. SetFieldData records a new unit and rebuilds the wizard through UpdateWizardData,
 * which also has the helper save that unit. Unlike the two composition types, it advertises its
 * unit field through SupportedDataFields.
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
    [ProgId("WpfPLConSep.Temperature")]
    public partial class Temperature : IRibbonPlotWizardType
    {
        #region Public methods
        /// <summary>
        /// The default unit R is one of the four options in FieldDataOptionList. It holds until
        /// GetFieldData reads the wizard's unit or SetFieldData stores another one.
        /// </summary>
        public Temperature()
        {
            _help = new WpfPlotwizard.PlotwizardHelper();
            _currentPresUnit = string.Empty;
            _uniqueId = "ConSep_Temperature";
            // Localized resource string; every field method matches names against it with ordinal
            // Equals.
            _tempUnitsFieldId = WpfPLConSepResources.TempUnits;
            _currentTempUnit = @"R";

            _varName = "Output\\B_TEMP4";
            _bHasInputDialog = false;
            if (_imgBitmap == null)
            {
                Stream str = Assembly.GetExecutingAssembly().GetManifestResourceStream("WpfPLConSep.Images.temp.ico");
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
            get { return WpfPLConSepResources.TooltipContentForRibbonItem_Temp; }
        }

        /// <summary>
        /// tooltip title for command ribbon item. This may be used by SE/CO for some
        /// generic purposes
        /// </summary>
        public string TooltipHeaderForRibbonItem
        {
            get { return WpfPLConSepResources.TooltipHeaderForRibbonItem_Temp; }
        }

        public bool CheckDataOnly
        {
            get { return _bCheckDataOnly; }
            set { _bCheckDataOnly = value; }
        }

        /// <summary>
        /// Same error contract as the composition types: ierror becomes 1 for null arguments or for
        /// an absent or empty Output\B_TEMP4 node, and is never set back to 0. Here the independent
        /// variable is set before the dependent one is added.
        /// </summary>
        public void Context(object oNode, ref object oPlotWizardComponent, ref int ierror)
        {
            if (oPlotWizardComponent == null || oNode == null)
            {
                ierror = 1;
                return;
            }

            // Stored before the node check, so even a failed call replaces the context and wizard
            // that UpdateWizardData and GetFieldData later use.
            _context = oNode as IHNode;
            _wizardPlot = oPlotWizardComponent as IHWizardPlot;

            IHNode n = _context.FindNode(_varName);
            // Returning here leaves the wizard's variables untouched.
            if (n == null || n.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }

            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varName + "!Label");
            _wizardPlot.AddDependentVariable(_context, _varName);
        }

        /// <summary>
        /// Rebuilds the same variables as Context, then has the helper save the chosen unit against
        /// the wizard using the application tree. Context must run first, because this method reads
        /// _wizardPlot and _context without checks.
        /// </summary>
        public void UpdateWizardData()
        {
            _wizardPlot.RemoveAllDependentVariable();
            _wizardPlot.SetIndependentVariable(_context, _varName + "!Label");
            _wizardPlot.AddDependentVariable(_context, _varName);
            _help.SaveUnitsComboText(_context.Application.Tree, _wizardPlot, _currentTempUnit);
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
        /// Four unit options, R, F, C and K, for the unit field only; any other field name gets a
        /// new empty list.
        /// </summary>
        public List<string> FieldDataOptionList(string sFieldName)
        {
            if (sFieldName.Equals(_tempUnitsFieldId))
            {
                return new List<string>()
                {
                    "R",
                    "F",
                    "C",
                    "K"
                };
            }
            return new List<string>();
        }

        public void GetConfigData(ref string sConfigValue)
        { }

        /// <summary>
        /// The unit field is a combo box; every other name falls back to an edit box.
        /// </summary>
        public RibbonControlType GetFieldCtrlType(string sFieldName)
        {
            if (sFieldName.Equals(_tempUnitsFieldId))
            {
                return RibbonControlType.Combo;
            }
            return RibbonControlType.EditBox;
        }

        /// <summary>
        /// Writes the helper's unit string to both sCurrentVal and _currentTempUnit, so a later
        /// UpdateWizardData saves the unit the wizard already shows. Other field names leave
        /// sCurrentVal as passed in.
        /// </summary>
        public void GetFieldData(string sFieldName, ref string sCurrentVal)
        {
            if (sFieldName.Equals(_tempUnitsFieldId))
            {
                sCurrentVal = _currentTempUnit = _help.GetUnitString(_context.Application.Tree, _wizardPlot);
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
        /// Stores sValue as given, without checking it against the option list, and applies it at
        /// once. Other field names are ignored.
        /// </summary>
        public void SetFieldData(string sFieldName, string sValue)
        {
            if (sFieldName.Equals(_tempUnitsFieldId))
            {
                _currentTempUnit = sValue;
                UpdateWizardData();
            }
        }

        public void SetFieldStyle(string sFieldName, string sValue)
        {
        }

        public void ShowInputDialog()
        {
        }

        /// <summary>
        /// Built fresh on each read and holds only the unit field id, the single data field this
        /// type advertises.
        /// </summary>
        public List<string> SupportedDataFields
        {
            get
            {
                return new List<string>()
                {
                    _tempUnitsFieldId
                };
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

        private string _tempUnitsFieldId;
        /// <summary>
        /// Last unit read from or sent to the wizard; UpdateWizardData passes it to the helper.
        /// </summary>
        private string _currentTempUnit;

        private bool _bCheckDataOnly;
        #endregion
    }
}

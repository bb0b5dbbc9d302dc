/*
 * Offers a plot type, tagged ConSep_VaporComposition, that plots the Output\Y node, with that path
 * plus !Label as the independent variable. Context is the only member that does real work: it
 * checks that the node exists and has elements, reports failure through ierror, and then loads the
 * wizard's variables. No data or style fields are advertised, FieldDataOptionList returns an empty
 * list for any name, the field get and set methods do nothing, and every field name maps to an
 * edit box. It loads the same embedded icon resource as the liquid composition type.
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
    [ProgId("WpfPLConSep.VaporComposition")]
    public partial class VaporComposition : IRibbonPlotWizardType
    {
        #region Public methods
        public VaporComposition()
        {
            _help = new WpfPlotwizard.PlotwizardHelper();
            _currentPresUnit = string.Empty;
            // TagID returns this id, while the manager finds this instance through the Vapor tag
            // read from its config.
            _uniqueId = "ConSep_VaporComposition";
            _basis = 2;

            _varName = "Output\\Y";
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
            get { return WpfPLConSepResources.TooltipContentForRibbonItem_Vapor; }
        }

        /// <summary>
        /// tooltip title for command ribbon item. This may be used by SE/CO for some
        /// generic purposes
        /// </summary>
        public string TooltipHeaderForRibbonItem
        {
            get { return WpfPLConSepResources.TooltipHeaderForRibbonItem_Vapor; }
        }

        public bool CheckDataOnly
        {
            get { return _bCheckDataOnly; }
            set { _bCheckDataOnly = value; }
        }

        /// <summary>
        /// ierror becomes 1 when either argument is null or when the Output\Y node is missing or
        /// empty. Success leaves ierror as the caller set it, so the manager starts it at 0. The
        /// dependent variable is added before the independent one is set, as in LiquidComposition.
        /// </summary>
        public void Context(object oNode, ref object oPlotWizardComponent, ref int ierror)
        {
            if (oPlotWizardComponent == null || oNode == null)
            {
                ierror = 1;
                return;
            }

            // Stored before the node check, so even a failed call replaces the context and wizard
            // this instance keeps.
            _context = oNode as IHNode;
            _wizardPlot = oPlotWizardComponent as IHWizardPlot;

            IHNode n = _context.FindNode(_varName);
            if (n == null || n.Elements.Count <= 0)
            {
                ierror = 1;
                return;
            }
            // Clears variables left by an earlier type before the node and its label are added.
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
        /// A new empty list for every name, so no field offers choices.
        /// </summary>
        public List<string> FieldDataOptionList(string sFieldName)
        {
            return new List<string>();
        }

        public void GetConfigData(ref string sConfigValue)
        { }

        /// <summary>
        /// Any field name, including unknown ones, is reported as an edit box.
        /// </summary>
        public RibbonControlType GetFieldCtrlType(string sFieldName)
        {
            return RibbonControlType.EditBox;
        }

        /// <summary>
        /// Leaves sCurrentVal exactly as the caller passed it.
        /// </summary>
        public void GetFieldData(string sFieldName, ref string sCurrentVal)
        {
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
        /// Ignores every field name and value.
        /// </summary>
        public void SetFieldData(string sFieldName, string sValue)
        {
        }

        public void SetFieldStyle(string sFieldName, string sValue)
        {
        }

        public void ShowInputDialog()
        {
        }

        /// <summary>
        /// Empty and built fresh on each read, so no data fields are advertised.
        /// </summary>
        public List<string> SupportedDataFields
        {
            get
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Empty as well, so no style fields are advertised.
        /// </summary>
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

        private int _basis;

        private bool _bCheckDataOnly;
        #endregion
    }
}

/*
 * These tests check each plot-type handler as the host uses it: fetched with GetPlotType, then
 * given the block and wizard through Context. They check the independent and dependent variables
 * Context writes, the error for a missing or empty output, Temperature's unit field reaching the
 * wizard, and LiquidComposition's basis read from the block's input. They also check the ribbon
 * tooltips, icon and help for each tag.
 */
using BelneLia.LanroVex.Happ;
using BelneLia.LanroVex.Infrastructure;
using BelneLia.LanroVex.Localization.WpfPlotWizards;
using System.Collections.Generic;
using WpfPlotwizard;
using Xunit;

namespace WpfPLConSep.Tests
{
    public class PlotTypeTests
    {
        // Picks the type as the host does: GetPlotType, then Context with the host's wizard.
        private static IRibbonPlotWizardType Pick(string tag, HNode block, CHWizardPlot wizard, out int ierror)
        {
            IRibbonPlotWizardType type = null;
            // Each Pick makes a fresh manager, whose GetPlotType also puts the config defaults on
            // the wizard before Context runs.
            ManagerTests.Manager(block, wizard).GetPlotType(tag, ref type);
            object oWizard = wizard;
            // Presetting 0 means any 1 seen by a test can only come from Context.
            ierror = 0;
            type.Context(block, ref oWizard, ref ierror);
            return type;
        }

        [Fact]
        public void Temperature_Context_PutsProfileOnWizard()
        {
            CHWizardPlot wizard = new CHWizardPlot();
            Pick("Temp", ManagerTests.Block(@"Output\B_TEMP4\1"), wizard, out int ierror);

            Assert.Equal(0, ierror);
            // The independent variable is the output path with "!Label" added, and the dependent
            // variable is the output path itself.
            Assert.Equal(@"Output\B_TEMP4!Label", wizard.IndependentVariable);
            Assert.Equal(new[] { @"Output\B_TEMP4" }, wizard.DependentVariables);
        }

        [Fact]
        public void Temperature_MissingOrEmptyOutput_GivesError()
        {
            // The two failing cases are a block with no B_TEMP4 at all, and a B_TEMP4 that exists
            // with an empty value and no children.
            HNode empty = ManagerTests.Block();
            empty.Set(@"Output\B_TEMP4", "");
            foreach (HNode block in new[] { ManagerTests.Block(@"Output\Y\1"), empty })
            {
                CHWizardPlot wizard = new CHWizardPlot();
                // Adding "Before" first shows that Context, on error, leaves the wizard's existing
                // dependent variables in place.
                wizard.AddDependentVariable(block, "Before");
                Pick("Temp", block, wizard, out int ierror);

                Assert.Equal(1, ierror);
                Assert.Equal(new[] { "Before" }, wizard.DependentVariables);
            }
        }

        [Fact]
        public void Temperature_UnitChosenInRibbon_ReachesWizard()
        {
            CHWizardPlot wizard = new CHWizardPlot();
            IRibbonPlotWizardType type = Pick("Temp", ManagerTests.Block(@"Output\B_TEMP4\1"), wizard, out int _);
            string field = Assert.Single(type.SupportedDataFields);
            string unit = null;

            Assert.Equal(RibbonControlType.Combo, type.GetFieldCtrlType(field));
            // The options come in this order, and "R" is read back as the current unit because
            // GetPlotType put the config default on the wizard.
            Assert.Equal(new[] { "R", "F", "C", "K" }, type.FieldDataOptionList(field));
            type.GetFieldData(field, ref unit);
            Assert.Equal("R", unit);

            // Changing the unit writes it to the wizard while the dependent variable list stays at
            // its single entry.
            type.SetFieldData(field, "C");
            Assert.Equal("C", wizard.UnitsComboText);
            Assert.Equal(new[] { @"Output\B_TEMP4" }, wizard.DependentVariables);
            type.GetFieldData(field, ref unit);
            Assert.Equal("C", unit);
        }

        [Theory]
        [InlineData("Liquid", @"Output\X10")]
        [InlineData("Vapor", @"Output\Y")]
        public void Composition_Context_PutsCompositionOnWizard(string tag, string output)
        {
            CHWizardPlot wizard = new CHWizardPlot();
            // A WATER child under the type's output node is enough data for Context. Liquid reads
            // Output\X10 and Vapor reads Output\Y.
            Pick(tag, ManagerTests.Block(output + @"\WATER"), wizard, out int ierror);

            Assert.Equal(0, ierror);
            Assert.Equal(output + "!Label", wizard.IndependentVariable);
            Assert.Equal(new[] { output }, wizard.DependentVariables);
        }

        [Fact]
        public void LiquidComposition_BasisFollowsBlockInput()
        {
            HNode block = ManagerTests.Block(@"Output\X10\WATER");
            IRibbonPlotWizardType type = Pick("Liquid", block, new CHWizardPlot(), out int _);
            string basis = WpfPLConSepResources.Basis;
            string value = "Kept";

            // Liquid lists no data fields, yet it still answers for the Basis field by name.
            Assert.Empty(type.SupportedDataFields);
            Assert.Equal(RibbonControlType.Combo, type.GetFieldCtrlType(basis));
            Assert.Equal(new[] { "Mole", "Mass" }, type.FieldDataOptionList(basis));
            type.GetFieldData(basis, ref value);
            // With no Input\IBASIS in the block, GetFieldData leaves the caller's value alone.
            Assert.Equal("Kept", value);

            // The basis is set after Context, so each GetFieldData reads the block at call time.
            // MOLE maps to "Mole" and MASS to "Mass".
            block.Set(@"Input\IBASIS", "MOLE");
            type.GetFieldData(basis, ref value);
            Assert.Equal("Mole", value);

            block.Set(@"Input\IBASIS", "MASS");
            type.GetFieldData(basis, ref value);
            Assert.Equal("Mass", value);
        }

        [Fact]
        public void RibbonItems_ShowResourcesIconAndHelp()
        {
            // The expected help is what PlotwizardHelper returns: "WpfPLConSep.chm" and topic 0.
            PlotwizardHelper help = new PlotwizardHelper();
            // An empty block is used because ribbon item data does not depend on output being
            // present.
            IRibbonPlotWizardMgr manager = ManagerTests.Manager(ManagerTests.Block(), new CHWizardPlot());
            Dictionary<string, string[]> expected = new Dictionary<string, string[]>()
            {
                { "Temp", new[] { WpfPLConSepResources.TooltipHeaderForRibbonItem_Temp, WpfPLConSepResources.TooltipContentForRibbonItem_Temp } },
                { "Liquid", new[] { WpfPLConSepResources.TooltipHeaderForRibbonItem_Liquid, WpfPLConSepResources.TooltipContentForRibbonItem_Liquid } },
                { "Vapor", new[] { WpfPLConSepResources.TooltipHeaderForRibbonItem_Vapor, WpfPLConSepResources.TooltipContentForRibbonItem_Vapor } },
            };
            foreach (KeyValuePair<string, string[]> item in expected)
            {
                IRibbonPlotWizardType type = null;
                manager.GetPlotType(item.Key, ref type);

                // A non-empty header keeps the next check from passing merely because both
                // resource and handler give empty strings.
                Assert.False(string.IsNullOrEmpty(item.Value[0]));
                Assert.Equal(item.Value, new[] { type.TooltipHeaderForRibbonItem, type.TooltipContentForRibbonItem });
                // Each ribbon icon must be 16 pixels wide.
                Assert.Equal(16, type.ImageIcon.Width);
                Assert.Equal(help.GetHelpFileName(), type.HelpFile);
                Assert.Equal(help.GetHelpID(), type.HelpID);
            }
        }
    }
}

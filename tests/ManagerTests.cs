/*
 * These tests check how the plot-wizard manager works when made as the host makes it: through the
 * attribute on ConSepPlotWizardModule, given a block built from node paths and a CHWizardPlot
 * through SetContext. They check that SupportedPlotTypes lists only the tags with data and leaves
 * the wizard alone, and that GetPlotType hands back the handler class and writes that type's
 * config defaults onto the wizard. They also cover how PWRParser reads the config text.
 * PlotTypeTests reuses the Manager and Block helpers.
 */
using BelneLia.LanroVex.Happ;
using BelneLia.LanroVex.Infrastructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using WpfPLConSep;
using WpfPlotWizardsHelper;
using Xunit;

// The manager's parsed plot types are static and shared, so managers are not made in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WpfPLConSep.Tests
{
    public class ManagerTests
    {
        // The block and wizard a host hands to the manager, and the manager made as the host finds it.
        internal static IRibbonPlotWizardMgr Manager(HNode block, CHWizardPlot wizard)
        {
            RibbonPlotWizardMgrAttribute attribute = typeof(ConSepPlotWizardModule).GetCustomAttribute<RibbonPlotWizardMgrAttribute>();
            IRibbonPlotWizardMgr manager = (IRibbonPlotWizardMgr)Activator.CreateInstance(attribute.ManagerType);
            object oWizard = wizard;
            // The ref parameter needs a variable of type object. The caller still holds the typed
            // wizard, so it can read what the manager writes.
            manager.SetContext(block, ref oWizard);
            return manager;
        }

        /// <summary>
        /// Each path gets the value "1", and Set creates every node along it; with no paths the
        /// block is a bare root.
        /// </summary>
        internal static HNode Block(params string[] paths)
        {
            HNode block = new HNode();
            foreach (string path in paths)
                block.Set(path, "1");
            return block;
        }

        [Fact]
        public void SupportedPlotTypes_ListsOnlyTypesWithData_AndLeavesHostWizardAlone()
        {
            CHWizardPlot wizard = new CHWizardPlot();
            HNode block = Block(@"Output\B_TEMP4\1", @"Output\Y\WATER");
            // X10 exists here with an empty value and no children. Liquid is left out of the list
            // below, so a node that is merely present does not count as data.
            block.Set(@"Output\X10", "");
            IRibbonPlotWizardMgr manager = Manager(block, wizard);
            // The stale entry shows the list is replaced, not appended to.
            List<string> tags = new List<string>() { "Stale" };

            // The count of 3 covers all plot types, while only Temp and Vapor are listed.
            Assert.Equal(3, manager.SupportedPlotTypes(ref tags));
            Assert.Equal(new[] { "Temp", "Vapor" }, tags);
            Assert.Null(wizard.Title);
            Assert.Empty(wizard.DependentVariables);
        }

        [Fact]
        public void SupportedPlotTypes_WithoutContext_IsEmpty()
        {
            // This manager never had SetContext called, yet it still reports all three types and
            // lists none.
            IRibbonPlotWizardMgr manager = new RibbonPlotWizardMgr();
            List<string> tags = new List<string>();

            Assert.Equal(3, manager.SupportedPlotTypes(ref tags));
            Assert.Empty(tags);
        }

        [Fact]
        public void GetPlotType_HandsBackHandlerAndFillsHostWizardWithDefaults()
        {
            // The preset title proves that GetPlotType overwrites it.
            CHWizardPlot wizard = new CHWizardPlot() { Title = "Old" };
            IRibbonPlotWizardMgr manager = Manager(Block(@"Output\B_TEMP4\1"), wizard);
            IRibbonPlotWizardType type = null;

            manager.GetPlotType("Temp", ref type);
            Assert.IsType<Temperature>(type);
            Assert.Equal("Temperature Profile", wizard.Title);
            Assert.Equal("R", wizard.UnitsComboText);

            manager.GetPlotType("Vapor", ref type);
            Assert.IsType<VaporComposition>(type);
            Assert.Equal("Vapor Composition Profile", wizard.Title);
            // The config gives Vapor no Units line, so FillDefaultPlotVal copies a null unit over
            // Temp's "R".
            Assert.Null(wizard.UnitsComboText);
        }

        [Fact]
        public void GetPlotType_UnknownTag_LeavesHandlerAndWizard()
        {
            CHWizardPlot wizard = new CHWizardPlot();
            IRibbonPlotWizardMgr manager = Manager(Block(), wizard);
            IRibbonPlotWizardType type = new LiquidComposition();
            IRibbonPlotWizardType before = type;

            // For an unknown tag, FindPlotType finds nothing, so the handler passed in comes back
            // unchanged and the wizard is not filled.
            manager.GetPlotType("Pressure", ref type);
            Assert.Same(before, type);
            Assert.Null(wizard.Title);
        }

        [Fact]
        public void ParsePwrFile_ReadsTypesAndRejectsValueOutsideAType()
        {
            List<PWRPlotType> types = new List<PWRPlotType>();
            // The comment and blank lines are skipped, and the spaces around "Title = First" are
            // trimmed. [B] has no value lines, so its Title stays null.
            new PWRParser().ParsePwrFile(Reader("# note\n\n[A]\nTitle = First\nUnits=K\n[B]\n"), ref types);
            Assert.Equal(new[] { "A", "B" }, types.ConvertAll(t => t.TagId));
            Assert.Equal("First", types[0].Title);
            Assert.Equal("K", types[0].Units);
            Assert.Null(types[1].Title);

            // The value line comes before any [TagId] line, so it has no type to belong to and
            // makes ParsePwrFile throw at once.
            Assert.Throws<InvalidDataException>(() => new PWRParser().ParsePwrFile(Reader("Title=X\n[A]\n"), ref types));
        }

        private static StreamReader Reader(string text)
        {
            return new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(text)));
        }
    }
}

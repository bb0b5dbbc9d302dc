// Does the host's part for the plug-in: builds a block from a text file, creates the manager the
// way the host finds it, and lists and picks the plot types.
using BelneLia.LanroVex.Happ;
using BelneLia.LanroVex.Infrastructure;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using WpfPLConSep;
using WpfPlotWizardsHelper;

namespace Example
{
    public static class Program
    {
        // Usage: Example.exe BLOCK-FILE [TEMPERATURE-UNIT]
        // BLOCK-FILE holds one "path=value" a line, such as Output\B_TEMP4\1=350.2.
        public static int Main(string[] args)
        {
            // With no block file named, the program writes its usage line to standard error and
            // stops with exit code 2 before any file or plug-in work.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Example.exe BLOCK-FILE [TEMPERATURE-UNIT]");
                return 2;
            }
            HNode block = new HNode();
            // Only the first '=' splits a line, so a value may itself contain '='. For example,
            // "Output\B_TEMP4\1=350.2" sets node Output > B_TEMP4 > 1 to "350.2", and Set makes
            // the missing nodes on the way. Lines with no '=', or with '=' first (an empty path),
            // are skipped.
            foreach (string line in File.ReadAllLines(args[0]))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                    block.Set(line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }

            // ConSepPlotWizardModule must carry this attribute. The manager is then built through
            // its ManagerType's parameterless constructor, as the host would build it.
            RibbonPlotWizardMgrAttribute attribute = typeof(ConSepPlotWizardModule).GetCustomAttribute<RibbonPlotWizardMgrAttribute>();
            IRibbonPlotWizardMgr manager = (IRibbonPlotWizardMgr)Activator.CreateInstance(attribute.ManagerType);
            // hostWizard keeps the typed reference so the values the plug-in writes can be read
            // back below, even though the plug-in receives the wizard by ref as a plain object.
            CHWizardPlot hostWizard = new CHWizardPlot();
            object wizard = hostWizard;
            manager.SetContext(block, ref wizard);

            List<string> tagIds = new List<string>();
            // The list is refilled with only the tags whose output is in the block. The return
            // value counts all plot types, which is why the line prints "(of N)".
            long count = manager.SupportedPlotTypes(ref tagIds);
            Console.WriteLine("Plot types with data: {0} (of {1})", string.Join(", ", tagIds), count);

            foreach (string tagId in tagIds)
            {
                IRibbonPlotWizardType type = null;
                // Besides handing back the handler, GetPlotType writes that type's default title
                // and unit onto the host's wizard.
                manager.GetPlotType(tagId, ref type);
                int ierror = 0;
                // ierror starts at 0 for each type. Context puts the plot variables on the wizard
                // and, as the tests show, sets 1 when the block lacks the type's output.
                type.Context(block, ref wizard, ref ierror);
                // This comes after GetPlotType has put the default unit on the wizard, so the unit
                // named on the command line replaces that default. The first data field is
                // Temperature's unit field.
                if (type is Temperature && args.Length > 1)
                    type.SetFieldData(type.SupportedDataFields[0], args[1]);

                Console.WriteLine();
                Console.WriteLine("[{0}] {1} (error {2})", tagId, type.TooltipHeaderForRibbonItem, ierror);
                Console.WriteLine("  Title: {0}", hostWizard.Title);
                Console.WriteLine("  Units: {0}", hostWizard.UnitsComboText);
                Console.WriteLine("  Independent: {0}", hostWizard.IndependentVariable);
                Console.WriteLine("  Dependent: {0}", string.Join(", ", hostWizard.DependentVariables));
                foreach (string field in type.SupportedDataFields)
                {
                    // A field whose value GetFieldData leaves untouched prints as empty. For
                    // example, Liquid's basis does so when the block has no Input\IBASIS.
                    string value = string.Empty;
                    type.GetFieldData(field, ref value);
                    Console.WriteLine("  Field {0}: {1} [{2}] = {3}", field, type.GetFieldCtrlType(field),
                        string.Join(", ", type.FieldDataOptionList(field)), value);
                }
            }
            return 0;
        }
    }
}
